/*
 * Holds the event ids and labels used for analytics, along with static methods that send them
 * through Umeng.Analytics.Event. Most methods forward a fixed event id with the caller's label.
 * The play-time methods read the current video and play time from GalneTixPlayerManager. Several
 * of them use GalnetixDataManager's category flags to choose the key inside the attribute
 * dictionary. Play progress also goes to the server through HttpAPIManager.ReportPlayLogPlayVideo,
 * with no callbacks.
 */
using UnityEngine;
using System.Collections.Generic;
using GalnetixPlayer;

/// <summary>
/// These strings are sent verbatim as event ids and labels, so editing one changes what gets
/// recorded. EventId_LiveHouse and LABEL_LIVEHOUSE carry the same text.
/// </summary>
public class GalnetixReportConst {
    public const string EventID_koovrPlaytime = "koovrPlaytime";
    public const string EventID_koovrSubPlaytime = "koovrSubPlaytime";
    public const string EventID_koovrPlaytimePercent = "koovrPlaytimePercent";
    public const string EventID_koovrSubPlaytimePercent = "koovrSubPlaytimePercent";

    public const string EventID_koovrGazeHome = "koovrGazeHome";
    public const string EventID_koovrGazeVR = "koovrGazeVR";
    public const string EventID_koovrGazeMovie = "koovrGazeMovie";
    public const string EventID_koovrChannelClick = "koovrChannelClick";
    public const string EventID_koovrAlbumClick = "koovrAlbumClick";

    public const string EventID_koovrBillboard = "KoovrBillboard";


    public const string LABEL_RIGHT = "right";
    public const string LABEL_LEFT = "left";
    public const string LABEL_UP = "up";
    public const string LABEL_DOWN = "down";
    public const string LABEL_ACTIVE = "active";
    public const string LABEL_PLAY = "play";
    public const string LABEL_PAUSE = "pause";
    public const string LABEL_PREVIOUS = "previous";
    public const string LABEL_NEXT = "next";
    public const string LABEL_NEXTAUTO = "nextauto";
    public const string LABEL_SEEK = "seek";
    public const string LABEL_QUIT = "quit";
    public const string LABEL_RECENTER = "recenter";

    public const string LABEL_SLIDEUP = "slideup";
    public const string LABEL_SLIDEDOWN = "slidedown";
    public const string LABEL_SLIDELEFT = "slideleft";
    public const string LABEL_SLIDERIGHT = "slideright";

    public const string LABEL_SLOW_SLIDE_UP = "slowslideup";
    public const string LABEL_SLOW_SLIDE_DOWN = "slowslidedown";
    public const string LABEL_SLOW_SLIDE_RIGHT = "slowslideright";
    public const string LABEL_SLOW_SLIDE_LEFT = "slowslideleft";

    public const string LABEL_ALL_SECTIONS = "all";

    public const string LABEL_LIVEHOUSE = "LiveHouse";

    public const string EventId_LiveHouse = "LiveHouse";
    public const string EventId_LiveHouseViewTime = "LiveHouseViewTime";
    public const string InLiveHouse = "InLiveHouse";
    public const string CickShow = "CickShow";
    public const string CickAD = "CickAD";
    public const string CickStopButten = "CickStopButten";
    public const string CickStarButten = "CickStarButten";
}

public class GalnetixReportManager {

    const string VodVV = "vodVV";
    const string SubVodVV = "SubVodVV";
    const string StartHome = "KoovrHome";

    static Dictionary<string, string> vodvvkeymap = new Dictionary<string, string>()
    {
        {"71", "JingXuan"},
        {"-1", "TuiJian"},
        {"39", "ZuiRe"},
        {"40", "MeiNv"},
        {"41", "MingXing"},
        {"42", "ZongYi"},
        {"43", "JiXian"},
        {"44", "KongBu"},
        {"45", "YouXi"},
        {"46", "QiChe"},
        {"47", "LvXing"},
        {"48", "YouLeChang"},
    };

    static string GetUtf8(string s) {
        var bytes = System.Text.Encoding.Default.GetBytes(s);
        return System.Text.Encoding.UTF8.GetString(bytes);
    }

    static string GetVodVVKeyByCategoryId(string id) {
        Debug.Log(vodvvkeymap[id]);
        return vodvvkeymap[id];
    }

    public static void ReportBackToHome() {
        string key = "back2home";
        Umeng.Analytics.Event(StartHome, key);
    }

    /// <summary>
    /// Three labels share the home event: fromHome by default, fromVideo when fromHome is false,
    /// and back2home from ReportBackToHome.
    /// </summary>
    public static void ReportStartHome(bool fromHome = true) {
        string key = "fromVideo";
        if (fromHome) {
            key = "fromHome";
        }
        Umeng.Analytics.Event(StartHome, key);
    }

    /// <summary>
    /// Sends the vodVV event twice. The first carries key as a plain label. The second carries a
    /// one-entry dictionary whose key is vodVV when the locker, history or local category flag is
    /// set, and SubVodVV otherwise.
    /// </summary>
    public static void ReportVodVV(string key) {
        Umeng.Analytics.Event(VodVV, key);
        string eventid = GalnetixDataManager.useLockerCategory || GalnetixDataManager.useHistoryCategory || GalnetixDataManager.useLocalCategory ? VodVV : SubVodVV;
        Dictionary<string, string> keyvalues = new Dictionary<string, string>();
        keyvalues.Add(eventid, key);
        Umeng.Analytics.Event(VodVV, keyvalues);
    }

    /// <summary>
    /// A zero play time sends nothing, including the percent event. The event id is always
    /// koovrPlaytime; the flags only change the dictionary key, and here only locker and history
    /// count, not local. The value is whole seconds by integer division, so 1999 ms reports 1.
    /// </summary>
    public static void ReportKoovrPlaytime(string key) {
        int playTimeMs = SingletonMono<GalneTixPlayerManager>.Instance.GetPlayTimeMillisecondsForReport();
        if (playTimeMs == 0) {
            return;
        }

        string eventid = GalnetixDataManager.useLockerCategory || GalnetixDataManager.useHistoryCategory ? GalnetixReportConst.EventID_koovrPlaytime : GalnetixReportConst.EventID_koovrSubPlaytime;

        Dictionary<string, string> keyvalues = new Dictionary<string, string>();
        keyvalues.Add(eventid, key);
        Umeng.Analytics.Event(GalnetixReportConst.EventID_koovrPlaytime, keyvalues, playTimeMs / 1000);

        ReportKoovrPlaytimePercent(key, playTimeMs);
    }

    public static void ReportKoovrPlaytimePercent(string key, int playtime) {
        if (playtime == 0) {
            return;
        }

        if (GalneTixPlayerManager.m_video == null) {
            return;
        }

        double duration = GalneTixPlayerManager.m_video.duration;
        if (duration > 0.1) {
            // With 30000 ms played of a 120 s video: 30000 / 10 / 120 = 25, which rounds to 25.
            // The duration check above skips videos of about a tenth of a second or less.
            double percent = playtime / 10f / duration; // milliseconds to seconds, then to a percent

            string eventid = GalnetixDataManager.useLockerCategory || GalnetixDataManager.useHistoryCategory ? GalnetixReportConst.EventID_koovrPlaytimePercent : GalnetixReportConst.EventID_koovrSubPlaytimePercent;
            Dictionary<string, string> keyvalues = new Dictionary<string, string>();
            keyvalues.Add(eventid, key);
            Umeng.Analytics.Event(GalnetixReportConst.EventID_koovrPlaytimePercent, keyvalues, Mathf.RoundToInt((float)percent));

        }
    }

    /// <summary>
    /// Sends play seconds and the fraction played to the server; 30 s of a 120 s video gives a
    /// progress of 0.25. Nothing is sent without a current video or when the duration is under 0.1.
    /// </summary>
    public static void ReportPlayHistory() {
        int playTime = SingletonMono<GalneTixPlayerManager>.Instance.GetPlaySeconds();

        if (GalneTixPlayerManager.m_video == null) {
            return;
        }
        string videoid = GalneTixPlayerManager.m_video.videoID;

        if (GalneTixPlayerManager.m_video.duration < 0.1) {
            return;
        }
        float progress = (float)(SingletonMono<GalneTixPlayerManager>.Instance.GetPlaySeconds() / GalneTixPlayerManager.m_video.duration);

        HttpAPIManager.ReportPlayLogPlayVideo(videoid, playTime, progress, null, null);
    }

    /// <summary>
    /// Reports a finished video: the duration, truncated to whole seconds, as the play time, and
    /// progress fixed at 1.
    /// </summary>
    public static void ReportPlayHistoryWhenDone() {
        string videoid = GalneTixPlayerManager.m_video.videoID;
        int playTime = (int)GalneTixPlayerManager.m_video.duration;
        float progress = 1.0f;
        HttpAPIManager.ReportPlayLogPlayVideo(videoid, playTime, progress, null, null);
    }

    /// <summary>
    /// The gaze and click methods pass the caller's label straight through under their fixed event
    /// id.
    /// </summary>
    public static void ReportKoovrGazeHome(string key) {
        Umeng.Analytics.Event(GalnetixReportConst.EventID_koovrGazeHome, key);
    }
    public static void ReportkoovrGazeVR(string key) {
        Umeng.Analytics.Event(GalnetixReportConst.EventID_koovrGazeVR, key);
    }

    public static void ReportkoovrGazeMovie(string key) {
        Umeng.Analytics.Event(GalnetixReportConst.EventID_koovrGazeMovie, key);
    }

    /// <summary>
    /// Sends the label to the movie gaze event when the current video is a movie, and to the VR
    /// gaze event otherwise.
    /// </summary>
    public static void ReportkoovrGaze4Gear(string key) {
        if (GalneTixPlayerManager.m_video.isMovie) {
            Umeng.Analytics.Event(GalnetixReportConst.EventID_koovrGazeMovie, key);
        }
        else {
            Umeng.Analytics.Event(GalnetixReportConst.EventID_koovrGazeVR, key);
        }
    }

    public static void ReportkoovrChannelClick(string key) {
        Umeng.Analytics.Event(GalnetixReportConst.EventID_koovrChannelClick, key);
    }

    public static void ReportkoovrAlbumClick(string key) {
        Umeng.Analytics.Event(GalnetixReportConst.EventID_koovrAlbumClick, key);
    }

     /// <summary>
     /// playtime is taken as milliseconds and sent as whole seconds, so 4500 gives 4; zero sends
     /// nothing.
     /// </summary>
     public static void ReportLiveHouseViewTime(string id, int playtime) {
        if (playtime == 0) {
            return;
        }

        Dictionary<string, string> keyvalues = new Dictionary<string, string>();
        keyvalues.Add(GalnetixReportConst.EventId_LiveHouseViewTime, id);
        Umeng.Analytics.Event(GalnetixReportConst.EventId_LiveHouseViewTime, keyvalues, playtime / 1000);
    }

    /// <summary>
    /// The live-house methods below share one event id and differ only in the label.
    /// </summary>
    public static void ReportInLiveHouse() {
        Umeng.Analytics.Event(GalnetixReportConst.EventId_LiveHouse, GalnetixReportConst.InLiveHouse);
    }

    public static void ReportLiveHouseCickShow() {
        Umeng.Analytics.Event(GalnetixReportConst.EventId_LiveHouse, GalnetixReportConst.CickShow);
    }

    public static void ReportLiveHouseCickStopButten() {
        Umeng.Analytics.Event(GalnetixReportConst.EventId_LiveHouse, GalnetixReportConst.CickStopButten);
    }

    public static void ReportLiveHouseCickstarButten() {
        Umeng.Analytics.Event(GalnetixReportConst.EventId_LiveHouse, GalnetixReportConst.CickStarButten);
    }

    public static void ReportBillboardClick(string name) {
        Umeng.Analytics.Event(GalnetixReportConst.EventID_koovrBillboard, name);
    }
}
