/*
 * Loads, for one video at a time, a list of preview image URLs and a section time from the server.
 * It then maps a playback timestamp to one of those images and to a cell in a 10 by 10 grid on it.
 * currentVideoID ties the asynchronous reply and the lookups to the same video. Until a valid
 * reply arrives, sectiontime is 0 and lookups return the origin.
 */
using UnityEngine;
using System.Collections.Generic;

using LitJson;

public class GalnetixPreviewsManager : SingletonMono<GalnetixPreviewsManager> {

    List<string> previewsArray;
    string currentVideoID = string.Empty;
    int sectiontime;
    public bool initialized = false;

    /// <summary>
    /// A null id, or the id that is already current, is ignored, so calling again with the same id
    /// does not retry a failed request.
    /// </summary>
    public void InitWithVideoID(string videoID) {
        if (currentVideoID != videoID && videoID != null) {
            currentVideoID = videoID;
            initialized = false;
            sectiontime = 0;
            // A reply for an earlier id is dropped. The response is decrypted before JSON parsing.
            // initialized becomes true only when code is 1 and a result is present.
            HttpAPIManager.GetVideoPreviewsByVideoID(videoID, new OnRequestDone((string msg) => {
                if (videoID != currentVideoID) {
                    return;
                }
                msg = HttpAPIManager.DesDecryptFromServer(msg);
                HttpResponseWithResult<ResultsVideoPreviews> data = JsonMapper.ToObject<HttpResponseWithResult<ResultsVideoPreviews>>(msg);
                if (data != null && data.code == 1 && data.result != null) {
                    initialized = true;
                    sectiontime = data.result.sectiontime;
                    previewsArray = data.result.previews;
                } else {
                    Debug.Log("get preview error with vid:" + videoID + " msg : " + (data != null ? data.msg : msg));
                }
            }), new OnRequestError((string error) => {
                Debug.Log("get preview error with vid:" + videoID + " msg : " + error);
            }));
        }
    }

    public Vector2 GetPostionForPreviewsOfVideo(string videoID, int timestamp, ref string url) {
        Vector2 postion = new Vector2(0, 0);

        if (videoID != currentVideoID) {
            return postion;
        }

        if (sectiontime == 0) {
            return postion;
        }

        // Each image covers sectiontime * 100 timestamp units, which is 100 frames of sectiontime
        // each. With sectiontime 10 and timestamp 2350: section 2, remainder 350, frame 35, so x
        // is 5 and y is 3.
        int section = timestamp / (sectiontime * 100);
        timestamp = timestamp % (sectiontime * 100);

        // The early returns leave url untouched, so the position alone cannot tell them apart from
        // frame 0 of the first image.
        if (section >= previewsArray.Count) {
            return postion;
        }

        url = previewsArray[section];

        int frame = timestamp / sectiontime;

        postion.x = frame % 10;
        postion.y = frame / 10;

        return postion;
    }
    // Use this for initialization
    void Start() {
        previewsArray = new List<string>();
        initialized = false;
        sectiontime = 0;
    }

    // Update is called once per frame
    void Update() {

    }
}
