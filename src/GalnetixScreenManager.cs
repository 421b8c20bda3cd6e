/*
 * Keeps one set of screen objects per projection and stereo layout, and chooses which set the
 * movie controller renders into. Awake stores the instance statically and maps each screen type to
 * its inspector-assigned array. SelectScreen hides the grandparent of the current screens, picks a
 * type from the video parameters, points movieCtrl.m_TargetMaterial at that array and shows its
 * grandparent. The stored type then drives the calls that lock, offset, fade, blank or hide the
 * active screen. Those calls read CurrentScreens through movieCtrl, so a screen must already be
 * selected.
 */
using System.Collections.Generic;
using UnityEngine;
using GalnetixPlayer;
using DG.Tweening;

public class GalnetixScreenManager : MonoBehaviour {

    public GalnetixMovieCtrl movieCtrl;
    public GameObject[] ScreenPlane;
    public GameObject[] ScreenPlane3DLR;
    public GameObject[] ScreenPlane3DUD;
    public GameObject[] ScreenPlane219;
    public GameObject[] ScreenPlane2193DLR;
    public GameObject[] ScreenPlane2193DUD;
    public GameObject[] ScreenSphere;
    public GameObject[] ScreenSphere3DLR;
    public GameObject[] ScreenSphere3DUD;
    public GameObject[] ScreenCube;
    public GameObject[] ScreenPyramid;
    public GameObject[] ScreenPyramid3DUD;
    public GameObject[] Screen180;
    public GameObject[] Screen1803DLR;
    
    private enum ScreenType {
        None, Plane, Plane3DLR, Plane3DUD, Plane219, Plane2193DLR, Plane2193DUD,
        Sphere, Sphere3DLR, Sphere3DUD, Cube, Pyramid, Pyramid3DUD, Screen180, Screen1803DLR
    }
    /// <summary>
    /// Set only in Awake and never created on demand, so Instance is null until this component has
    /// woken.
    /// </summary>
    protected static GalnetixScreenManager _instance = null;
    public static GalnetixScreenManager Instance {
        get {
            return _instance;
        }
    }
    /// <summary>
    /// Reads straight from the movie controller, so it reflects whatever array was last assigned
    /// there.
    /// </summary>
    public GameObject[] CurrentScreens {
        get { return movieCtrl.m_TargetMaterial; }
    }
    
    /// <summary>
    /// Starts as None, which every switch and comparison below treats as matching no layout.
    /// </summary>
    private ScreenType CurrentScreenType;
    private Dictionary<ScreenType, GameObject[]> ScreensMap;
    
    void Awake() {
        _instance = this;
        
        // The arrays are captured by reference in Awake, so reassigning a public field afterwards
        // does not change the map.
        ScreensMap = new Dictionary<ScreenType, GameObject[]>() {
            {ScreenType.Plane, ScreenPlane},
            {ScreenType.Plane3DLR, ScreenPlane3DLR},
            {ScreenType.Plane3DUD, ScreenPlane3DUD},
            {ScreenType.Plane219, ScreenPlane219},
            {ScreenType.Plane2193DLR, ScreenPlane2193DLR},
            {ScreenType.Plane2193DUD, ScreenPlane2193DUD},
            {ScreenType.Sphere, ScreenSphere},
            {ScreenType.Sphere3DLR, ScreenSphere3DLR},
            {ScreenType.Sphere3DUD, ScreenSphere3DUD},
            {ScreenType.Cube, ScreenCube},
            {ScreenType.Pyramid, ScreenPyramid},
            {ScreenType.Pyramid3DUD, ScreenPyramid3DUD},
            {ScreenType.Screen180, Screen180},
            {ScreenType.Screen1803DLR, Screen1803DLR}
        };
    }

    /// <summary>
    /// Only flat plane layouts react. The RotateWithCamera component is looked up two levels above
    /// the first screen, the same grandparent that SelectScreen shows and hides.
    /// </summary>
    public void LockCurrentScreen() {
        switch (CurrentScreenType) {
            case ScreenType.Plane:
            case ScreenType.Plane3DLR:
            case ScreenType.Plane3DUD:
            case ScreenType.Plane219:
            case ScreenType.Plane2193DLR:
            case ScreenType.Plane2193DUD:
                var rotateCom = CurrentScreens[0].transform.parent.parent.GetComponent<RotateWithCamera>();
                if (rotateCom != null) {
                    rotateCom.StartRotationWithCamera();
                } else {
                    Debug.LogError("rotateCom == null");
                }
                break;
            default:
                break;
        }
    }
    
    /// <summary>
    /// Counterpart of LockCurrentScreen: for plane layouts it calls ResetRotation on the same
    /// grandparent component, and other types are ignored.
    /// </summary>
    public void UnlockCurrentScreen() {
        switch (CurrentScreenType) {
            case ScreenType.Plane:
            case ScreenType.Plane3DLR:
            case ScreenType.Plane3DUD:
            case ScreenType.Plane219:
            case ScreenType.Plane2193DLR:
            case ScreenType.Plane2193DUD:
                var rotateCom = CurrentScreens[0].transform.parent.parent.GetComponent<RotateWithCamera>();
                if (rotateCom != null) {
                    rotateCom.ResetRotation();
                } else {
                    Debug.LogError("rotateCom == null");
                }
                break;
            default:
                break;
        }
    }
    
    /// <summary>
    /// Only the 180-degree left-right layout accepts an offset, and the offset replaces the first
    /// screen's local position rather than adding to it.
    /// </summary>
    public void ModifyScreenOffset(Vector3 offset) {
        if (CurrentScreenType == ScreenType.Screen1803DLR) {
            CurrentScreens[0].transform.localPosition = offset;
        }
    }

    /// <summary>
    /// 选择屏幕 isLive
    /// </summary>
    /// <param name="threeD">3D播放类型：2: 3d_tb, 3: 3d_lr</param> <param name="Paranoma">全景播放类型：2: 2d, 1: pano, 5: pana</param>
    /// <param name="choose219">是否使用219类型屏幕</param>
    /// <param name="rotationType">视频播放类型：2: fof180</param>
    public void SelectScreen(int Paranoma, int threeD, int rotationType, bool isLive = false, bool choose219 = false) {

        // Hides the previous layout's root before switching. This is skipped on the first call,
        // when no array has been set yet.
        if (CurrentScreens != null && CurrentScreens.Length > 0) {
            CurrentScreens[0].transform.parent.parent.gameObject.SetActive(false);
        }

        // Branch order sets priority: rotationType 2 beats any Paranoma value, then Paranoma 1, 2
        // and 5, then isLive, then flat planes. For example, Paranoma 1 with rotationType 2 still
        // yields a 180 screen.
        if (rotationType == 2) {
            if (threeD == Constants.THREE_D_LEFT_RIGHT) {
                SetScreen(ScreenType.Screen1803DLR);
            } else {
                SetScreen(ScreenType.Screen180);
            }
            // 180 screens start fully transparent here; OnVideoStart later tweens _alpha up to 1.
            foreach (GameObject item in ScreensMap[CurrentScreenType]) {
                Material material = item.GetComponent<Renderer>().material;
                material.SetFloat("_alpha", 0);
            }
        } else if (Paranoma == 1) {
            if (threeD == Constants.THREE_D_LEFT_RIGHT) {
                SetScreen(ScreenType.Sphere3DLR);
            } else if (threeD == Constants.THREE_D_UP_DOWN) {
                SetScreen(ScreenType.Sphere3DUD);
            } else {
                SetScreen(ScreenType.Sphere);
            }
            foreach (GameObject item in ScreensMap[CurrentScreenType]) {
                Material material = item.GetComponent<Renderer>().material;
                material.SetFloat("_Lerp", 0);
            }
        } else if (Paranoma == 2) {
            // Cube ignores threeD and isLive entirely; the pyramid only distinguishes up-down
            // stereo.
            SetScreen(ScreenType.Cube);
        } else if (Paranoma == 5) {
            if (threeD == Constants.THREE_D_UP_DOWN) {
                SetScreen(ScreenType.Pyramid3DUD);
            } else {
                SetScreen(ScreenType.Pyramid);
            }
        } else if (isLive == true) {
            SetScreen(ScreenType.Sphere);
            foreach (GameObject item in ScreensMap[CurrentScreenType]) {
                Material material = item.GetComponent<Renderer>().material;
                material.SetFloat("_Lerp", 0);
            }
        } else {
            // Flat fallback: threeD picks the stereo layout and choose219 swaps in the 219
            // variant, so THREE_D_UP_DOWN with choose219 gives Plane2193DUD.
            if (threeD == Constants.THREE_D_LEFT_RIGHT) {
                if (choose219) {
                    SetScreen(ScreenType.Plane2193DLR);
                } else {
                    SetScreen(ScreenType.Plane3DLR);
                }
            } else if (threeD == Constants.THREE_D_UP_DOWN) {
                if (choose219) {
                    SetScreen(ScreenType.Plane2193DUD);
                } else {
                    SetScreen(ScreenType.Plane3DUD);
                }
            } else {
                if (choose219) {
                    SetScreen(ScreenType.Plane219);
                } else {
                    SetScreen(ScreenType.Plane);
                }
            }
        }
        // Each mapped array must hold at least one screen, because element 0 is read here without
        // a length check.
        CurrentScreens[0].transform.parent.parent.gameObject.SetActive(true);
    }
    
    /// <summary>
    /// The controller's target and the stored type change together. CurrentScreens and
    /// CurrentScreenType only stay in step when screens are set through this method.
    /// </summary>
    private void SetScreen(ScreenType type) {
        movieCtrl.m_TargetMaterial = ScreensMap[type];
        CurrentScreenType = type;
    }
    
    /// <summary>
    /// Tweens _alpha from its current value to 1 over 0.3 seconds with DOTween. This runs only for
    /// the two 180 layouts whose alpha SelectScreen zeroed.
    /// </summary>
    public void OnVideoStart() {
        if (CurrentScreenType == ScreenType.Screen180 || CurrentScreenType == ScreenType.Screen1803DLR) {
            foreach (GameObject item in ScreensMap[CurrentScreenType]) {
                Material material = item.GetComponent<Renderer>().material;
                material.DOFloat(1, "_alpha", 0.3f);
            }
        }
    }
    
    /// <summary>
    /// Blanks the active screens by swapping in Unity's built-in black texture and clearing
    /// _MainTexUV. The layout itself stays visible.
    /// </summary>
    public void ChangeCurrentScreenToBlack() {
        if (CurrentScreens != null) {
            foreach (GameObject item in CurrentScreens) {
                item.GetComponent<MeshRenderer>().material.mainTexture = Texture2D.blackTexture;
                item.GetComponent<MeshRenderer>().material.SetTexture("_MainTexUV", null);
            }
        }
    }
    
    /// <summary>
    /// Hides the same grandparent that SelectScreen shows, and logs instead of throwing when no
    /// screens are set.
    /// </summary>
    public void HideScreen() {
        if (CurrentScreens != null && CurrentScreens.Length > 0) {
            CurrentScreens[0].transform.parent.parent.gameObject.SetActive(false);
        } else {
            Debug.Log("CurrentScreens == null || CurrentScreens.Length <= 0 invalid");
        }
    }
}
