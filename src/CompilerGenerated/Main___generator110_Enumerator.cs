/*
 * Coroutine for a Platform_Spin_Long that starts its move_platform coroutine by name and waits for
 * that coroutine to end.
 */
using System;
using UnityEngine;

namespace CompilerGenerated
{
	[Serializable]
	internal class Main___generator110_Enumerator : Boo.Lang.AbstractGeneratorEnumerator, System.Collections.IEnumerator
	{
		protected Platform_Spin_Long _self;
		
		public Main___generator110_Enumerator(Platform_Spin_Long self_)
		{
			_self = self_;
		}
		
        public override bool MoveNext()
		{
			bool result = default(bool);
			switch (_state)
			{
			case 1:
				
				// Result stays false here, so this coroutine ends once the nested one returns.
				Yield(2, null);
				break;
			case 2:
				break;
			default:
				result = Yield(1, _self.StartCoroutine("move_platform"));
				break;
			}
			return result;
		}
	}
}
