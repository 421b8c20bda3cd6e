// Stand-in for the native video player plugin: fetches the media URL, reads its duration and "plays" it on the frame clock.
using System;
using System.Globalization;
using System.Net.Http;
using UnityEngine;

namespace GalnetixPlayer
{
    public class GalnetixMovieCtrl : MonoBehaviour
    {
        static readonly HttpClient http = new HttpClient();

        public GameObject[] m_TargetMaterial { get; set; }   // the screens the decoder would draw on

        public event Action OnReady;
        public event Action OnEnd;
        public event Action<string> OnVideoError;

        public string Url { get; private set; }

        MEDIAPLAYER_STATE state = MEDIAPLAYER_STATE.NOT_READY;
        float positionMs;
        int durationMs;   // 0 = live stream, never ends
        int loadId;

        public void Load(string url, int seekToMs)
        {
            Reset(url);
            int id = loadId;
            Host.Begin();
            var read = url.StartsWith("http") ? http.GetStringAsync(url) : System.IO.File.ReadAllTextAsync(url.Replace("file://", ""));
            read.ContinueWith(task =>
            {
                string body = task.IsCompletedSuccessfully ? task.Result : null;
                string error = body == null ? task.Exception.GetBaseException().Message : null;
                Host.End(() => Loaded(id, body, error, seekToMs));
            });
        }

        void Loaded(int id, string body, string error, int seekToMs)
        {
            if (this == null || id != loadId) return;   // destroyed, unloaded or reloaded meanwhile
            double seconds = 0;
            if (error == null)
            {
                // Only a text body whose first line reads duration=<seconds> loads here; anything
                // else, real media included, ends in ERROR, while the native player decodes the
                // media itself.
                string line = body.Split('\n')[0].Trim();
                if (!line.StartsWith("duration=") || !double.TryParse(line.Substring(9), NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                    error = "no duration in " + Url;
            }
            if (error != null)
            {
                SetState(MEDIAPLAYER_STATE.ERROR);
                if (OnVideoError != null) OnVideoError(error);
                return;
            }
            durationMs = (int)Math.Round(seconds * 1000);
            SetState(MEDIAPLAYER_STATE.READY);
            SeekTo(seekToMs);
            if (OnReady != null) OnReady();
        }

        public void Play()
        {
            if (state == MEDIAPLAYER_STATE.NOT_READY || state == MEDIAPLAYER_STATE.ERROR || state == MEDIAPLAYER_STATE.PLAYING) return;
            if (state == MEDIAPLAYER_STATE.END) positionMs = 0;
            SetState(MEDIAPLAYER_STATE.PLAYING);
        }

        public void Pause()
        {
            if (state == MEDIAPLAYER_STATE.PLAYING) SetState(MEDIAPLAYER_STATE.PAUSED);
        }

        public void Stop()
        {
            if (state == MEDIAPLAYER_STATE.NOT_READY || state == MEDIAPLAYER_STATE.ERROR) return;
            positionMs = 0;
            SetState(MEDIAPLAYER_STATE.STOPPED);
        }

        public void UnLoad()
        {
            Reset(null);
        }

        // A new load (or none): earlier loads still under way are ignored when they finish.
        void Reset(string url)
        {
            loadId++;
            Url = url;
            durationMs = 0;
            positionMs = 0;
            SetState(MEDIAPLAYER_STATE.NOT_READY);
        }

        public void SeekTo(int ms)
        {
            positionMs = Math.Max(0, durationMs > 0 ? Math.Min(ms, durationMs) : ms);
        }

        public int GetSeekPosition()
        {
            return (int)positionMs;
        }

        public int GetDuration()
        {
            return durationMs;
        }

        public MEDIAPLAYER_STATE GetCurrentState()
        {
            return state;
        }

        void Update()
        {
            if (state != MEDIAPLAYER_STATE.PLAYING) return;
            positionMs += Time.deltaTime * 1000;
            if (durationMs > 0 && positionMs >= durationMs)
            {
                positionMs = durationMs;
                SetState(MEDIAPLAYER_STATE.END);
                if (OnEnd != null) OnEnd();
            }
        }

        void SetState(MEDIAPLAYER_STATE newState)
        {
            if (state == newState) return;
            state = newState;
            // Nothing is drawn on the target objects here; the first one is only named in the
            // READY log.
            bool drawn = newState == MEDIAPLAYER_STATE.READY && m_TargetMaterial != null && m_TargetMaterial.Length > 0;
            Debug.Log("GalnetixMovieCtrl: " + newState + (Url != null ? " " + Url : "") + (drawn ? " on " + m_TargetMaterial[0].name : ""));
        }
    }
}
