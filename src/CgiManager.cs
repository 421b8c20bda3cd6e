/*
 * Wraps HttpAPIManager requests for lockers, categories, videos and bullets behind callback-style
 * methods. Each public method starts a request with a success lambda and an error handler; when
 * the caller gives no error handler, a handler that only logs is used. Every success path passes
 * the response text through HttpAPIManager.DesDecryptFromServer and parses it with LitJson as
 * HttpResponseWithResult<ResultContents>. The caller's callback runs only when the parse gives a
 * response with code 1 and a non-null result. Otherwise the failure is logged and neither the
 * success nor the error callback is called.
 */
using System.Collections.Generic;
using VRStandardAssets.Menus;
using LitJson;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class CgiManager : SingletonMono<CgiManager>
{
  public delegate void CallbackGetCategories(List<ContentItemVO> categories);
  public delegate void CallbackGetVideosOfCategory(ResultContents result);

  CallbackGetCategories callbackGetCategories;
  CallbackGetVideosOfCategory callbackGetVideosOfCategory;
  CallbackGetVideosOfCategory CallbackGetVideosByVv;

  /// <summary>
  /// Requests the locker list and returns result.contents, the list of ContentItemVO, through
  /// SuccessGetCategories.
  /// </summary>
  public void LoadCategoryData(CallbackGetCategories callback, OnRequestError errorcb = null)
	{
		HttpAPIManager.GetLockers(
			string.Empty,
			(string data) =>
			{
				SuccessGetCategories(data, callback);
			},
			errorcb==null?ErrorGetCategories:errorcb
         );
	}

	
	/// <summary>
	/// Unlike LoadCategoryData, this path hands back the whole ResultContents rather than only its
	/// contents list. It pages with pn and pl, which default to page 1 with 4 items.
	/// </summary>
	public void LoadCategoryDataOld(CallbackGetVideosOfCategory callback, OnRequestError errorcb = null, int pn = 1, int pl = 4)
	{
		HttpAPIManager.GetCategories(
			string.Empty,
			6,      //6=DOC,3=BLUE,10=PANORAMA
			true,
			(string data) =>
			{
				SuccessGetVideos(data, callback);
			},
			errorcb == null ? ErrorGetCategories : errorcb,
			pn,
			pl
		);
	}

    public void LoadVideoData(int categoryID, CallbackGetVideosOfCategory callback, OnRequestError errorcb = null)
    {
        HttpAPIManager.GetLockerContents(
            categoryID,
            (string data) =>
            {
                SuccessGetVideos(data, callback);
            },
            errorcb==null?ErrorGetVideos:errorcb
        );
    }

    /// <summary>
    /// Uses the same parsing path as LoadVideoData but a different HttpAPIManager request, and
    /// passes page and count through.
    /// </summary>
    public void LoadVideoDataByCMS(int categoryID, CallbackGetVideosOfCategory callback, OnRequestError errorcb = null, int page = 1, int count = 4)
	{
		HttpAPIManager.GetVideosOfCategory(
			categoryID,
			(string data) =>
			{
				SuccessGetVideos(data, callback);
			},
			errorcb==null?ErrorGetVideos:errorcb,
			page,
			count
		);
	}

    public void LoadVideoDataByPage(int categoryID, CallbackGetVideosOfCategory callback, OnRequestError errorcb = null, int page = 1, int count = 4)
    {
        HttpAPIManager.GetLockerContents(
            categoryID,
            (string data) =>
            {
                SuccessGetVideos(data, callback);
            },
            errorcb==null?ErrorGetVideos:errorcb,
            page,
            count
        );
    }

    /// <summary>
    /// The callback is kept in a shared field rather than passed through. The success lambda sets
    /// the field again just before parsing, so SuccessGetVideosByVv calls the callback of the
    /// request whose response is being handled.
    /// </summary>
    public void LoadVideoDataByVV(CallbackGetVideosOfCategory callback, OnRequestError errorcb = null, int page = 1, int count = 20)
    {
	    CallbackGetVideosByVv = callback;
        HttpAPIManager.GetVideosByVv(
            (string data) => { CallbackGetVideosByVv = callback; SuccessGetVideosByVv(data); },
            errorcb==null?ErrorGetVideos:errorcb,
            page,
            count
        );
    }

    void SuccessGetVideosByVv(string msg)
    {
        // The raw payload is decoded before JSON parsing, and the parser is given only the decoded
        // text.
        msg = HttpAPIManager.DesDecryptFromServer(msg);
        var response = JsonMapper.ToObject<HttpResponseWithResult<ResultContents>>(msg);
        // A response with code other than 1, or with a null result, counts as failure and is only
        // logged.
        if (response != null && response.code == 1 && response.result != null)
        {
            if (CallbackGetVideosByVv != null)
            {
                CallbackGetVideosByVv(response.result);
            }
        }
        else
        {
            // The null checks keep the log call itself from throwing when parsing returned null.
            Debug.LogErrorFormat("SuccessGetVideosByVv : response:{0} response.code:{1} response.result:{2}", response,
                response == null ? null : (object)response.code, response == null ? null : response.result);
        }
    }

    void SuccessGetVideos(string msg, CallbackGetVideosOfCategory callback)
	{
		msg = HttpAPIManager.DesDecryptFromServer(msg);
        var response = JsonMapper.ToObject<HttpResponseWithResult<ResultContents>>(msg);
		if (response != null && response.code == 1 && response.result != null)
		{
			if (callback != null)
			{
				callback(response.result);
			}
		}
		else
		{
			Debug.LogErrorFormat("SuccessGetVideos : response:{0} response.code:{1} response.result:{2}", response,
				response == null ? null : (object)response.code, response == null ? null : response.result);
		}
	}

	/// <summary>
	/// Shared by category and bullet requests. It parses the same ResultContents envelope but hands
	/// back only its contents list.
	/// </summary>
	void SuccessGetCategories(string msg, CallbackGetCategories callback)
	{
		msg = HttpAPIManager.DesDecryptFromServer(msg);
        var response = JsonMapper.ToObject<HttpResponseWithResult<ResultContents>>(msg);
		if (response != null && response.code == 1 && response.result != null)
		{
			if (callback != null)
			{
				callback(response.result.contents);
			}
		}
		else
		{
			Debug.LogErrorFormat("SuccessGetCategories : response:{0} response.code:{1} response.result:{2}", response,
				response == null ? null : (object)response.code, response == null ? null : response.result);
		}
	}

	void ErrorGetCategories(string error)
	{
	   Debug.LogErrorFormat("ErrorGetCategories : {0}", error);
	}

	void ErrorGetVideos(string error)
	{
		Debug.LogErrorFormat("ErrorGetVideos : {0}", error);
	}

	void ErrorGetBullets(string error)
	{
		Debug.LogErrorFormat("ErrorGetBullets : {0}", error);
	}

	/// <summary>
	/// Bullet data takes the category parsing path, so the callback gets result.contents as a list
	/// of ContentItemVO.
	/// </summary>
	public void GetBullets(CallbackGetCategories callback, OnRequestError errorcb = null)
	{
		HttpAPIManager.GetBullets(
			(string success) =>
			{
				SuccessGetCategories(success, callback);
			},
			errorcb == null ? ErrorGetBullets : errorcb
		);
	}
}
