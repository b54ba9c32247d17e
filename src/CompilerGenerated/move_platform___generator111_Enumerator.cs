/*
 * Plays a Platform_Spin_Short's animation at random intervals forever. Each step waits a whole
 * number of seconds from 1 to 7, then starts the animation unless it is already playing.
 */
using System;
using UnityEngine;

namespace CompilerGenerated
{
	[Serializable]
	internal class move_platform___generator111_Enumerator : Boo.Lang.AbstractGeneratorEnumerator, System.Collections.IEnumerator
	{
		protected Platform_Spin_Short _self;
		
		public move_platform___generator111_Enumerator(Platform_Spin_Short self_)
		{
			_self = self_;
		}
		
        public override bool MoveNext()
		{
			switch (_state)
			{
			case 2:
				return false;
			case 1:
				// The isPlaying check keeps a spin from restarting midway.
				if (!_self.animation.isPlaying)
				{
					_self.animation.Play();
				}
				break;
			}
			return Yield(1, new WaitForSeconds(UnityEngine.Random.Range(1, 8)));
		}
	}
}
