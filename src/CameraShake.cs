using UnityEngine;

public class CameraShake : MonoBehaviour
{
    float shakeTime, magnitude;
    Vector3 originalPos;

    /// <summary>
    /// The camera is thrown about where it stood, by up to the magnitude either way, and is set back
    /// there when the time is up. A new shake while one runs keeps the first position.
    /// </summary>
    public void ShakeCamera(float duration, float mag)
    {
        if (shakeTime <= 0)
        {
            originalPos = transform.position;
        }
        shakeTime = duration;
        magnitude = Mathf.Abs(mag);
    }

    void Update()
    {
        if (shakeTime > 0)
        {
            shakeTime -= Time.deltaTime;
            transform.position = originalPos + new Vector3(Random.Range(-magnitude, magnitude), Random.Range(-magnitude, magnitude), 0);
            if (shakeTime <= 0)
            {
                transform.position = originalPos;
            }
        }
    }
}
