using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads images by URL and keeps each URL's bytes, so a second request needs no download. Every
/// callback gets a texture of its own (the caller destroys it) and the requestId it passed.
/// </summary>
public class GalnetixImageCacheManager : SingletonMono<GalnetixImageCacheManager>
{
	// The id of the request whose callback is running.
	public static int currentLoadImageRequestId = 0;

	private Dictionary<string, byte[]> cache = new Dictionary<string, byte[]>();

	public void LoadImageTextureFromCache(string url, int requestId, Action<Texture2D, int> cb)
	{
		if (string.IsNullOrEmpty(url) || cb == null)
			return;
		byte[] bytes;
		if (cache.TryGetValue(url, out bytes))
			Deliver(bytes, requestId, cb);
		else
			StartCoroutine(Fetch(url, requestId, cb));
	}

	IEnumerator Fetch(string url, int requestId, Action<Texture2D, int> cb)
	{
		WWW www = new WWW(url);
		yield return www;
		if (!string.IsNullOrEmpty(www.error))
		{
			Debug.LogError("=====load image failed " + url + " : " + www.error);
			yield break;
		}
		cache[url] = www.bytes;
		Deliver(www.bytes, requestId, cb);
	}

	void Deliver(byte[] bytes, int requestId, Action<Texture2D, int> cb)
	{
		Texture2D tex = new Texture2D(2, 2);
		tex.LoadImage(bytes);
		currentLoadImageRequestId = requestId;
		cb(tex, requestId);
	}
}
