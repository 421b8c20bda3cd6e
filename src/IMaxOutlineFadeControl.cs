/*
 * Drives a three-phase outline effect on a material and copies the tracking camera's rotation
 * every frame. FadeIn starts phase 1, which raises _Alpha to maxAlpha over FADE_TIME. Phase 2
 * fills _Progress from 0 to 100 over PROGRESS_TIME. Phase 3 fades _Alpha back down, returns to
 * idle phase 0 and hides the hint. OnEnable resets everything to idle.
 */
using DG.Tweening;

public class IMaxOutlineFadeControl : UnityEngine.MonoBehaviour
{
    public UnityEngine.Material material;
    public float FADE_TIME = 0.4f;
    public float PROGRESS_TIME = 3.5f;
    public float maxAlpha = 1f;

    private float fade_timer = 0f;
    private float progress_timer = 0f;
    /// <summary>
    /// 0 idle, 1 fading in, 2 progress, 3 fading out.
    /// </summary>
    private int phase = 0;

    public UnityEngine.GameObject hint;


    // Use this for initialization
    void Start()
    {

    }

    void OnEnable()
    {
        fade_timer = 0f;
        progress_timer = 0f;
        phase = 0;
        material.SetFloat("_Progress", 0);
        material.SetFloat("_Alpha", 0);
        if (hint != null)
            hint.SetActive(false);
    }

    void Update()
    {
        var ang = PlatformManager.instance.getTrackingCameraTransform().eulerAngles;
        transform.eulerAngles = new UnityEngine.Vector3(ang.x, ang.y, ang.z);

        // With FADE_TIME 0.4 and maxAlpha 1, _Alpha is 0.5 after 0.2 seconds of phase 1.
        if (fade_timer < FADE_TIME && phase == 1)
        {
            fade_timer += UnityEngine.Time.deltaTime;
            material.SetFloat("_Alpha", fade_timer / FADE_TIME * maxAlpha);
        }

        // Each transition is checked right after its step, so a phase can end and the next phase
        // take its first step in the same frame.
        if (fade_timer >= FADE_TIME && phase == 1)
        {
            fade_timer = 0f;
            progress_timer = 0;
            phase = 2;
        }

        if (progress_timer < PROGRESS_TIME && phase == 2)
        {
            progress_timer += UnityEngine.Time.deltaTime;
            // Progress runs from 0 to 100; with PROGRESS_TIME 3.5, 1.75 seconds in gives 50.
            material.SetFloat("_Progress", progress_timer * 100 / PROGRESS_TIME);
        }

        if (progress_timer >= PROGRESS_TIME && phase == 2)
        {
            phase = 3;
            fade_timer = 0;
        }

        if (fade_timer < FADE_TIME && phase == 3)
        {
            fade_timer += UnityEngine.Time.deltaTime;
            material.SetFloat("_Alpha", maxAlpha - fade_timer / FADE_TIME * maxAlpha);
        }

        if (fade_timer >= FADE_TIME && phase == 3)
        {
            fade_timer = 0;
            phase = 0;
            if (hint != null)
                hint.SetActive(false);
        }
    }

    public void FadeIn()
    {
        progress_timer = 0f;
        fade_timer = 0f;
        phase = 1;
        if (hint != null)
            hint.SetActive(true);

        material.SetFloat("_Progress", 0);
        material.SetFloat("_Alpha", 0);
    }
}
