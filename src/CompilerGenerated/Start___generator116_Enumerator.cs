/*
 * Sets up a run for a gameTimer. It resets the time scale, spawns the car at the spawn point and
 * places the main camera above it, then sets up the cameras and the speedometer. Finally it runs
 * countdown_go and waits for it to finish. GameManager.can_start is cleared before the countdown,
 * and countdown_go sets it back to true at GO.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;

namespace CompilerGenerated
{
	[Serializable]
	internal class Start___generator116_Enumerator : Boo.Lang.AbstractGeneratorEnumerator, System.Collections.IEnumerator
	{
		protected float _camX;
		
		protected Vector3 _camXPosition;
		
		protected float _camZ;
		
		protected Vector3 _camZPosition;
		
		protected float _camY;
		
		protected Vector3 _camYPosition;
		
		protected gameTimer _self;
		
		public Start___generator116_Enumerator(gameTimer self_)
		{
			_self = self_;
		}
		
        public override bool MoveNext()
		{
			bool result = default(bool);
			switch (_state)
			{
			case 1:
				
				Yield(2, null);
				break;
			case 2:
				break;
			default:
				Time.timeScale = 1f;
				GameManager.countdowntogo = 3;
				// The clone is stored through ___car and renamed Car, and every later step reads
				// it back through ___car().
				_self.___car((GameObject)UnityEngine.Object.Instantiate(_self.car1, (Vector3)_self.return_spawn_point(), Quaternion.identity));
				_self.___car().name = "Car";
				SmoothFollow.target = _self.___car().transform;
				// The camera takes the car's x and z and sits 20 units above it. Each axis goes
				// through a Vector3 copy because transform.position returns a copy. For example, a
				// car at (5, 2, 8) puts the camera at (5, 22, 8).
				_camX = _self.___car().transform.position.x;
				_camXPosition = _self.camMain.transform.position;
				_camXPosition.x = _camX;
				_self.camMain.transform.position = _camXPosition;
				_camZ = _self.___car().transform.position.z;
				_camZPosition = _self.camMain.transform.position;
				_camZPosition.z = _camZ;
				_self.camMain.transform.position = _camZPosition;
				_camY = _self.___car().transform.position.y + 20;
				_camYPosition = _self.camMain.transform.position;
				_camYPosition.y = _camY;
				_self.camMain.transform.position = _camYPosition;
				_self.___car().rigidbody.velocity = Vector3.zero;
				_self.camMain.enabled = true;
				_self.camTop.enabled = false;
				// camPOV is optional and is disabled only when it exists.
				if ((bool)gameTimer.camPOV)
				{
					gameTimer.camPOV.enabled = false;
				}
				// Any nonzero opt_speedo shows the speedometer, and zero hides it.
				if (GameManager.opt_speedo != 0)
				{
					_self.speedo.SetActiveRecursively(true);
				}
				else
				{
					_self.speedo.SetActiveRecursively(false);
				}
				GameManager.can_start = false;
				result = Yield(1, _self.StartCoroutine_Auto(_self.countdown_go()));
				break;
			}
			return result;
		}
	}
}
