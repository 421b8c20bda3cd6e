/*
 * Drives one shared loading indicator that follows the tracking camera: a spinning object plus a
 * text label that cycles dots or shows a network-error message. Static methods control it.
 * ShowLoadingView creates or reuses the instance and resets the flags, ShowNetError and
 * ShowNetErrorSecond switch the label text, and Hidden starts a fade. Once alpha reaches zero, the
 * fade destroys the instance. The flags and alpha are static, so they outlive the instance.
 */
using UnityEngine;

public class LoadingView : MonoBehaviour {
    public GameObject loading;
    public GameObject label;
    public Transform target;
    public float scaleValue = 0.3f;
    /// <summary>
    /// Offset in the camera's local space: 0.5 up and 5 forward.
    /// </summary>
    Vector3 posoffset = new Vector3(0, 0.5f, 5);
    public float smoothTime = 0.5f;
    static bool fading;
    static bool showNetError;
    static bool showNetErrorSecond;
    private Vector3 velocity = Vector3.zero;
    private Vector3 velocityRot = Vector3.zero;
    float rotSpeed = 5;
    int count = 90;
    int repeat;
    TextMesh textmesh;
    static GameObject onceLoadingView;

    /// <summary>
    /// Written to each child renderer's _Alpha, where 1 means fully visible.
    /// </summary>
    static float visibilityStrength = 1;
    void Start()
    {
        target = PlatformManager.instance.getTrackingCameraTransform();
        transform.localScale = Vector3.one * scaleValue;
        // Loading first runs after 0.5 seconds and then every 0.5 seconds.
        InvokeRepeating("Loading", 0.5f, 0.5f);
    }
    private void Loading()
    {
        if(textmesh == null)
        {
            textmesh = label.GetComponent<TextMesh>();
        }
        // The second error message takes precedence over the first, and either one halts the dot
        // cycle until ShowLoadingView clears the flags.
        if (showNetErrorSecond)
        {
            textmesh.text = "网络出现异常";
            return;
        }
        if (showNetError)
        {
            textmesh.text = "网络君走神了";
            return;
        }
        // repeat values 1, 2, 3 give two dots, three dots and one dot, so the cycle repeats every
        // 1.5 seconds.
        repeat++;
        if (repeat % 3 == 0)
        {
            textmesh.text = "加载中.";
        }
        else if (repeat % 3 == 1)
        {
            textmesh.text = "加载中..";
        }
        else if (repeat % 3 == 2)
        {
            textmesh.text = "加载中...";
        }
    }
    void Update()
    {

    }
    void FixedUpdate()
    {
        loading.transform.Rotate(Vector3.forward, rotSpeed);
        Vector3 pos = target.TransformPoint(posoffset);
        transform.position = Vector3.SmoothDamp(transform.position, pos, ref velocity, smoothTime);

        transform.eulerAngles = target.eulerAngles;
        if (fading)
        {
            label.SetActive(false);
            // At 0.02 per physics step, the fade from 1 to 0 takes about 50 steps, about one
            // second at Unity's default fixed timestep.
            visibilityStrength -= 0.02f;
            foreach (Transform child in loading.transform)
            {
                Renderer ren = child.gameObject.GetComponent<Renderer>();
                if (ren != null)
                {
                    ren.material.SetFloat("_Alpha", visibilityStrength);
                }
            }
        }
        if (fading && visibilityStrength <= 0f)
        {
            fading = false;
            DestroyImmediate(onceLoadingView);
            onceLoadingView = null;
        }
        // The exact match with 1 holds only after ShowLoadingView resets the value, not partway
        // through a fade.
        if (visibilityStrength == 1f && !fading)
        {
            loading.SetActive(true);
            // shown again before a fade ended: the label and full alpha come back
            if (!label.activeSelf)
            {
                label.SetActive(true);
                foreach (Renderer ren in loading.GetComponentsInChildren<Renderer>(true))
                {
                    ren.material.SetFloat("_Alpha", 1f);
                }
            }
        }
    }

    public static GameObject ShareLoadingView()
    {
        // Unity's null check is also true after the instance is destroyed, so a new one is created
        // after each completed fade.
        if (onceLoadingView == null)
        {
            GameObject prefab = Resources.Load<GameObject>("LoadingView/Prefabs/LoadingView");
            onceLoadingView = GameObject.Instantiate<GameObject>(prefab);
        }
        return onceLoadingView;
    }

    public static GameObject ShowLoadingView(Transform parent, Vector3 localPosition, Vector3 localScale, float angle = 0)
    {
        visibilityStrength = 1;
        fading = false;
        showNetError = false;
        showNetErrorSecond = false;
        onceLoadingView = ShareLoadingView();
        return onceLoadingView;
    }

    public static void Hidden()
    {
        // Destruction happens later in FixedUpdate, once alpha reaches zero.
        fading = true;
    }

    public static void ShowNetError()
    {
        showNetError = true;
    }

    public static void ShowNetErrorSecond()
    {
        showNetErrorSecond = true;
    }
}
