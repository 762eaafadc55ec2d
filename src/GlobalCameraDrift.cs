/*
 * Offsets the object's local position by device tilt relative to a saved baseline reading of
 * Input.acceleration. Every maxInterval seconds the baseline is reset to the current reading, so a
 * steady tilt fades back to centre. ResetSaveAcceleration takes a new baseline at once.
 */
using UnityEngine;

public class GlobalCameraDrift : MonoBehaviour
{
    [ReadOnly]
    public float intervalTime;
    public float maxAcceleration = 0.3f; //越低影響感越大
    public float maxInterval = 3; //每隔多久RefreshSensitive

    Vector2 SaveAcceleration;//加速度為負
    Vector2 AccelerationV2;//加速度為負

    public void ResetSaveAcceleration()
    {
        SaveAcceleration = Input.acceleration;
    }

    void FixedUpdate()
    {
        // intervalTime starts at 0, so the first fixed step takes a baseline at once.
        intervalTime -= Time.fixedDeltaTime;
        if (intervalTime <= 0)
        {
            intervalTime = maxInterval;
            SaveAcceleration = Input.acceleration;
        }

        AccelerationV2.x = Input.acceleration.x - SaveAcceleration.x;
        AccelerationV2.y = Input.acceleration.y - SaveAcceleration.y;

        // Clamps each axis to the range from -maxAcceleration to +maxAcceleration; with 0.3 a
        // difference of 0.5 becomes 0.3.
        if (AccelerationV2.x > maxAcceleration)
        {
            AccelerationV2.x = maxAcceleration;
        }
        else if (AccelerationV2.x < -maxAcceleration)
        {
            AccelerationV2.x = -maxAcceleration;
        }

        if (AccelerationV2.y > maxAcceleration)
        {
            AccelerationV2.y = maxAcceleration;
        }
        else if (AccelerationV2.y < -maxAcceleration)
        {
            AccelerationV2.y = -maxAcceleration;
        }

        Vector3 target = gameObject.transform.localPosition;
        // Moves a quarter of the way toward the clamped offset each fixed step, which smooths the
        // motion instead of snapping to it.
        target.x = Mathf.Lerp(target.x, AccelerationV2.x, 0.25f);
        target.y = Mathf.Lerp(target.y, AccelerationV2.y, 0.25f);

        gameObject.transform.localPosition = target;
    }
}
