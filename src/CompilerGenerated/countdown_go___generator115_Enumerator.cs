/*
 * Counts down before a run on a gameTimer. It lowers the music and waits two seconds, then plays
 * the timer's sound. It shows Start in 3, 2 and 1 one second apart, then GO. One second after GO
 * it clears the text and restores the music volume. GameManager.can_start turns true at GO, after
 * the start coroutine left it false.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;

namespace CompilerGenerated
{
	[Serializable]
	internal class countdown_go___generator115_Enumerator : Boo.Lang.AbstractGeneratorEnumerator, System.Collections.IEnumerator
	{
		protected gameTimer _self;
		
		public countdown_go___generator115_Enumerator(gameTimer self_)
		{
			_self = self_;
		}
		
        public override bool MoveNext()
		{
			switch (_state)
			{
			case 1:
				if (GameManager.instance.can_sfx())
				{
					_self.transform.audio.volume = 3f;
					_self.transform.audio.Play();
				}
				_self.countdown.text = "Start in 3";
				_self.timer.text = "Start in 3";
				return Yield(2, new WaitForSeconds(1));
			case 2:
				_self.countdown.text = "Start in 2";
				_self.timer.text = "Start in 2";
				return Yield(3, new WaitForSeconds(1));
			case 3:
				_self.countdown.text = "Start in 1";
				_self.timer.text = "Start in 1";
				return Yield(4, new WaitForSeconds(1));
			case 4:
				_self.countdown.text = "GO!";
				// Play may begin here, one second before the GO text is cleared.
				GameManager.can_start = true;
				return Yield(5, new WaitForSeconds(1));
			case 5:
				_self.countdown.text = "";
				GameManager.instance.music_volume(0.55f);
				// The last step reports false, so the coroutine ends after clearing the text.
				Yield(6, null);
				return false;
			case 6:
				return false;
			default:
				GameManager.instance.music_volume(0.22f);
				return Yield(1, new WaitForSeconds(2));
			}
		}
	}
}
