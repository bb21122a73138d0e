using UnityEngine;

/// <summary>
/// Turns its transform as the phone is turned.
/// </summary>
public class GyroControl : YaSingleMono<GyroControl>
{
    void Start()
    {
        Input.gyro.enabled = true;
    }

    void Update()
    {
        transform.rotation = Input.gyro.attitude;
    }
}
