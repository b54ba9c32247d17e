using System;
using UnityEngine;

namespace CompilerGenerated
{
	[Serializable]
	internal class closeGate___generator114_Enumerator : Boo.Lang.AbstractGeneratorEnumerator, System.Collections.IEnumerator
	{
		protected float _gateY;
		
		protected Vector3 _gatePosition;
		
		protected Level7_Lever _self;
		
		public closeGate___generator114_Enumerator(Level7_Lever self_)
		{
			_self = self_;
		}
		
        /// <summary>
        /// After one second, while lever is true, this lowers the gate toward y -1 and stops once it
        /// passes -0.5. Six seconds later it clears lever and sets triggerOK to true.
        /// </summary>
        public override bool MoveNext()
		{
			switch (_state)
			{
			case 1:
				break;
			case 2:
				// Clearing lever makes openGate's loop condition hold on the next use.
				_self.___lever(false);
				_self.___triggerOK(true);
				return false;
			case 3:
				_self.audio.clip = _self.gateSound;
				break;
			default:
				return Yield(3, new WaitForSeconds(1));
			}
			if (_self.gate.transform.position.y > -0.5f && _self.___lever())
			{
				// The gate sound starts only when sound effects are allowed and it is not already
				// playing.
				if (!_self.audio.isPlaying && GameManager.instance.can_sfx())
				{
					_self.audio.Play();
				}
				_gateY = Mathf.Lerp(_self.gate.transform.position.y, -1, Time.deltaTime * 2);
				_gatePosition = _self.gate.transform.position;
				_gatePosition.y = _gateY;
				_self.gate.transform.position = _gatePosition;
				return Yield(1, null);
			}
			if (_self.audio.isPlaying)
			{
				_self.audio.Stop();
			}
			return Yield(2, new WaitForSeconds(6));
		}
	}
}
