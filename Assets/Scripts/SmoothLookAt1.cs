/*
 * Orbits this transform around target at a clamped distance and always faces it. The yaw swings
 * 0.2 degrees per frame in whichever direction left or right selects. Each frame with a direction
 * set schedules rightTrue or leftTrue. When one runs, it flips the flags and cancels the other
 * queued calls of its own name, so the orbit turns back and forth. Start takes the starting angles
 * from the transform, records an accelerometer calibration and keeps the screen awake.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("Camera-Control/Key Mouse Orbit")]
public class SmoothLookAt1 : MonoBehaviour
{

    public Transform target;
    public float distanceMin = 10.0f;
    public float distanceMax = 15.0f;
    public float distanceInitial = 12.5f;
    public float scrollSpeed = 1.0f;
    public float xSpeed = 250.0f;
    public float ySpeed = 120.0f;
    public int yMinLimit = -40;
    public int yMaxLimit = 80;
    /// <summary>
    /// x holds yaw and y holds pitch, both in degrees. They are seeded from the transform's Euler
    /// angles in Start.
    /// </summary>
    private float x = 0.0f;
    private float y = 0.0f;
    private float distanceCurrent;
    public float startTime;
    public Vector2 startPos;
    public bool left;
    public bool right;
    public bool upperLeft;
    public bool upperRight;
    public float timer = 30;
    public Matrix4x4 calibrationMatrix;


    // Use this for initialization
    public virtual void Start()
    {
        timer = 30;
        calibrateAccelerometer();
        Vector3 angles = transform.eulerAngles;
        x = angles.y;
        y = angles.x;

        distanceCurrent = distanceInitial;

        // Make the rigid body not change rotation
        if (rigidbody)
            rigidbody.freezeRotation = true;

        // The screen stays on during play.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    public virtual void Update()
    {
        if (target)
        {
            timer -= Time.deltaTime;
            // The yaw step is per frame, not per second, so the orbit speed depends on frame rate.
            // If neither flag is set, the camera holds still.
            if (right)
                x += 0.2f;
            else if (left)
                x -= 0.2f;

            distanceCurrent = Mathf.Clamp(distanceCurrent, distanceMin, distanceMax);
            // y only changes through this clamp, so it stays within yMinLimit to yMaxLimit.
            y = ClampAngle(y, yMinLimit, yMaxLimit);
            Quaternion rotation = Quaternion.Euler(y, x, 0);

            // Places the transform distanceCurrent units back along the rotated forward axis from
            // target, so the rotation's forward points at target.
            Vector3 position = rotation * new Vector3(0.0f, 0.0f, -distanceCurrent) + target.position;

            transform.rotation = rotation;
            transform.position = position;

            // A new call is queued on every frame the flag holds. After 4 seconds of left, the
            // first rightTrue runs and cancels the rest.
            if (left)
                Invoke("rightTrue", 4f);
            else if (right)
                Invoke("leftTrue", 3.5f);
        }
    }

    /// <summary>
    /// Wraps an angle by one turn if it lies beyond ±360, then clamps it. For example, 370 with
    /// limits -40 to 80 becomes 10, which is kept.
    /// </summary>
    public static float ClampAngle(float angle, float min, float max)
    {

        if (angle < -360)
            angle += 360;
        if (angle > 360)
            angle -= 360;
        return Mathf.Clamp(angle, min, max);
    }


    public virtual void calibrateAccelerometer()
    {
        Vector3 accelerationSnapshot = Input.acceleration;
        // This rotation carries the (0,0,-1) axis onto the current acceleration. Its inverse maps
        // that resting reading back to (0,0,-1).
        Quaternion rotateQuaternion = Quaternion.FromToRotation(new Vector3(0.0f, 0.0f, -1.0f), accelerationSnapshot);
        Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, rotateQuaternion, Vector3.one);
        calibrationMatrix = matrix.inverse;
    }

    public virtual Vector3 getAccelerometer(Vector3 accelerator)
    {
        // Applies only the rotation part of calibrationMatrix. calibrateAccelerometer must have
        // run first.
        return calibrationMatrix.MultiplyVector(accelerator);
    }

    public virtual void rightTrue()
    {
        right = true;
        left = false;
        // Cancelling removes the rightTrue calls queued by earlier frames, so the flip happens
        // once per swing.
        CancelInvoke("rightTrue");
    }

    public virtual void leftTrue()
    {
        left = true;
        right = false;
        CancelInvoke("leftTrue");
    }

}
