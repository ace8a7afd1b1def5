using UnityEngine;

public class RZ_AccelerometerIconsMover : MonoBehaviour
{

	public float rotationAmplitude = 0f;

	public float speed = 50f;

	// Use this for initialization
	void Start()
	{
	
	}
	
	// Update is called once per frame
	void Update()
	{
        // Turning stops once the z angle reaches 50 degrees; eulerAngles returns 0 to 360, so a
        // tilt past zero to the left reads as about 350 and also stops.
        if (Mathf.Abs(transform.eulerAngles.z) < 50)
        {
			// Angle change per frame is tilt times frame time times speed, for example 0.5 * 0.02
			// * 50 = 0.5 degrees.
			this.transform.eulerAngles += new Vector3(0f, 0f, Input.acceleration.x * Time.deltaTime * speed);
        }
	}

}
