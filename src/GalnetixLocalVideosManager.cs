using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Local videos: the video files in the device's Movies folder (under the app's data path), as the
/// items of the local category (-500). An item keeps the format picked for it while the app runs.
/// </summary>
public class GalnetixLocalVideosManager : SingletonMono<GalnetixLocalVideosManager>
{
    private static readonly string[] VideoExtensions = { ".mp4", ".mkv", ".mov", ".avi", ".flv", ".m4v", ".3gp", ".ts", ".webm" };

    private Dictionary<string, ContentItemVO> items = new Dictionary<string, ContentItemVO>();

    // transcodingType of the last local video played; -1 before the first
    public int LastTranscoding { get; set; } = -1;

    private static string VideoFolder
    {
        get { return Path.Combine(Application.persistentDataPath, "Movies"); }
    }

    // a change of projection since the last local video puts the screen back in front
    public bool NeedRecenter(int transcodingType)
    {
        return transcodingType != LastTranscoding;
    }

    /// <summary>
    /// Newest first.
    /// </summary>
    public List<ContentItemVO> GetLocalVideos()
    {
        List<ContentItemVO> list = new List<ContentItemVO>();
        if (!Directory.Exists(VideoFolder))
        {
            return list;
        }
        foreach (string path in Directory.GetFiles(VideoFolder))
        {
            if (Array.IndexOf(VideoExtensions, Path.GetExtension(path).ToLowerInvariant()) < 0)
            {
                continue;
            }
            ContentItemVO item;
            if (!items.TryGetValue(path, out item))
            {
                item = NewItem(path);
                items[path] = item;
            }
            list.Add(item);
        }
        list.Sort((a, b) => b.data.localVideoInfo.videoAddDate.CompareTo(a.data.localVideoInfo.videoAddDate));
        return list;
    }

    // a flat 2D movie until the format panel says otherwise
    private static ContentItemVO NewItem(string path)
    {
        ContentItemVO item = new ContentItemVO();
        item.type = 2;
        item.isLocal = true;
        item.data = new ContentData();
        item.data.id = path;
        item.data.name = Path.GetFileNameWithoutExtension(path);
        item.data.isLocal = true;
        item.data.transcodingType = 3;
        item.data.dimensionType = Constants.THREE_D_NORMAL;
        item.data.localVideoInfo = new LocalVideoInfo();
        item.data.localVideoInfo.videoName = item.data.name;
        item.data.localVideoInfo.videoPath = path;
        item.data.localVideoInfo.videoAddDate = new DateTimeOffset(File.GetLastWriteTimeUtc(path)).ToUnixTimeSeconds();
        return item;
    }
}
