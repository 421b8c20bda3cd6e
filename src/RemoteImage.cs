using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows an image URL in the RawImage beside it, through the image cache. Only the latest URL's
/// texture is kept; the one it replaces is destroyed.
/// </summary>
public class RemoteImage : MonoBehaviour
{
	private string url;
	private int requestId = 0;
	private Texture2D owned;

	public void Load(string newUrl)
	{
		if (newUrl == url)
			return;
		url = newUrl;
		int id = ++requestId;
		SetTexture(null);
		if (string.IsNullOrEmpty(newUrl))
			return;
		SingletonMono<GalnetixImageCacheManager>.Instance.LoadImageTextureFromCache(newUrl, id, (tex, rid) =>
		{
			if (this == null || rid != requestId)
			{
				Destroy(tex);
				return;
			}
			SetTexture(tex);
		});
	}

	void SetTexture(Texture2D tex)
	{
		if (owned != null)
			Destroy(owned);
		owned = tex;
		GetComponent<RawImage>().texture = tex;
	}
}
