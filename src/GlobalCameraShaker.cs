/*
 * Shakes a target camera with a DOTween punch on the y axis and plays a sound, either on demand or
 * in a loop. In loop mode FixedUpdate counts down interval seconds, and only while no shake tween
 * is running. The tween's completion clears tweener, and that lets the countdown resume.
 * StartCameraShake, PauseCameraShake and CheckCameraShake only set or read the loop flag.
 */
using UnityEngine;
using DG.Tweening;

public class GlobalCameraShaker : MonoBehaviour
{
    // Amplitude 震幅 = Strength   Frequency 震動的次數。 = Vibrato

    public Transform targetCam;
    public float duration;
    public float minStrength;
    public float maxStrength;
    public AudioClip shakesfx;

    [Header("Loop")]
    public bool isLoop;
    [ReadOnly]
    public float intervalTimer;
    [Range(0, 180)]
    public float randomness = 90;
    public float interval = 5;

    Tweener tweener;

    void Awake()
    {
        intervalTimer = interval;
    }

    void FixedUpdate()
    {
        // Because the timer only runs while tweener is null, the interval counts from the end of
        // the previous shake, not from its start.
        if (isLoop && tweener == null)
        {
            intervalTimer -= Time.fixedDeltaTime;
            if (intervalTimer <= 0)
            {
                intervalTimer = interval;
                CameraShake();
            }
        }
    }

    [ContextMenu("CameraShake")]
    void CameraShake()
    {
        // Needs an AudioSource on the same GameObject.
        GetComponent<AudioSource>().PlayOneShot(shakesfx);

        // Kills a shake that is still running, so a shake from the context menu restarts cleanly.
        if (tweener != null)
        {
            tweener.Kill();
        }

        float strength = UnityEngine.Random.Range(minStrength, maxStrength);

        // Punches upward by a random strength between minStrength and maxStrength, with vibrato
        // 10.
        tweener = targetCam.DOPunchPosition(new Vector3(0, strength, 0), duration, 10)
            .SetAutoKill(true)
            .OnComplete(() =>
            {
                // Clearing tweener here is what re-enables the loop countdown.
                tweener = null;
            });
    }

    /// <summary>
    /// Since setLoop defaults to false, calling this without an argument turns looping off.
    /// </summary>
    public void StartCameraShake(bool setLoop = false)
    {
        isLoop = setLoop;
    }

    public void PauseCameraShake()
    {
        isLoop = false;
    }

    public bool CheckCameraShake()
    {
        return isLoop;
    }
}
