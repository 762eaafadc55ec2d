/*
 * Runs two independent, self-repeating DOTween loops that flicker HUD glitch effects while active.
 * One loop turns a particle object on for a short random burst, then off for a random wait. The
 * other turns the camera glitch on with a one-shot sound, then off, with longer waits.
 * ExecuteGlitch sets a turbo flag from whether a story id is in the saved player info; the flag
 * selects the turbo time ranges, the turbo particle and a stronger camera glitch strength.
 * Stopping kills both sequences, clears their fields so a later start can build new ones, and
 * switches every effect off.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class HUDGlitch : MonoBehaviour {
    [SerializeField]
    public Animator HUDRoot;
    [SerializeField, Header("Glicth Particle")]
    public GameObject staticParticles;
    [SerializeField, Header("Glicth Particle Turbo")]
    public GameObject turboParticle;

    /// <summary>
    /// Read when each loop cycle begins and when particles are enabled.
    /// </summary>
    bool glitchTurbo = false;

    public AudioClip glitchsfx;

    /// <summary>２パターンを設定する</summary>
    public float waitTimeMin = 1.5f;
    public float waitTimeMax = 3.0f;
    public float glitchTimeMin = 0.1f;
    public float glitchTimeMax = 0.3f;

    public float waitParticleTurboTimeMin = 1.0f;
    public float waitParticleTurboTimeMax = 2.0f;
    public float glitchParticleTurboTimeMin = 1.0f;
    /// <summary>
    /// Both default to 1.0, so a turbo burst lasts exactly one second unless these are changed in
    /// the Inspector.
    /// </summary>
    public float glitchParticleTurboTimeMax = 1.0f;

    [SerializeField, Header("Glicth")]
    public float glitchMaxWaitTimeMin = 8.0f;
    public float glitchMaxWaitTimeMax = 13.0f;
    public float glitchMaxTimeMin = 0.5f;
    public float glitchMaxTimeMax = 1.0f;

    [SerializeField, Header("Glicth Turbo")]
    public float glitchTurboWaitTimeMin = 2.0f;
    public float glitchTurboWaitTimeMax = 5.0f;
    public float glitchTurboTimeMin = 0.5f;
    public float glitchTurboTimeMax = 1.0f;

    /// <summary>
    /// A null field means that loop is not running; StartGlitch relies on this to avoid starting
    /// duplicate loops.
    /// </summary>
    Sequence glitchSeq;
    Sequence glitchMaxSeq;

    public void ExecuteGlitch(bool isExecute)
    {
        if (isExecute)
        {
            // The flag is set before the loops start and read again at the start of every cycle,
            // so a change here applies from each running loop's next cycle.
            if(Singleton<SaveInfoManager>.Instance.playerInfo.storyReportIds.Contains(ConstValue.GLITCH_TURBO_STORYID))
            {
                glitchTurbo = true;
            }
            else
            {
                glitchTurbo = false;
            }

            StartGlitch();
        }
        else
        {
            StopGlitch();
        }
    }

    [ContextMenu("TEST")]
    void StartGlitch()
    {
        // Because of these null checks, repeated ExecuteGlitch(true) calls do not start extra
        // loops.
        if (glitchSeq == null)
        {
            GlitchEffect();
        }

        if (glitchMaxSeq == null)
        {
            GlitchMax();
        }
    }

    void StopGlitch()
    {
        if (glitchSeq != null)
        {
            // Killing the sequence drops its pending callbacks, so the loop cannot reschedule
            // itself.
            glitchSeq.Kill();
            glitchSeq = null;
        }

        if (glitchMaxSeq != null)
        {
            glitchMaxSeq.Kill();
            glitchMaxSeq = null;
        }

        // A loop may be stopped mid-burst, so the effects are forced off here.
        EffectDisable();
        TSRootBehaviour<CameraGroupController>.Instance.EnableGlitch(false);
    }

    #region グリッチエフェクト
    void GlitchEffect()
    {
        // These starting values are overwritten by both branches.
        float waitTime = waitTimeMin;
        float glitchTime = glitchTimeMin;

        if (glitchTurbo)
        {
            waitTime = Random.Range(waitParticleTurboTimeMin, waitParticleTurboTimeMax);
            glitchTime = Random.Range(glitchParticleTurboTimeMin, glitchParticleTurboTimeMax);
        }
        else
        {
            waitTime = Random.Range(waitTimeMin, waitTimeMax);
            glitchTime = Random.Range(glitchTimeMin, glitchTimeMax);
        }

        // The last callback starts the next cycle and replaces this field, so StopGlitch always
        // kills the current cycle. For example, a 0.2 s burst plus a 2.0 s wait gives a 2.2 s
        // cycle.
        glitchSeq = DOTween.Sequence();
        glitchSeq.
            AppendCallback(() => EffectEnable()).
            AppendInterval(glitchTime).
            AppendCallback(() => EffectDisable()).
            AppendInterval(waitTime).
            AppendCallback(() => GlitchEffect());
    }

    void EffectEnable()
    {
        // At most one of the two particle objects is active at a time.
        if(glitchTurbo)
        {
            staticParticles.SetActive(false);
            turboParticle.SetActive(true);
        }
        else
        {
            staticParticles.SetActive(true);
            turboParticle.SetActive(false);
        }
    }

    void EffectDisable()
    {
        staticParticles.SetActive(false);
        turboParticle.SetActive(false);
    }
    #endregion

    #region グリッチマックスエフェクト
    void GlitchMax()
    {
        float waitTime = glitchMaxWaitTimeMin;
        float maxTime = glitchMaxTimeMin;

        if (glitchTurbo)
        {
            // The strength is set once per cycle, before the sequence is built.
            TSRootBehaviour<CameraGroupController>.Instance.SetGlitch(2.0f);

            waitTime = Random.Range(glitchTurboWaitTimeMin, glitchTurboWaitTimeMax);
            maxTime = Random.Range(glitchTurboTimeMin, glitchTurboTimeMax);
        }
        else
        {
            TSRootBehaviour<CameraGroupController>.Instance.SetGlitch(1.5f);

            waitTime = Random.Range(glitchMaxWaitTimeMin, glitchMaxWaitTimeMax);
            maxTime = Random.Range(glitchMaxTimeMin, glitchMaxTimeMax);
        }

        // In normal mode, 0.5–1.0 s on plus 8–13 s off puts 8.5–14 s between bursts.
        glitchMaxSeq = DOTween.Sequence();
        glitchMaxSeq.
            AppendCallback(() => GlitchMaxEnable()).
            AppendInterval(maxTime).
            AppendCallback(() => GlitchMaxDisable()).
            AppendInterval(waitTime).
            AppendCallback(() => GlitchMax());
    }

    void GlitchMaxEnable()
    {
        TSRootBehaviour<CameraGroupController>.Instance.EnableGlitch(true);
        // Needs an AudioSource on the same GameObject, which is looked up on every burst.
        GetComponent<AudioSource>().PlayOneShot(glitchsfx);
    }

    void GlitchMaxDisable()
    {
        TSRootBehaviour<CameraGroupController>.Instance.EnableGlitch(false);
    }
    #endregion
}
