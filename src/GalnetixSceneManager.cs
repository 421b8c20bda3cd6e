/*
 * Switches the visible environment between the light home scene and the dark playback scene by
 * toggling objects under the root named Scenes. Start caches those objects by path. The show
 * methods need Start to have run, and a missing path makes Start throw.
 */
using UnityEngine;

public class GalnetixSceneManager : SingletonMono<GalnetixSceneManager>
{
    private GameObject gameObjectHome;
    private GameObject gameObjectDarkScene;
    private GameObject gameObjectVideoMask;
    private GameObject gameObjectMovie;
    private GameObject gameObjectPointLight;

    void Start()
    {
        GameObject scenes = GameObject.Find("Scenes");
        gameObjectVideoMask = scenes.transform.Find("Scene_Dark/VideoPlay/VideoMask").gameObject;
        gameObjectMovie = scenes.transform.Find("Scene_Dark/Ground").gameObject;
        gameObjectDarkScene = scenes.transform.Find("Scene_Dark").gameObject;
        gameObjectHome = scenes.transform.Find("Scene_Light").gameObject;
		gameObjectPointLight = scenes.transform.Find("Scene_Dark/Point light").gameObject;
    }

    /// <summary>
    /// Only the two roots change; the dark scene's children keep their flags until the next show
    /// call sets them.
    /// </summary>
    public void ShowHomeScene()
    { 
        gameObjectDarkScene.SetActive(false);
        gameObjectHome.SetActive(true);  
    }

    /// <summary>
    /// The movie layout shows the ground and point light, while the 360 and live-no-video layouts
    /// hide them. All three show the video mask.
    /// </summary>
    public void ShowMovieScene()
    { 
        gameObjectHome.SetActive(false);
        gameObjectDarkScene.SetActive(true);
		gameObjectMovie.SetActive(true);
		gameObjectPointLight.SetActive(true);
		gameObjectVideoMask.SetActive(true);
    }

    public void HideDarkScene()
    {
        gameObjectDarkScene.SetActive(false);
    }

    public void ShowVideo360Scene()
    { 
        gameObjectHome.SetActive(false);
        gameObjectDarkScene.SetActive(true);
		gameObjectMovie.SetActive(false);
		gameObjectPointLight.SetActive(false);
        gameObjectVideoMask.SetActive(true);
    }

    /// <summary>
    /// The null check lets this run before Start has cached the mask.
    /// </summary>
    public void HideVideoMask()
    {
        if (gameObjectVideoMask != null) {
            gameObjectVideoMask.SetActive(false);
        }
    }

	public void ShowLiveNoVideoScene()
    { 
        gameObjectHome.SetActive(false);
        gameObjectDarkScene.SetActive(true);
		gameObjectMovie.SetActive(false);
		gameObjectPointLight.SetActive(false);
        gameObjectVideoMask.SetActive(true);
    }   
}
