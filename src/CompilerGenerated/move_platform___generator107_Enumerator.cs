/*
 * Slides a Platform_10 along local z between 0 and about -22.1 forever, one step per physics
 * update, and pauses three seconds at each end. Each leg eases z with Lerp at a factor that grows
 * with the shared ___smoothTime value. That value is reset to 0.01 when a leg starts after a
 * pause.
 */
using System;
using UnityEngine;

namespace CompilerGenerated
{
	[Serializable]
	internal class move_platform___generator107_Enumerator : Boo.Lang.AbstractGeneratorEnumerator, System.Collections.IEnumerator
	{
		protected float _outZ;
		
		protected Vector3 _outPosition;
		
		protected float _backZ;
		
		protected Vector3 _backPosition;
		
		protected Platform_10 _self;
		
		public move_platform___generator107_Enumerator(Platform_10 self_)
		{
			_self = self_;
		}
		
        public override bool MoveNext()
		{
			if (_state == 5)
			{
				return false;
			}
			// States 2 and 3 continue the return leg, and state 2 is the first step after the
			// outer pause.
			if (_state == 2 || _state == 3)
			{
				if (_state == 2)
				{
					_self.___smoothTime(0.01f);
				}
				if (_self.transform.localPosition.z < 0)
				{
					// The target 0.01 lies just past 0, so the easing actually crosses z 0 and the
					// leg ends.
					_backZ = Mathf.Lerp(_self.transform.localPosition.z, 0.01f, Time.deltaTime * _self.___smoothTime());
					_backPosition = _self.transform.localPosition;
					_backPosition.z = _backZ;
					_self.transform.localPosition = _backPosition;
					_self.___smoothTime(_self.___smoothTime() + Time.deltaTime);
					return Yield(3, new WaitForFixedUpdate());
				}
				return Yield(4, new WaitForSeconds(3));
			}
			// State 4 follows the pause at z 0 and starts a new outward leg. The initial state and
			// state 1 carry on without a reset.
			if (_state == 4)
			{
				_self.___smoothTime(0.01f);
			}
			if (_self.transform.localPosition.z > -22.09f)
			{
				_outZ = Mathf.Lerp(_self.transform.localPosition.z, -22.1f, Time.deltaTime * _self.___smoothTime());
				_outPosition = _self.transform.localPosition;
				_outPosition.z = _outZ;
				_self.transform.localPosition = _outPosition;
				_self.___smoothTime(_self.___smoothTime() + Time.deltaTime);
				return Yield(1, new WaitForFixedUpdate());
			}
			return Yield(2, new WaitForSeconds(3));
		}
	}
}
