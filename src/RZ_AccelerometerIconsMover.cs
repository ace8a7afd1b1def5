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
        // Turning stops once the z angle reaches 50 degrees either way, read as -180 to 180;
        // a tilt back toward zero still turns it.
        float angle = Mathf.DeltaAngle(0f, transform.eulerAngles.z);
        if (Mathf.Abs(angle) < 50 || angle * Input.acceleration.x < 0)
        {
			// Angle change per frame is tilt times frame time times speed, for example 0.5 * 0.02
			// * 50 = 0.5 degrees.
			this.transform.eulerAngles += new Vector3(0f, 0f, Input.acceleration.x * Time.deltaTime * speed);
        }
	}

}
