/*
 * Each frame shifts the object in its local X/Y plane by time-based sine and cosine offsets scaled
 * by speedX and speedY, so it drifts along a looping path.
 */
using UnityEngine;

public class CameraPreviewMoving : MonoBehaviour
{
    public float speedY, speedX;

    void Update()
    {
        this.transform.Translate(new Vector3(Mathf.Sin(Time.time) * speedX, Mathf.Cos(Time.time) * speedY, 0));
    }
}
