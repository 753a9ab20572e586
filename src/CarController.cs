/*
 * Drives a WheelCollider car from one of two sources. When isBot is set, it steers toward the
 * object named "p"+botPoint. Otherwise it reads the axes gGame stores in m_rpedal, m_moveUp,
 * m_lpedal and m_wheel. Each physics step FixedUpdate derives accel and steer, and CarMove turns
 * them into steer angle, motor and brake torque. UpdateWheels then places and spins the visual
 * wheels. gPoint triggers advance botPoint, and time_zerno counts down steps that spawn zerno for
 * bots.
 */
using UnityEngine;

public class CarController : MonoBehaviour {
    private gGame _game;
    public float wheelOffset = 0.1f;
    public float wheelRadius = 0.13f;
    public float maxSteer = 30f;
    public float maxAccel = 25f;
    public float maxBrake = 50f;
    public bool isBot;
    public int botPoint;
    public Vector3 botPT;
    public GameObject ff;
    public WheelCollider[] WColForward;
    public WheelCollider[] WColBack;
    public Transform[] wheelsF; //transforms that rotate and move

    public Transform[] wheelsB; //transforms that rotate and move
    public float motor;
    public Transform COM;
    public float velSpeed;
    
	protected WheelData[] wheels;
    public float time_zerno;
    public GameObject zerno;
    public Transform zernoPoint;
    private void Start() {
        // A player car registers itself as gGame.player on the "Camera" object.
        if (!isBot) GameObject.Find("Camera").GetComponent<gGame>().player = gameObject;
        GetComponent<Rigidbody>().centerOfMass = COM.localPosition; 
		// wheels holds front wheels first, then rear; wheelsF and wheelsB must be at least as long
		// as their collider arrays.
		wheels = new WheelData[WColForward.Length + WColBack.Length];
		for (int i = 0; i < WColForward.Length; i++)
		{
			wheels[i] = SetupWheels(wheelsF[i],WColForward[i]);
		}
        for (int i = 0; i < WColBack.Length; i++)
        {
            wheels[i + WColForward.Length] = SetupWheels(wheelsB[i], WColBack[i]);
        }
        GameObject cam = GameObject.Find("Camera");
        if (cam != null)
        {
            _game = cam.GetComponent<gGame>();
        }
    }

	private WheelData SetupWheels(Transform wheel, WheelCollider col)
	{
		return new WheelData{ wheelTransform = wheel, col = col, wheelStartPos = wheel.transform.localPosition };
	}

	private void FixedUpdate() {
        float accel = 0;
        float steer = 0;
        if (isBot)
        {
            // Looked up by name every physics step; waypoint objects must be named "p0", "p1", and
            // so on.
            GameObject point = GameObject.Find("p" + botPoint.ToString());
            if (point != null)
            {
                botPT = point.transform.position;

                ff.transform.LookAt(botPT);
                float angle = ff.transform.rotation.eulerAngles.y - transform.rotation.eulerAngles.y;
                Vector2 v1 = new Vector2(transform.forward.x, transform.forward.z);
                v1 = v1.normalized / v1.normalized.magnitude;
                Vector2 v2 = new Vector2(ff.transform.forward.normalized.x, ff.transform.forward.normalized.z);
                v2 = v2.normalized / v2.normalized.magnitude;
                // Unsigned angle in the ground plane between the car's heading and the direction
                // ff faces after LookAt; acos of the dot of two unit vectors.
                angle = Mathf.Acos(v1.x * v2.x + v1.y * v2.y) * Mathf.Rad2Deg;
                // Temporarily turns the car 5 degrees clockwise to test which side the target is
                // on, then turns it back before anything else reads the transform.
                transform.Rotate(new Vector3(0, 5, 0));
                v1 = new Vector2(transform.forward.x, transform.forward.z);
                v1 = v1.normalized / v1.normalized.magnitude;
                transform.Rotate(new Vector3(0, -5, 0));
                float angleTurned = Mathf.Acos(v1.x * v2.x + v1.y * v2.y) * Mathf.Rad2Deg;
                float turn = 0;
                float extraAccel = 0.2f;
                // If the test turn widened the angle, the target is on the other side and the
                // steer is negative. E.g. a target 30 degrees off gives angleTurned 35, so turn =
                // -30/45 = -0.67.
                if (angleTurned > angle)
                {
                    turn = -Mathf.Clamp(angle / 45, 0, 1);
                    // At 43 degrees or more (|turn| above 0.95) the extra throttle is dropped, so
                    // sharp turns run at accel 0.5 instead of 0.7.
                    if (turn<-0.95f)
                    {
                        extraAccel = 0;
                    }
                }
                else if (angleTurned < angle)
                {

                    turn = Mathf.Clamp(angle / 45, 0, 1);
                    if (turn > 0.95f)
                    {
                        extraAccel = 0;
                    }

                }
                Debug.DrawLine(ff.transform.position, ff.transform.position + (ff.transform.forward * 5));
                steer = turn;
                accel = 0.5f + extraAccel;
            }
            else
            {
                // With no next point found, the bot rolls straight at 0.3 throttle.
                steer = 0;
                accel = 0.3f;
            }
        }
        else
        {            
            // m_rpedal is the absolute vertical axis and m_moveUp its sign, so any push gives full
            // throttle forward or reverse.
            if (_game.m_rpedal > 0)
            {
                if (_game.m_moveUp)
                {
                    accel = 1;
                    
                }
                else
                {
                    accel = -1;
                }
            }
            // Checked after the throttle, so the Jump axis wins and forces accel to 0, which
            // CarMove treats as braking.
            if (_game.m_lpedal > 0)
            {
                accel = 0f;
            }
            steer = _game.m_wheel;
        }
        CarMove(accel, steer);

        UpdateWheels();
        // Counts down one per physics step and spawns on multiples of 5. E.g. starting at 12, it
        // spawns at 10 and 5, then stops after 1.
        if (time_zerno > 0) {
            if (time_zerno % 5 == 0) {
                AddZerno();
            }
            time_zerno--;
        }

    }
    public void AddZerno() {
        if(isBot)
        Instantiate(zerno, zernoPoint.position, Quaternion.identity);
    }

    private void UpdateWheels()
	{
        float delta = Time.fixedDeltaTime;
        int i = 0;
		foreach (var wheel in wheels)
		{
			WheelHit hit;
			var localPos = wheel.wheelTransform.localPosition;
			if (wheel.col.GetGroundHit(out hit))
			{
				// Moves the visual wheel so its centre sits wheelRadius above the contact point,
				// measured along the car's up axis.
				localPos.y -= Vector3.Dot(wheel.wheelTransform.position - hit.point, transform.up) - wheelRadius;
			}
			else
			{
				// In the air the wheel hangs wheelOffset below its starting local height.
				localPos.y = wheel.wheelStartPos.y - wheelOffset;
			}
			wheel.wheelTransform.localPosition = localPos;

			// rpm*360/60 is degrees per second. E.g. 600 rpm at 0.02 s adds 72 degrees, wrapped
			// into 0..360.
			wheel.rotation = Mathf.Repeat( wheel.rotation +  delta * wheel.col.rpm * 360 / 60, 360) ;
            // Only the first two entries of wheels get the steer angle; they are the front wheels
            // when WColForward has two colliders.
            if (i < 2)
            {
                wheel.wheelTransform.localRotation = Quaternion.Euler(wheel.rotation, wheel.col.steerAngle, 90);
                i++;
            }
            else
            {
                wheel.wheelTransform.localRotation = Quaternion.Euler(wheel.rotation, 0, 90);
            }
        }
	}

	private void CarMove (float accel, float steer) {
		foreach (var wheel in WColForward)
		{
            wheel.steerAngle = steer * maxSteer;
        }
        // Zero throttle brakes fully when gGame's left pedal is pressed; otherwise rear motor
        // torque decays by 5% per step, e.g. 25 to 23.75.
        if (accel == 0)
        {
            foreach (var wheel in WColBack)
            {
                if (_game.m_lpedal != 0.0 )
                {
                    wheel.brakeTorque = maxBrake;
                    motor = 0;
                }
                else
                {
                    wheel.motorTorque *= 0.95f;
                }            
            }
        }
        else
        {
            foreach (var wheel in WColBack)
            {
                // Above velSpeed the rear wheels get half brake torque instead of more drive,
                // which caps top speed.
                if (GetComponent<Rigidbody>().velocity.magnitude > velSpeed)
                {
                    wheel.brakeTorque = maxBrake * 0.5f;
                }
                else
                {
                    // motor only records the drive direction (1, -1 or 0 when braking) for the
                    // log.
                    if (accel > 0) motor = 1;
                    else motor = -1;
                    wheel.brakeTorque = 0;
                    wheel.motorTorque = accel * maxAccel;
                }
            }
        }
        Debug.Log(motor);
    }

	/// <summary>
	/// Per-wheel pairing of a visual transform and its collider; rotation accumulates the spin
	/// angle between steps.
	/// </summary>
	public class WheelData{
		public Transform wheelTransform;
		public WheelCollider col;
		public Vector3 wheelStartPos;
		public float rotation;
	}


}
