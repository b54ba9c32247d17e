/*
 * Moves a Platform_09_3 back and forth forever between two local positions, one step per physics
 * update. Each leg eases x and y toward its endpoint with Lerp. The Lerp factor grows each step
 * through the shared ___smoothTime value, which is reset to 0.01 when a leg ends. The state saved
 * at each yield tells the next MoveNext which leg to continue.
 */
using System;
using UnityEngine;

namespace CompilerGenerated
{
	[Serializable]
	internal class move_platform___generator105_Enumerator : Boo.Lang.AbstractGeneratorEnumerator, System.Collections.IEnumerator
	{
		protected float _downX;
		
		protected Vector3 _downXPosition;
		
		protected float _downY;
		
		protected Vector3 _downYPosition;
		
		protected float _upX;
		
		protected Vector3 _upXPosition;
		
		protected float _upY;
		
		protected Vector3 _upYPosition;
		
		protected Platform_09_3 _self;
		
		public move_platform___generator105_Enumerator(Platform_09_3 self_)
		{
			_self = self_;
		}
		
        public override bool MoveNext()
		{
			if (_state == 3)
			{
				return false;
			}
			// State 2 resumes the upward leg, while the initial state and state 1 resume the
			// downward leg.
			bool movingDown = _state != 2;
			while (true)
			{
				if (movingDown)
				{
					// The target -1.32 lies just past the -1.319 stop test. Lerp closes only part
					// of the gap each step, so it does cross the test and the leg ends.
					if (_self.transform.localPosition.x > -1.319f)
					{
						_downX = Mathf.Lerp(_self.transform.localPosition.x, -1.32f, Time.deltaTime * _self.___smoothTime());
						_downXPosition = _self.transform.localPosition;
						_downXPosition.x = _downX;
						_self.transform.localPosition = _downXPosition;
						_downY = Mathf.Lerp(_self.transform.localPosition.y, 9.278f, Time.deltaTime * _self.___smoothTime());
						_downYPosition = _self.transform.localPosition;
						_downYPosition.y = _downY;
						_self.transform.localPosition = _downYPosition;
						// For example, with smoothTime 0.01 and deltaTime 0.02 the step closes
						// 0.02% of the gap. smoothTime then rises by 0.01 each step, so the
						// platform starts slowly and speeds up.
						_self.___smoothTime(_self.___smoothTime() + Time.deltaTime / 2);
						return Yield(1, new WaitForFixedUpdate());
					}
					_self.___smoothTime(0.01f);
				}
				// Once the upward leg is reached, later loop passes run the downward check again,
				// so the two legs alternate without end.
				movingDown = true;
				if (_self.transform.localPosition.x < 17.26f)
				{
					_upX = Mathf.Lerp(_self.transform.localPosition.x, 17.27f, Time.deltaTime * _self.___smoothTime());
					_upXPosition = _self.transform.localPosition;
					_upXPosition.x = _upX;
					_self.transform.localPosition = _upXPosition;
					_upY = Mathf.Lerp(_self.transform.localPosition.y, 27.76f, Time.deltaTime * _self.___smoothTime());
					_upYPosition = _self.transform.localPosition;
					_upYPosition.y = _upY;
					_self.transform.localPosition = _upYPosition;
					_self.___smoothTime(_self.___smoothTime() + Time.deltaTime / 2);
					return Yield(2, new WaitForFixedUpdate());
				}
				// smoothTime is reset before the loop returns to the downward leg.
				_self.___smoothTime(0.01f);
			}
		}
	}
}
