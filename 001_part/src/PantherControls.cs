/*
 * Drives a tank from keyboard input. Each frame, Update sets motor torque on ten wheel colliders
 * from the vertical axis, or from an opposing brake value when that axis is idle. It also steers
 * the front and rear wheels from the horizontal axis, pivots the hull on Q and E, and sets the
 * engine pitch from the driver wheels' rpm. FixedUpdate then scrolls the two tread textures by
 * body speed, so Update sets the forces and the physics step moves the treads.
 */
using UnityEngine;

public class PantherControls : MonoBehaviour 
{
	public WheelCollider tLeftWheel0;
	public WheelCollider tRightWheel0;
	public WheelCollider tLeftDRIVER1;
	public WheelCollider tRightDRIVER1;
	public WheelCollider tLeftWheel2;
	public WheelCollider tRightWheel2;
	public WheelCollider tLeftWheel3;
	public WheelCollider tRightWheel3;
	public WheelCollider tLeftWheel4;
	public WheelCollider tRightWheel4;
	public WheelCollider tLeftWheel5;
	public WheelCollider tRightWheel5;
	public MeshRenderer treadLeft;
	public MeshRenderer treadRight;
	private float EngineRPM;
	/// <summary>
	/// Divisor that maps engine rpm onto the 1 to 2 pitch range in Update.
	/// </summary>
	private float MaxEngineRPM=3000;
	public float speed=35;
	public float scrollSpeed = 0.5f;
	
	public GameObject AccelerateIcon;
	public GameObject AccelerateIconOff;
	
	void  Start (){
	       // Lowers the centre of mass far below the body; Update sets it to -2 every frame, so
	       // this value holds only until the first Update.
	       rigidbody.centerOfMass = new Vector3(0,-15,0);
	       AccelerateIcon.active = false;		
		   AccelerateIconOff.active = true;
	}
	
	void  Update (){

		float direct;
		// Vertical input between -0.1 and 0.1 counts as idle.
		if (Input.GetAxis("Vertical")>0.1f || Input.GetAxis("Vertical")<-0.1f){
			direct = Input.GetAxis("Vertical");
		}else{
		// With no throttle, torque opposes the local forward motion. Moving forward faster than
		// 0.05 gives -3, so the default 35 * -3 = -105 braking torque; moving backward gives +3;
		// near-still gives 0.
		Vector3 relativeVelocity = transform.InverseTransformDirection (rigidbody.velocity);
		if (relativeVelocity.z>0.05){
		    direct = -3;	
		}else if(relativeVelocity.z< -0.05){
			direct = 3;
		}else{
			direct = 0;
		}
		}
	    
		// Q and E turn the hull directly at 25 degrees per second and give the two treads opposite
		// offsets from Time.time, so they appear to counter-rotate; the offset is assigned, not
		// added.
		if (Input.GetKey("q")){
			this.transform.Rotate(0, -25 * Time.deltaTime, 0);
			
			float offset = Time.time * scrollSpeed;
	        treadRight.renderer.material.mainTextureOffset = new Vector2(0, -offset);
	        treadLeft.renderer.material.mainTextureOffset = new Vector2(0, offset);		
		}
		
		if (Input.GetKey("e")){
			this.transform.Rotate(0, 25 * Time.deltaTime, 0);
			
			float offset = Time.time * scrollSpeed;
	        treadRight.renderer.material.mainTextureOffset = new Vector2(0, offset);
	        treadLeft.renderer.material.mainTextureOffset = new Vector2(0, -offset);		
		}
		
		// Left shift overrides every earlier choice with 2, giving 70 torque at the default speed,
		// and keeps the boost icon on until the key is released.
		if (Input.GetKey("left shift")){
			direct = 2;			
			AccelerateIcon.active = true;
			AccelerateIconOff.active = false;
		}
		
		if (Input.GetKeyUp("left shift")){
			AccelerateIcon.active = false;
			AccelerateIconOff.active = true;
		}
	    // Drag grows with speed: at 25 m/s it is 25 / 250 = 0.1.
	    rigidbody.drag = rigidbody.velocity.magnitude/250; 
	    rigidbody.centerOfMass = new Vector3(0,-2,0);
	    // Pitch example: driver rpm averaging 23 gives 23 * 65 = 1495, and 1495 / 3000 + 1 ≈ 1.5.
	    // Abs keeps reverse rpm from lowering the pitch, and the check below caps it at 2.
	    EngineRPM = ((tLeftDRIVER1.rpm+tRightDRIVER1.rpm)/2)*65; 
	    audio.pitch = Mathf.Abs ((EngineRPM/MaxEngineRPM))+1; 
		if (audio.pitch>2){
		
		audio.pitch = 2;
		}
	    tLeftDRIVER1.motorTorque = speed*(direct);
	    tRightDRIVER1.motorTorque = speed*(direct);
	    tLeftWheel2.motorTorque = speed*(direct);
	    tRightWheel2.motorTorque = speed*(direct);
	    tLeftWheel3.motorTorque = speed*(direct);
	    tRightWheel3.motorTorque = speed*(direct);
	    tLeftWheel4.motorTorque = speed*(direct);
	    tRightWheel4.motorTorque = speed*(direct);
	    tLeftWheel5.motorTorque = speed*(direct);
	    tRightWheel5.motorTorque = speed*(direct);
	    // Driver wheels steer up to 45 degrees and wheel pair 4 up to 25 degrees the opposite way,
	    // so the two ends swing in opposite directions.
	    tLeftDRIVER1.steerAngle = 45*(Input.GetAxis("Horizontal"));
	    tRightDRIVER1.steerAngle = 45*(Input.GetAxis("Horizontal"));
	    tLeftWheel4.steerAngle = -25*(Input.GetAxis("Horizontal"));
	    tRightWheel4.steerAngle = -25*(Input.GetAxis("Horizontal"));
	}
	
	void  FixedUpdate (){
        AnimateTreads(); 
	}
	
	/// <summary>
	/// Each physics step scrolls the treads by body speed times 0.005, so 10 m/s moves each texture
	/// 0.05 units. The offset is added when local z is negative and subtracted otherwise.
	/// steeringCorrection is 0, so both treads move by the same amount.
	/// </summary>
	void  AnimateTreads (){
		
	    float rotationAmount = rigidbody.velocity.magnitude*0.005f;
	    
		if(rotationAmount>0.0f)
		{
			Vector3 relativeVelocity = transform.InverseTransformDirection (rigidbody.velocity);
			float steeringCorrection = 0.0f; 
			
			if (relativeVelocity.z<0.0f)
			{
				treadLeft.renderer.material.mainTextureOffset += new Vector2 (0.0f, rotationAmount*(1.0f-(relativeVelocity.x*steeringCorrection)));
				treadRight.renderer.material.mainTextureOffset += new Vector2 (0.0f, rotationAmount*(1.0f+(relativeVelocity.x*steeringCorrection)));						
			} 
			else
			{
				treadLeft.renderer.material.mainTextureOffset -= new Vector2 (0.0f, rotationAmount*(1.0f-(relativeVelocity.x*steeringCorrection)));
				treadRight.renderer.material.mainTextureOffset -= new Vector2 (0.0f, rotationAmount*(1.0f+(relativeVelocity.x*steeringCorrection)));								
			}
	    }	    
	}
}
