using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;
using Debug = UnityEngine.Debug;

/// <summary>
/// HTTP over WWW. The methods return coroutines that HttpAPIManager runs. On an HTTP error the
/// error callback gets the server's body when there is one, else the error text.
/// </summary>
public class WWWHelper
{
    private const float TIMEOUT = 10f;

    static WWWHelper _instance;
    public static WWWHelper Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new WWWHelper();
            }
            return _instance;
        }
    }

    public static string getUrlWithParas(string url, Dictionary<string, string> ps)
    {
        StringBuilder sb = new StringBuilder(url);
        // Uses '&' if the URL already has a query, else opens one with '?'; e.g. "a?x=1" with
        // {y:2} gives "a?x=1&y=2". Keys and values are appended exactly as given.
        char sep = url.Contains("?") ? '&' : '?';
        foreach (KeyValuePair<string, string> p in ps)
        {
            sb.Append(sep).Append(p.Key).Append('=').Append(p.Value);
            sep = '&';
        }
        return sb.ToString();
    }

    public IEnumerator POSTByTimeOut(string url, Dictionary<string, string> form, OnRequestDone success, OnRequestError error)
    {
        return Request(new WWW(url, MakeForm(form)), TIMEOUT, success, error);
    }

    public IEnumerator POST(string url, Dictionary<string, string> form, OnRequestDone success, OnRequestError error)
    {
        return Request(new WWW(url, MakeForm(form)), 0, success, error);
    }

    public IEnumerator GET(string url, OnRequestDone success, OnRequestError error)
    {
        return Request(new WWW(url), 0, success, error);
    }

    public IEnumerator GETByTimeout(string url, OnRequestDone success, OnRequestError error)
    {
        return Request(new WWW(url), TIMEOUT, success, error);
    }

    static WWWForm MakeForm(Dictionary<string, string> ps)
    {
        WWWForm form = new WWWForm();
        foreach (KeyValuePair<string, string> p in ps)
        {
            // A null value becomes an empty field, so AddField never receives null.
            form.AddField(p.Key, p.Value ?? string.Empty);
        }
        return form;
    }

    // timeout in seconds of wall-clock time; 0: wait as long as it takes
    static IEnumerator Request(WWW www, float timeout, OnRequestDone success, OnRequestError error)
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (!www.isDone)
        {
            // Elapsed time is checked once per frame, so a timeout fires on the first frame after
            // the limit, not exactly at it.
            if (timeout > 0 && clock.Elapsed.TotalSeconds > timeout)
            {
                Debug.LogError("WWWHelper timeout: " + www.url);
                www.Dispose();
                if (error != null)
                {
                    error("timeout");
                }
                yield break;
            }
            yield return null;
        }

        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.LogWarning("WWWHelper error: " + www.url + " " + www.error);
            string body = www.text;
            if (error != null)
            {
                // The response body is preferred so the server's own error message reaches the
                // caller; WWW's error text is used only when the body is empty.
                error(string.IsNullOrEmpty(body) ? www.error : body);
            }
        }
        else if (success != null)
        {
            success(www.text);
        }
        www.Dispose();
    }
}
