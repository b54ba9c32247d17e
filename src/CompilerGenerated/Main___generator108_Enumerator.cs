/*
 * Coroutine for a Platform_10 that starts its move_platform coroutine by name and waits until that
 * coroutine ends.
 */
using System;
using UnityEngine;

namespace CompilerGenerated
{
	[Serializable]
	internal class Main___generator108_Enumerator : Boo.Lang.AbstractGeneratorEnumerator, System.Collections.IEnumerator
	{
		protected Platform_10 _self;
		
		public Main___generator108_Enumerator(Platform_10 self_)
		{
			_self = self_;
		}
		
        public override bool MoveNext()
		{
			bool result = default(bool);
			switch (_state)
			{
			case 1:
				
				// Result stays false, so enumeration stops after the nested coroutine returns.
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
