/*
 * Plays a clip on the gameTimer's audio source with the music lowered to 0.22. It checks once per
 * frame until the source stops, then restores the music to 0.55 and ends. The clip arrives untyped
 * and is cast to AudioClip at run time.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

namespace CompilerGenerated
{
	[Serializable]
	internal class playSound___generator118_Enumerator : Boo.Lang.AbstractGeneratorEnumerator, System.Collections.IEnumerator
	{
		protected object _clip;
		
		protected gameTimer _self;
		
		public playSound___generator118_Enumerator(object clip, gameTimer self_)
		{
			_clip = clip;
			_self = self_;
		}
		
        public override bool MoveNext()
		{
			switch (_state)
			{
			case 1:
				break;
			case 2:
				return false;
			default:
				_self.transform.audio.clip = (AudioClip)UnityRuntimeServices.ImplicitCast(_clip, typeof(AudioClip));
				GameManager.instance.music_volume(0.22f);
				_self.transform.audio.Play();
				break;
			}
			if (_self.audio.isPlaying)
			{
				// Yielding null polls again on the next frame while the clip is still playing.
				return Yield(1, null);
			}
			GameManager.instance.music_volume(0.55f);
			Yield(2, null);
			return false;
		}
	}
}
