/*
 * Wraps the backend HTTP API as static methods that each build a parameter dictionary, choose an
 * endpoint under the domain from Constants, and hand a WWWHelper request coroutine to StartHttp,
 * which runs it on a lazily created singleton component. Most methods add the device guid,
 * platform, client version, timestamp and user id, then set gtk last through ComputeGtk, so the
 * hash covers every value added before it. Results arrive later through the OnRequestDone and
 * OnRequestError delegates. GetSystemTime stores the server clock offset in Constants.diffTime,
 * which getGtk adds to local time, so it should run before calls signed with getGtk, such as
 * PlayLog.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using System.Text;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

/// <summary>
/// Receives the response text of a finished request; GetPlayInfo passes its decrypted payload here
/// instead of the raw response.
/// </summary>
public delegate void OnRequestDone(string msg);
/// <summary>
/// Receives a failure message, either from WWWHelper or from a fixed text, such as the one
/// ChannelData sends for an empty userID.
/// </summary>
public delegate void OnRequestError(string msg);

public class HttpAPIManager : MonoBehaviour
{
    public static int currentTime;

    /// <summary>
    /// Backing field for Instance; it stays null until the first access.
    /// </summary>
    static HttpAPIManager _Instance = null;
    public static HttpAPIManager Instance
    {
        get
        {
            // Unity's overloaded null check also treats a destroyed component as null, so a
            // destroyed instance is replaced by a new GameObject on the next access. Coroutines
            // already running on the old object stop with it.
            if(_Instance == null)
            {
                _Instance = new GameObject("HttpAPIManager").AddComponent<HttpAPIManager>();
            }
            return _Instance;
        }
    }

    /// <summary>
    /// Key shared by DesEncrypt and DesDecryptFromServer; both pass it to the CommonUtils DES
    /// helpers.
    /// </summary>
    private const string DesKey = "gx8deskk";

    public static string DesDecryptFromServer(string input)
    {
        return CommonUtils.DesDecrypt(input, DesKey);
    }

    public static string DesEncrypt(string source)
    {
        return CommonUtils.DesEncrypt(source, DesKey);
    }

    /// <summary>
    /// Builds the gtk signature from the values only: the keys are dropped, the values are sorted
    /// ordinally, concatenated and hashed with CommonUtils.MD5Encrypt. For the values b, a10 and a2
    /// the order is a10, a2, b, which gives the string a10a2b. Because callers set gtk after this
    /// returns, gtk is never part of its own input, and any parameter added later is not covered by
    /// the hash.
    /// </summary>
    public static string ComputeGtk(Dictionary<string, string> ps)
    {
        StringBuilder sb = new StringBuilder();

        // 自动排序并Hash
        List<string> elements = new List<string>();
        foreach(string key in ps.Keys)
        {
            elements.Add(ps[key]);
        }
        elements.Sort((string x, string y) =>
                      {
            // CompareOrdinal compares UTF-16 code units, so uppercase sorts before lowercase and
            // the order, and therefore the hash, does not depend on the device culture.
            int r = string.CompareOrdinal(x, y);
            if(r != 0)
            {
                return r;
            }
            else
            {
                return x.Length - y.Length;
            }
        });
        foreach(string element in elements)
        {
            sb.Append(element);
        }
        return CommonUtils.MD5Encrypt(sb.ToString());
    }

    public static string GetAcessUserID()
    {
        // Reads the user id held by the user manager singleton; endpoints send it as either userID
        // or accessUserID.
        return GalnetixUserManager.Instance.userId;
    }

    /// <summary>
    /// Signed POST to /video/getPreviews that sends the standard device fields plus userID and
    /// videoID, using WWWHelper's timeout variant.
    /// </summary>
    public static void GetVideoPreviewsByVideoID(string videoID, OnRequestDone success, OnRequestError error)
    {
        Dictionary<string, string> ps = new Dictionary<string, string>();
        ps["guid"] = GetGuid();
        ps["platform"] = GetPlatform();
        ps["clientverion"] = GetClientVersion();
        // The timestamp is a string from CommonUtils.currentUnixTime and is part of the gtk input.
        ps["timestamp"] = CommonUtils.currentUnixTime();
        ps["userID"] = GetAcessUserID();
        ps["videoID"] = videoID;
        // This must be the last key set, because ComputeGtk hashes whatever ps holds at this
        // moment.
        ps["gtk"] = ComputeGtk(ps);

        string url = Constants.GetKooVRDomain() + "/video/getPreviews";
        Instance.StartHttp(WWWHelper.Instance.POSTByTimeOut(url, ps, success, error));
    }

    /// <summary>
    /// Same signed POST pattern against /playlog/findLastQuit for the given videoID.
    /// </summary>
    public static void GetLastPlayTime(string videoID, OnRequestDone success, OnRequestError error)
    {
        Dictionary<string, string> ps = new Dictionary<string, string>();
        ps["guid"] = GetGuid();
        ps["platform"] = GetPlatform();
        ps["clientverion"] = GetClientVersion();
        ps["timestamp"] = CommonUtils.currentUnixTime();
        ps["userID"] = GetAcessUserID();
        ps["videoID"] = videoID;
        ps["gtk"] = ComputeGtk(ps);

        string url = Constants.GetKooVRDomain() + "/playlog/findLastQuit";
        Instance.StartHttp(WWWHelper.Instance.POSTByTimeOut(url, ps, success, error));
    }

    /// <summary>
    /// Variant of the category request with fixed platform, client version and channel values and
    /// no timestamp or user id; it prints the computed hash and the URL to the console.
    /// </summary>
    public static void GetCategoriesForTest(string accessToken, string userID, OnRequestDone success, OnRequestError error)
    {
        Dictionary<string, string> ps = new Dictionary<string, string>();
        ps["guid"] = GetGuid();
        ps["platform"] = "1";
        ps["clientverion"] = "1.1.0";
        ps["channelId"] = "8";
        ps["gtk"] = ComputeGtk(ps);
        print("ps[gtk]" + ps["gtk"]);
        string url = Constants.GetKooVRDomain() + "/category/getCategories";
        print(url);
        Instance.StartHttp(WWWHelper.Instance.POSTByTimeOut(url, ps, success, error));
    }

	#region category
    /// <summary>
    /// 获取类目信息
    /// </summary>
    /// <param name="userID"></param>
    /// <param name="channelId"></param>
    /// <param name="withTotal"></param>
    /// <param name="success"></param>
    /// <param name="error"></param>
    /// <param name="pn"></param>
    /// <param name="pl"></param>
	public static void GetCategories(string userID, int channelId, bool withTotal, OnRequestDone success, OnRequestError error, int pn = 1, int pl = 20)
	{
        // withTotal.ToString() yields True or False with a capital letter; pn and pl are the page
        // number and page length, which default to page 1 of 20.
        Dictionary<string, string> ps = new Dictionary<string, string>();
        ps["guid"] = GetGuid();
        ps["platform"] = GetPlatform();
        ps["clientverion"] = GetClientVersion();
        ps["channelId"] = channelId.ToString();
        ps["withTotal"] = withTotal.ToString();
        ps["timestamp"] = CommonUtils.currentUnixTime();
        ps["accessUserID"] = GetAcessUserID();
        ps["pn"] = pn.ToString();
        ps["pl"] = pl.ToString();
        ps["gtk"] = ComputeGtk(ps);

        string url = Constants.GetKooVRDomain() + "/category/getCategories";
        Instance.StartHttp(WWWHelper.Instance.POSTByTimeOut(url, ps, success, error));
	}

    /// <summary>
    /// 获取类目视频列表
    /// </summary>
    /// <param name="categoryID"></param>
    /// <param name="success"></param>
    /// <param name="error"></param>
    /// <param name="page"></param>
    /// <param name="count"></param>
    public static void GetVideosOfCategory(int categoryID, OnRequestDone success, OnRequestError error, int page = 1, int count = 4)
	{
        // Pages through one category's videos: page and count map to pn and pl and default to the
        // first 4 items.
        Dictionary<string,string> ps = new Dictionary<string, string>();
        ps["guid"] = GetGuid();
        ps["platform"] = GetPlatform();
        ps["timestamp"] = CommonUtils.currentUnixTime();
        ps["accessUserID"] = GetAcessUserID();
        ps["clientverion"] = GetClientVersion();
        ps["categoryID"] = categoryID.ToString();
        ps["pn"] = page.ToString();
        ps["pl"] = count.ToString();
        ps["gtk"] = ComputeGtk(ps);

        string url = Constants.GetKooVRDomain() + "/category/getVideosOfCategory";
        Instance.StartHttp(WWWHelper.Instance.POSTByTimeOut(url, ps, success, error));
    }

    #endregion

    #region Locker
    /// <summary>
    /// 抽屉--获取抽屉上导航
    /// </summary>
    /// <param name="userID"></param>
    /// <param name="success"></param>
    /// <param name="error"></param>
    /// <param name="pn"></param>
    /// <param name="pl"></param>
    public static void GetLockers(string userID, OnRequestDone success, OnRequestError error, int pn = 1, int pl = 20, int drawout = 0 )
    {
        // Fetches locker navigation entries; drawout is sent as given, 0 by default, along with pn
        // and pl.
        Dictionary<string, string> ps = new Dictionary<string, string>();
        ps ["guid"] = GetGuid ();
        ps ["platform"] = GetPlatform ();
        ps ["clientverion"] = GetClientVersion ();
        ps["timestamp"] = CommonUtils.currentUnixTime();
        ps["userID"] = GetAcessUserID();
        ps ["pn"] = pn.ToString ();
        ps ["pl"] = pl.ToString ();
        ps ["drawout"] = drawout.ToString ();
        ps ["gtk"] = ComputeGtk (ps);

        string url = Constants.GetKooVRDomain() + "/discover/getLockers";
        Instance.StartHttp(WWWHelper.Instance.POSTByTimeOut(url, ps, success, error));
    }

    /// <summary>
    /// 抽屉--获取抽屉上视频列表
    /// </summary>
    /// <param name="categoryID"></param>
    /// <param name="success"></param>
    /// <param name="error"></param>
    /// <param name="page"></param>
    /// <param name="count"></param>
    public static void GetLockerContents(int categoryID, OnRequestDone success, OnRequestError error, int page = 1, int count = 4)
    {
        Dictionary<string,string> ps = new Dictionary<string, string>();
        ps["guid"] = GetGuid();
        ps ["platform"] = GetPlatform ();
        ps["timestamp"] = CommonUtils.currentUnixTime();
        ps["userID"] = GetAcessUserID();
        ps ["clientverion"] = GetClientVersion ();
        // The categoryID argument is sent under the key lockerID.
        ps["lockerID"] = categoryID.ToString();
        ps["pn"] = page.ToString();
        ps["pl"] = count.ToString();
        ps ["gtk"] = ComputeGtk (ps);

        string url = Constants.GetKooVRDomain() + "/discover/getLockerContents";
        Instance.StartHttp(WWWHelper.Instance.POSTByTimeOut(url, ps, success, error));
    }
    #endregion
    /// <summary>
    /// 报告 exposed video
    /// </summary>
    /// <param name="videoID"></param>
    public static void ReportExposedVideo(string videoID)
    {
        // Sends videoID under the key vids and passes no callbacks, so neither the result nor an
        // error reaches the caller.
        Dictionary<string, string> ps = new Dictionary<string, string>();
        ps ["guid"] = GetGuid ();
        ps ["platform"] = GetPlatform ();
        ps["timestamp"] = CommonUtils.currentUnixTime();
        ps["userID"] = GetAcessUserID();
        ps ["clientverion"] = GetClientVersion ();

        ps ["vids"] = videoID;
        ps ["gtk"] = ComputeGtk (ps);

        string url = Constants.GetKooVRDomain() + "/playlog/exposedVideo";
        Instance.StartHttp(WWWHelper.Instance.POSTByTimeOut(url, ps, null, null));
    }

    /// <summary>
    /// 获取次数
    /// </summary>
    /// <param name="page"></param>
    /// <param name="count"></param>
    /// <param name="success"></param>
    /// <param name="error"></param>
    public static void GetVideosByVv(OnRequestDone success, OnRequestError error, int page = 1, int count = 20)
    {
        // Requests /recommand/recommandonly/sortedByVv, 20 items per page by default, signed like
        // the other POSTs.
        Dictionary<string, string> ps = new Dictionary<string, string>();
        ps["guid"] = GetGuid();
        ps["accessUserID"] = GetAcessUserID();
        ps["timestamp"] = CommonUtils.currentUnixTime(); ;
        ps["platform"] = GetPlatform();
        ps["clientverion"] = GetClientVersion();
        ps["pn"] = page.ToString();
        ps["pl"] = count.ToString();
        ps["gtk"] = ComputeGtk(ps);

        string url = Constants.GetKooVRDomain() + "/recommand/recommandonly/sortedByVv";
        Instance.StartHttp(WWWHelper.Instance.POSTByTimeOut(url, ps, success, error));
    }

    #region subscribe
    /// <summary>
    /// Unlike the signed requests, subscribe and unsubscribe send only the caller's accessToken and
    /// userID, with no gtk, and use the plain POST instead of the timeout variant.
    /// </summary>
    public static void CancelSubscribe(string accessToken, string userID, OnRequestDone success, OnRequestError error)
    {
        Dictionary<string, string> ps = new Dictionary<string, string>();
        ps["accessToken"] = accessToken;
        ps["userID"] = userID;

        string url = Constants.GetKooVRDomain() + "/subscribe/destroy";
        Instance.StartHttp(WWWHelper.Instance.POST(url, ps, success, error));
    }

    /// <summary>
    /// Counterpart of CancelSubscribe that posts the same two fields to /subscribe/create.
    /// </summary>
    public static void Subscribe(string accessToken, string userID, OnRequestDone success, OnRequestError error)
    {
        Dictionary<string, string> ps = new Dictionary<string, string>();
        ps["accessToken"] = accessToken;
        ps["userID"] = userID;

        string url = Constants.GetKooVRDomain() + "/subscribe/create";
        Instance.StartHttp(WWWHelper.Instance.POST(url, ps, success, error));
    }
    #endregion

    #region history
    /// <summary>
    /// get latest play records
    /// </summary>
    public static void PlayLog(string userID, OnRequestDone success, OnRequestError error)
    {
        // Signed with getGtk rather than ComputeGtk and sent as a GET, with getUrlWithParas
        // encoding the parameters into the query string; userID comes from the argument, not from
        // the user manager.
        Dictionary<string, string> ps = new Dictionary<string, string>();
        ps ["guid"] = GetGuid ();
        ps ["gtk"] = getGtk ();
        ps ["platform"] = GetPlatform ();
        ps ["clientverion"] = GetClientVersion ();
        ps["userID"] = userID;

        string url = Constants.GetKooVRDomain() + "/playlog/latest";
        Instance.StartHttp(WWWHelper.Instance.GET(WWWHelper.getUrlWithParas(url, ps), success, error));
    }
    #endregion


    #region Follow
    /// <summary>
    /// 获取推荐账号
    /// </summary>
    /// <returns>The recommand account.</returns>
    public static void Followings(string userID, OnRequestDone success, OnRequestError error)
    {
        // A non-empty userID fetches that user's followings; otherwise the recommended users list
        // is fetched with no parameters.
        string url;
        if (!string.IsNullOrEmpty(userID))
        {
            Dictionary<string,string> ps = new Dictionary<string, string>();
            ps["userID"] = userID;
            url = WWWHelper.getUrlWithParas(Constants.GetKooVRDomain() + "/subscribe/followings", ps);
            
        }
        else
        {
            url = Constants.GetKooVRDomain() + "/recommand/recommandonly/users";
        }
        Instance.StartHttp(WWWHelper.Instance.GET(url, success, error));
    }
    #endregion

    /// <summary>
    /// 首页
    /// </summary>
    /// <returns>The page data.</returns>
    /// <param name="success">Success.</param>
    /// <param name="error">Error.</param>
    public static void HomePageData(string userID, OnRequestDone success, OnRequestError error)
    {

        // Both branches send rtype fr; only the branch with a userID adds it and targets the
        // subscription feed instead of the recommendation feed.
        string url;
        if (!string.IsNullOrEmpty(userID))
        {
            Dictionary<string,string> ps = new Dictionary<string,string>();
            ps["rtype"] = "fr";
            ps["userID"] = userID;
            url = WWWHelper.getUrlWithParas(Constants.GetKooVRDomain() + "/subscribe/allVideos", ps);
        }
        else
        {
            Dictionary<string,string> ps = new Dictionary<string, string>();
            ps["rtype"] = "fr";
            url = WWWHelper.getUrlWithParas(Constants.GetKooVRDomain() + "/recommand/recommandonly/videos4kr", ps);
        }

        Instance.StartHttp(WWWHelper.Instance.GET(url, success, error));
    }

    /// <summary>
    /// 翻页
    /// </summary>
    /// <param name="page">Page.</param>
    /// <param name="count">Count.</param>
    /// <param name="success">Success.</param>
    /// <param name="error">Error.</param>
    public static void HomePageDataPaging(string userID, int page, int count, OnRequestDone success, OnRequestError error)
    {

        string url;
        // The paging fields are built before the branch, so both endpoints receive them; this is
        // the only paging call in this class that uses GETByTimeout.
        Dictionary<string, string> ps = new Dictionary<string, string>();
        ps ["rtype"] = "fr";
        ps ["pn"] = page + "";
        ps ["pl"] = count + "";
        if (!string.IsNullOrEmpty(userID))
        {
            ps["userID"] = userID;
            url = WWWHelper.getUrlWithParas(Constants.GetKooVRDomain() + "/subscribe/allVideos", ps);
        }
        else
        {
            url = WWWHelper.getUrlWithParas(Constants.GetKooVRDomain() + "/recommand/recommandonly/videos4kr", ps);
        }

        Instance.StartHttp(WWWHelper.Instance.GETByTimeout(url, success, error));
    }

    /// <summary>
    /// 首页
    /// </summary>
    /// <returns>The page data.</returns>
    /// <param name="success">Success.</param>
    /// <param name="error">Error.</param>
    public static void SubscribePageData(string userID, OnRequestDone success, OnRequestError error)
    {
        // Same branching as HomePageData, but with rtype sr.
        string url;

        if (!string.IsNullOrEmpty(userID))
        {
            Dictionary<string, string> ps = new Dictionary<string, string>();
            ps["rtype"] = "sr";
            ps["userID"] = userID;
            url = WWWHelper.getUrlWithParas(Constants.GetKooVRDomain() + "/subscribe/allVideos", ps);
        }
        else
        {
            Dictionary<string, string> nosub = new Dictionary<string, string>();
            nosub ["rtype"] = "sr";
            url = WWWHelper.getUrlWithParas(Constants.GetKooVRDomain() + "/recommand/recommandonly/videos4kr", nosub);
        }
       
        Instance.StartHttp(WWWHelper.Instance.GET(url, success, error));
    }
    public static void SubscribePageDataPaging(string userID, int page, int count, OnRequestDone success, OnRequestError error)
    {
        // Paging counterpart of SubscribePageData; it builds pn and pl before the branch and uses
        // plain GET.
        string url;
        Dictionary<string, string> ps = new Dictionary<string, string>();
        ps ["rtype"] = "sr";
        ps ["pn"] = page + "";
        ps ["pl"] = count + "";
        if (!string.IsNullOrEmpty(userID))
        {
            ps["userID"] = userID;
            url = WWWHelper.getUrlWithParas(Constants.GetKooVRDomain() + "/subscribe/allVideos", ps);
        }
        else
        {
            url = WWWHelper.getUrlWithParas(Constants.GetKooVRDomain() + "/recommand/recommandonly/videos4kr", ps);
        }

        Instance.StartHttp(WWWHelper.Instance.GET(url, success, error));
    }

    /// <summary>
    /// 首页
    /// </summary>
    /// <returns>The page data.</returns>
    /// <param name="success">Success.</param>
    /// <param name="error">Error.</param>
    public static void RecommandPageData(OnRequestDone success, OnRequestError error, int pn = 1, int pl = 20)
    {
        // Always targets the recommendation feed and sends only pn and pl, with no rtype or user
        // fields.
        Dictionary<string, string> ps = new Dictionary<string, string>();
        ps ["pn"] = pn + "";
        ps ["pl"] = pl + "";

        string url = WWWHelper.getUrlWithParas(Constants.GetKooVRDomain() + "/recommand/recommandonly/videos4kr", ps);

        Instance.StartHttp(WWWHelper.Instance.GET(url, success, error));

    }

    /// <summary>
    /// 频道
    /// </summary>
    /// <returns>The detail data.</returns>
    /// <param name="success">Success.</param>
    /// <param name="error">Error.</param>
    public static void ChannelData(string userID, OnRequestDone success, OnRequestError error, int pn = 1, int pl = 20)
    {
        // Without a userID the error callback runs at once on the caller's stack instead of from a
        // coroutine, so error must not be null here.
        if (!string.IsNullOrEmpty(userID))
        {
            Dictionary<string,string> ps = new Dictionary<string, string>();
            ps["userID"] = userID;
            ps["pn"] = pn + "";
            ps["pl"] = pl + "";
            string url = WWWHelper.getUrlWithParas(Constants.GetKooVRDomain() + "/subscribe/singleChannelVideos", ps);
            Instance.StartHttp(WWWHelper.Instance.GET(url, success, error));
        }
        else
        {
            error("userID is empty");
        }
    }

    #region play
    /// <summary>
    /// 播放日志
    /// </summary>
    /// <param name="videoID">VideoID</param>
    /// <param name="seconds">Time played(seconds)</param>
    /// <param name="percent">Percent played</param>
    public static void ReportPlayLogPlayVideo(string videoID, int seconds, float percent, OnRequestDone success = null, OnRequestError error = null)
    {
        // seconds is sent as both seconds and quitPoint; platform and client version are read from
        // GlobalConfig directly, the same values GetPlatform and GetClientVersion return.
        Dictionary<string, string> ps = new Dictionary<string, string>();
        ps["guid"] = GetGuid();
        ps["userID"] = GetAcessUserID();
        ps["videoID"] = videoID;
        ps["platform"] = GlobalConfig.Platform;
        ps["seconds"] = seconds.ToString();
        ps["quitPoint"] = seconds.ToString();
        // Two-decimal number format in the current culture; for example, 0.456 becomes 0.46.
        ps["percent"] = string.Format("{0:N2}", percent);
        ps["clientverion"]=GlobalConfig.ClientVersion;

        ps["timestamp"] = CommonUtils.currentUnixTime();
        ps["gtk"] = ComputeGtk(ps);
      
        string url = Constants.GetKooVRDomain() + "/playlog/playVideo";
        Instance.StartHttp(WWWHelper.Instance.POSTByTimeOut(url, ps, success, error));
    }

    /// <summary>
    /// 获取点播视频信息
    /// </summary>
    /// <param name="video">视频数据</param>
    /// <param name="success"></param>
    /// <param name="error"></param>
    public static void GetAliPlayInfo(ContentItemVO video, OnRequestDone success, OnRequestError error)
    {
        // A null video sends nothing and calls neither callback.
        if (video != null)
        {
            Dictionary<string, string> ps = new Dictionary<string, string>();
            ps["vid"] = video.videoID;
            ps["transcodingType"] = video.isParanoma.ToString();    //  0	连续片: scp_0, 1	拼图:scp_1, 2 (表示K.R)两种都有: scp_1_1 / scp_2_1
            ps["encodingType"] = video.encodingType.ToString();    //    encodingType 能给过来的话 0,1 2 给对应flv , mp4 m3u8
            ps["sharding"] = video.sharding.ToString();
            ps["guid"] = GetGuid();
            ps["platform"] = GlobalConfig.Platform;
            ps["clientverion"] = GlobalConfig.ClientVersion;
            ps["gtk"] = ComputeGtk(ps);

            string url = Constants.GetKooVRDomain() + "/video/getPlayUrl";
            Instance.StartHttp(WWWHelper.Instance.POSTByTimeOut(url, ps, success, error));
        }
    }

    /// <summary>
    /// 下一个视频
    /// </summary>
    public static void GetNextVideo(int CategoryID, string videoID, string entryVideoID, OnRequestDone success, OnRequestError error = null)
    {
        // A CategoryID of -1 omits categoryID, and an empty entryVideoID omits entryVideoID.
        // Unlike most signed requests, no timestamp is added.
        Dictionary<string, string> ps = new Dictionary<string, string>();
        //必须传的
        ps["videoID"] = videoID;
        //需要在传的
        if (CategoryID != -1)
            ps["categoryID"] = CategoryID.ToString();//推荐、订阅----"";默认传送——类目ID

        // A null entryVideoID throws on Length, so pass an empty string to leave it out.
        if (entryVideoID.Length > 0)
            ps["entryVideoID"] = entryVideoID;  //默认传送——视频无限列表(typevideo)

        ps["guid"] = GetGuid();
        ps["accessUserID"] = GetAcessUserID();
        ps["platform"] = GlobalConfig.Platform;
        ps["clientverion"] = GlobalConfig.ClientVersion;
        ps["gtk"] = ComputeGtk(ps);

        string url = Constants.GetKooVRDomain() + "/recommand/recommandonly/next";
        Instance.StartHttp(WWWHelper.Instance.POSTByTimeOut(url, ps, success, error));
    }
    /// <summary>
    /// 上一个视频
    /// </summary>
    public static void GetPreviousVideo(int CategoryID, string videoID, string entryVideoID, OnRequestDone success, OnRequestError error=null)
    {
        // Unlike GetNextVideo, categoryID is always sent, including -1.
        Dictionary<string, string> ps = new Dictionary<string, string>();
        //必须传的
        ps["videoID"] = videoID;
        //需要在传的
        ps["categoryID"] = CategoryID.ToString();//推荐、订阅----"";默认传送——类目ID
        if (entryVideoID.Length > 0)
            ps["entryVideoID"] = entryVideoID;  //默认传送——视频无限列表(typevideo)
        ps["guid"] = GetGuid();
        ps["accessUserID"] = GetAcessUserID();
        ps["platform"] = GlobalConfig.Platform;
        ps["clientverion"] = GlobalConfig.ClientVersion;
        ps["gtk"] = ComputeGtk(ps);
        string url = Constants.GetKooVRDomain() + "/recommand/recommandonly/previous";
        //测试用
        Debug.Log("GetPreviousVideo url:" + url);
        Instance.StartHttp(WWWHelper.Instance.POSTByTimeOut(url, ps, success, error));
    }

    /// <summary>
    /// 阿里云视频id获取视频播放地址_mp4直接播放
    /// </summary>
    /// <param name="vid"></param>
    /// <param name="success"></param>
    /// <param name="error"></param>
    public static void GetPlayInfo(string vid,OnRequestDone success, OnRequestError error)
    {
        // An empty or null vid sends nothing and calls neither callback.
        if(!string.IsNullOrEmpty(vid))
        {
            string timestamp = CommonUtils.currentUnixTime();
            // The signature covers the method, the path and this timestamp; the same timestamp
            // goes into _t_, so both must come from this one value.
            string signature = CommonUtils.ComputeMd5("GET","/common/v5/play",timestamp,"PLAY_INFO_SECRET_PLACEHOLDER");
            
            Dictionary<string,string> ps = new Dictionary<string, string>();
            ps["id"] = vid;
            ps["ctype"] = "21";      //21：安卓，12：IOS
            
            ps["encode"] = "1";    //1：内容未加密 ; 2：内容加密（不推荐，如若内容加密使用AES解密算法可以进行解密）
            ps["ver"] = "1.0";     //1.0：非传值结果; 2.0：传值结果
            ps["format"] = "1,5,6,7";   //如果需要切换画质，需要传值进去   {1标清，2高清（hd2），3超清（flv），4（mp4），5高清（3gphd），6高清(hd3),7超清(3gp)}
            
            ps["did"] = "DEVICE_ID_PLACEHOLDER";       //设备ID
            ps["guid"] = "DEVICE_ID_PLACEHOLDER";      //区分设备唯一标识
            ps["operator"] = "ios";  //默认值ios
            ps["network"] = "WIFI";  //传入值不同结果不同
            ps["pid"] = "PID_PLACEHOLDER";       //用户id必须参数
            ps["_t_"] = timestamp;
            ps["_e_"] = "md5"; //1.0使用，暂时都写死
            ps["_s_"] = signature;  //1.0使用 _t_，_s_各参数的md5归集结果
            
            string url = WWWHelper.getUrlWithParas("http://play-api.example/common/v5/play", ps);
            
            // The success wrapper parses the JSON into Data, AES-decrypts its data field and
            // passes the plaintext to success. An empty response, an empty data field or an empty
            // decryption result each call error with the raw response instead.
            Instance.StartHttp(WWWHelper.Instance.GET(url, new OnRequestDone((string msg) => {
				Debug.Log(msg);
                if(string.IsNullOrEmpty(msg))
                {
                    Debug.LogError("url return is empty! url:" + url);
                    error(msg);
                    return;
                }
                // If the text is not valid JSON, JsonMapper throws inside this callback, and
                // neither success nor error is called.
                Data data = LitJson.JsonMapper.ToObject<Data>(msg);

                if(string.IsNullOrEmpty(data.data))
                {
                    Debug.LogError("data.data is null:" + data.data + ",msg:" + msg);
                    error(msg);
                    return;
                }
                string decodeData = AESHelper.AESDecrypt(data.data);
                
                if(string.IsNullOrEmpty(decodeData))
                {
                    Debug.LogError("data is null after AESDecypt");
                    error(msg);
                    return;
                }

		Debug.Log(decodeData);
				success(decodeData);

            }), new OnRequestError((string msg) => {
                error(msg);
            })));
        }
    }


    #endregion

    #region coroutine 入口

    /// <summary>
    /// Every wrapper sends its request through here. The coroutine is stepped by Unity's scheduler
    /// on the main thread, so the callbacks also run on the main thread.
    /// </summary>
    public void StartHttp(IEnumerator task)
    {
        StartCoroutine(task);
    }
    #endregion

    /// <summary>
    /// Holds platform codes as strings, from UNDEFINED as 0 to GEARVR as 4.
    /// </summary>
    private class PlatForm
    {
        public static string UNDEFINED = "0";
        public static string IOS = "1";
        public static string ANDROID = "2";
        public static string VIVE = "3";
        public static string GEARVR = "4";
    }



    

    /// <summary>
    /// Device guid from the user manager, sent as guid in the signed requests.
    /// </summary>
    public static string GetGuid()
    {
        return GalnetixUserManager.Instance.guid;
    }

    public static string GetPlatform()
    {
        return GlobalConfig.Platform;
    }

    public static string GetClientVersion()
    {
        return GlobalConfig.ClientVersion;
    }

	/// <summary>
	/// Token used by PlayLog: two random numbers from 100 to 998 wrap the current Unix seconds
	/// adjusted by Constants.diffTime. For example, 123, the seconds and 456 are concatenated, and
	/// the text is encoded by a static Java method through AndroidJavaClass, which needs the
	/// Android player.
	/// </summary>
	public static string getGtk(){
		// ToLocalTime treats a DateTime of unspecified kind as UTC, so subtracting it from local
		// now gives the time since the Unix epoch; dividing the milliseconds by 1000 turns them
		// into seconds.
		System.DateTime startTime = new System.DateTime (1970, 1, 1).ToLocalTime ();
		int time = (int)(( System.DateTime.Now.ToLocalTime ().Subtract (startTime).TotalMilliseconds )/1000 + Constants.diffTime);
		System.Random r = new System.Random ();
		string text = r.Next (100, 999).ToString () + time.ToString () + r.Next (100, 999).ToString ();
		AndroidJavaClass javaClass = new AndroidJavaClass("utils.com.deshelper.DesHelper");
		return javaClass.CallStatic<string>("encode", text);
	}

	/// <summary>
	/// Measures the clock offset: the server's seconds minus the local Unix seconds is stored in
	/// Constants.diffTime. For example, server 1000 and local 990 give 10, which getGtk later adds.
	/// success receives the raw response after the offset is stored.
	/// </summary>
	public static void GetSystemTime(OnRequestDone success, OnRequestError error)
	{
		string url = Constants.GetKooVRDomain() + "/test/seconds";
		
		Instance.StartHttp(WWWHelper.Instance.GET(url, new OnRequestDone((string msg) => {
			// An empty response leaves diffTime unchanged and reports through error.
			if(string.IsNullOrEmpty(msg)){
				Debug.LogError("url return is empty! url:" + url);
				error(msg);
				return;
			}
			SystemTime st = LitJson.JsonMapper.ToObject<SystemTime>(msg);
			Debug.Log("CURRENT: " + st.seconds);
			System.DateTime startTime = new System.DateTime (1970, 1, 1).ToLocalTime ();
			int time = (int)(( System.DateTime.Now.ToLocalTime ().Subtract (startTime).TotalMilliseconds )/1000);
			Debug.Log (time);
			Constants.diffTime = st.seconds - time;
			Debug.Log (Constants.diffTime);
			success(msg);
		}), new OnRequestError((string msg) => {
			error(msg);
		})));
	}


	
	
	#region live
	/// <summary>
	/// 获取直播流地址
	/// </summary>
	public static void GetLiveStream(string zid, OnRequestDone success, OnRequestError error)
	{
		// Signed POST for the stream of the live id zid; no user id is sent.
		string url = Constants.GetKooVRDomain() + "/live/stream";
		
		Dictionary<string, string> ps = new Dictionary<string, string>();
		ps["zid"] = zid;
		ps["guid"] = GetGuid();
		ps["platform"] = GlobalConfig.Platform;
		ps["clientverion"] = GlobalConfig.ClientVersion;
		ps["timestamp"] = CommonUtils.currentUnixTime();
		ps["gtk"] = ComputeGtk(ps);
		
		Instance.StartHttp(WWWHelper.Instance.POSTByTimeOut(url, ps, success, error));
	}
	
	/// <summary>
	/// 直播流日志上报
	/// </summary>
	/// <param name="zid">ZID.</param>
	/// <param name="success">Success.</param>
	/// <param name="error">Error.</param>
	public static void GetLiveStatus(string zid, string status, string seconds, OnRequestDone success, OnRequestError error)
	{
		// Reports live playback: status and seconds are passed through as strings, and
		// appStartTime is turned into text by concatenation.
		string url = Constants.GetKooVRDomain() + "/playlog/playLive";
		
		Dictionary<string, string> ps = new Dictionary<string, string>();
		ps["userID"] = GetAcessUserID();
		ps["zid"] = zid;
		ps["status"] = status;
		ps["seconds"] = seconds;
		ps["appStartTime"] = GalnetixApp.getAppStartTime() + "";
		ps["guid"] = GetGuid();
		ps["platform"] = GlobalConfig.Platform;
		ps["clientverion"] = GlobalConfig.ClientVersion;
		ps["timestamp"] = CommonUtils.currentUnixTime();
		ps["gtk"] = ComputeGtk(ps);

		Instance.StartHttp(WWWHelper.Instance.POSTByTimeOut(url, ps, success, error));
	}

	/// <summary>
	/// 根据ZID获取视频详情
	/// </summary>
	public static void GetLiveVideoDetail(string zid, OnRequestDone success, OnRequestError error)
	{
		// Sends the same signed fields as GetLiveStream, to /live/detail.
		string url = Constants.GetKooVRDomain() + "/live/detail";
		
		Dictionary<string, string> ps = new Dictionary<string, string>();
		ps["zid"] = zid;
		ps["guid"] = GetGuid();
		ps["platform"] = GlobalConfig.Platform;
		ps["clientverion"] = GlobalConfig.ClientVersion;
		ps["timestamp"] = CommonUtils.currentUnixTime();
		ps["gtk"] = ComputeGtk(ps);
		
		Instance.StartHttp(WWWHelper.Instance.POSTByTimeOut(url, ps, success, error));
	}
	
	
	/// <summary>
	/// 获取最新影院信息
	/// </summary>
	public static void GetLiveHouseNewestDetail(OnRequestDone success, OnRequestError error)
	{
		// Takes no arguments besides the callbacks; only the standard device fields are signed.
		string url = Constants.GetKooVRDomain() + "/livehouse/findNewest";
		
		Dictionary<string, string> ps = new Dictionary<string, string>();
		ps["guid"] = GetGuid();
		ps["platform"] = GlobalConfig.Platform;
		ps["clientverion"] = GlobalConfig.ClientVersion;
		ps["timestamp"] = CommonUtils.currentUnixTime();
		ps["gtk"] = ComputeGtk(ps);
		
		Instance.StartHttp(WWWHelper.Instance.POSTByTimeOut(url, ps, success, error));
	}
	
	/// <summary>
	/// 影院状态日志上传
	/// </summary>
	public static void GetLiveHouseStatus(string lhID, string status, OnRequestDone success, OnRequestError error)
	{
		// Mirrors GetLiveStatus for a live house, with seconds fixed at 0.
		string url = Constants.GetKooVRDomain() + "/livehouse/report";
		
		Dictionary<string, string> ps = new Dictionary<string, string>();
		ps["userID"] = GetAcessUserID();
		ps["lhID"] = lhID;
		ps["status"] = status;
		ps["seconds"] = "0";
		ps["appStartTime"] = GalnetixApp.getAppStartTime() + "";
		ps["guid"] = GetGuid();
		ps["platform"] = GlobalConfig.Platform;
		ps["clientverion"] = GlobalConfig.ClientVersion;
		ps["timestamp"] = CommonUtils.currentUnixTime();
		ps["gtk"] = ComputeGtk(ps);
		
		Instance.StartHttp(WWWHelper.Instance.POSTByTimeOut(url, ps, success, error));
	}
	#endregion

	#region LOGIN
	/// <summary>
	/// 异步带验证码密码登录
	/// </summary>
	/// <param name="passport">手机或邮箱.</param>
	/// <param name="pwd">pwd.</param>
	/// <param name="captchaCode">验证码</param>
	/// <param name="success"></param>
	/// <param name="error"></param>
	public static void LoginByPwd(string passport, string pwd, string captchaCode, string captchaKey, OnRequestDone success, OnRequestError error)
	{
		// The passport is DES-encrypted with DesKey and the password is MD5-hashed before sending,
		// and gtk is computed over these transformed values.
		Dictionary<string, string> ps = new Dictionary<string, string>();
		ps["guid"] = GetGuid();
		ps["platform"] =  GlobalConfig.Platform;
		ps["clientverion"] = GlobalConfig.ClientVersion;
		ps["timestamp"] = CommonUtils.currentUnixTime();
		ps["loginType"] = "passport_pwd";
		ps["passport"] = DesEncrypt(passport);
		ps["password"] = CommonUtils.MD5Encrypt(pwd);
		
		// The captcha pair is sent only when both parts are non-empty; passing just one drops
		// both.
		if (!string.IsNullOrEmpty(captchaKey) && !string.IsNullOrEmpty(captchaCode))
		{
			ps["captchaKey"] = captchaKey;
			ps["captchaCode"] = captchaCode;
		}
		
		ps["gtk"] = ComputeGtk(ps);

		string url = Constants.GetKooVRDomain() + "/galnetix/user/login"; // 登录接口
		Instance.StartHttp(WWWHelper.Instance.POSTByTimeOut(url, ps, success, error));
	}

	/// <summary>
	/// 异步刷新验证码
	/// </summary>
	public static void RefreshCaptcha(OnRequestDone success, OnRequestError error)
	{
		// Signed POST that carries only the standard device fields.
		Dictionary<string, string> ps = new Dictionary<string, string>();
		ps["guid"] = GetGuid();
		ps["platform"] = GlobalConfig.Platform;
		ps["clientverion"] = GlobalConfig.ClientVersion;
		ps["timestamp"] = CommonUtils.currentUnixTime();
		ps["gtk"] = ComputeGtk(ps);
		
		string url = Constants.GetKooVRDomain() + "/galnetix/user/refreshCaptcha";
		Instance.StartHttp(WWWHelper.Instance.POSTByTimeOut(url, ps, success, error));
	}
	#endregion


	#region 弹幕
	/// <summary>
	/// Fetches the bullets list with only the standard device fields, signed through ComputeGtk.
	/// </summary>
	public static void GetBullets(OnRequestDone success, OnRequestError error)
	{
		Dictionary<string, string> ps = new Dictionary<string, string>();
		ps["guid"] = GetGuid();
		ps["platform"] = GlobalConfig.Platform;
		ps["clientverion"] = GlobalConfig.ClientVersion;
		ps["timestamp"] = CommonUtils.currentUnixTime();
		ps["gtk"] = ComputeGtk(ps);
		
		string url = Constants.GetKooVRDomain() + "/discover/getBullets";
		Instance.StartHttp(WWWHelper.Instance.POSTByTimeOut(url, ps, success, error));
	}
	#endregion
}
