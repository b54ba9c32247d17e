using UnityEngine;

/*
Car's wheel, as WheelTrike is CarTrike's: the same suspension, friction and graphic, feeding a Car's motor.
*/
[System.Serializable()]
public class Wheel : WheelTrike {
	/// <summary>
	/// Hides WheelTrike's car with a Car, which receives this wheel's motor force.
	/// </summary>
	public new Car car;
	
	public override void AddForceOnMotor (float force) {
		car.AddForceOnMotor(force);
	}
}
