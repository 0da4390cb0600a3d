using UnityEngine;

/// <summary>
/// Drives the player car from VehicleControlsHUD's inputs: motorInput and steerInput go from -1
/// to 1; the hand brake holds the rear wheels.
/// </summary>
public class CarControllerV1_8 : MonoBehaviour {
	public WheelCollider frontLeftWheel;
	public WheelCollider frontRightWheel;
	public WheelCollider rearLeftWheel;
	public WheelCollider rearRightWheel;

	public float motorInput;
	public float steerInput;
	public bool handBrake;
	public bool reversing;

	public float maxMotorTorque = 400;
	public float maxSteerAngle = 30;
	public float handBrakeTorque = 1000;

	void Update () {
		// Rear wheel drive; reversing already shows as a negative motorInput.
		rearLeftWheel.motorTorque = motorInput * maxMotorTorque;
		rearRightWheel.motorTorque = motorInput * maxMotorTorque;
		frontLeftWheel.steerAngle = steerInput * maxSteerAngle;
		frontRightWheel.steerAngle = steerInput * maxSteerAngle;
		rearLeftWheel.brakeTorque = handBrake ? handBrakeTorque : 0;
		rearRightWheel.brakeTorque = handBrake ? handBrakeTorque : 0;
	}
}
