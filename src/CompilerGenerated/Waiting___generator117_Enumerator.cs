/*
 * Coroutine that waits a given number of seconds and then loads a given level. Both arguments are
 * untyped. The time is unboxed to a float, and the level is handed to Application.LoadLevel
 * through a late-bound runtime call.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;
using UnityScript.Lang;

namespace CompilerGenerated
{
	[Serializable]
	internal class Waiting___generator117_Enumerator : Boo.Lang.AbstractGeneratorEnumerator, System.Collections.IEnumerator
	{
		protected object _time;
		
		protected object _level;
		
		public Waiting___generator117_Enumerator(object t, object level)
		{
			_time = t;
			_level = level;
		}
		
        public override bool MoveNext()
		{
			bool result = default(bool);
			switch (_state)
			{
			case 1:
				// This runs only after the WaitForSeconds delay. Result stays false, so the
				// coroutine ends here.
				UnityRuntimeServices.Invoke(typeof(Application), "LoadLevel", new object[] { _level }, typeof(MonoBehaviour));
				Yield(2, null);
				break;
			case 2:
				break;
			default:
				result = Yield(1, new WaitForSeconds(RuntimeServices.UnboxSingle(_time)));
				break;
			}
			return result;
		}
	}
}
