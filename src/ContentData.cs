/*
 * Holds one content record as plain public fields, in one shape for videos, live streams, albums,
 * self-built channels and live houses, plus small helper types for pictures, streams, camera
 * offset, local files and video file entries. ContentItemVO wraps an instance and reads these
 * fields according to its type code. The only logic here is ChooseAliVideoFileInfoToPlay, which
 * walks a ranked list of prefixes over file.videoFile and caches the first match, parsed by
 * VideoFileInfo, in aliVideoFileInfo.
 */
using System;
using System.Collections.Generic;
using AVOSCloud;
using UnityEngine;

public class ContentData
{
	/// <summary>
	/// Set to true by ContentItemVO.translateAndroidModel, which also fills isLocal, urlFromNative,
	/// seek and categoryIdFromNative from the native model.
	/// </summary>
	public bool isFromNative;
	public bool isLocal;
	public string urlFromNative;
	public int seek;
	public int categoryIdFromNative;
	/// <summary>
	/// Cached result of ChooseAliVideoFileInfoToPlay; once it is non-null that method makes no
	/// further choice, so only clearing it allows a new selection.
	/// </summary>
	public VideoFileInfo aliVideoFileInfo;

	public string id;
	public string name;
	public string intro;
	public string smallPic;
	public string middlePic;
	public string bigPic;
	public string shareUrl;
	public string sharePic;
	public Pics pics;

	public int width;
	public int height;
	public double duration;

	public String published;
	public long publishedTimestamp;

	public int storeType;
	/// <summary>
	/// ContentItemVO.encodingType and isParanoma fall back to encodingType and transcodingType here
	/// when no file entry has been chosen.
	/// </summary>
	public int encodingType;
	public int transcodingType;
	public int rotateType;
	public int dimensionType;
	public int playCount;

	public int favorCount;
	public bool isPanoramic;
	public bool isRecommended;
	public bool isFavorite; // 收藏状态
	public bool isPlayed;

	public VideoFileObject file;

	public UserObject user;
	public string traceID;
	public double score;
	public List<string> genres;
	public List<string> directors;
	public List<string> performers;

	// 直播状态相关
	public int liveStatus; //直播状态，0：未开始；1：进行中；2：已结束
	public int liveType; //直播类型，0：官方直播；1：第三方直播；2：图文直播
	//	2016-11-01 接口更改
	public string provider; //直播提供商，通常为频道名，如“CCTV5”
	public string providerPic; //直播提供商logo
	public string detailUrl; //直播详细信息链接
	public string place; //直播地点，当前为新闻/评论征集地点
	public int position; //图文直播中，图文数据的分割点，分割点之前为已播放文字图片内容，之后为待播放文字图片内容
	public string beginTime; //直播预约开始时间，如"09:00"（15:00开始）
	public int countDown; //倒计时时间（秒），当preBeginTime不为空，且countDownStartTime不为0时，该值才有意义
	public int pastTime; //直播播放进度时间（秒），针对liveStatus为１（进行中）的情况，该值才有意义

	//Note: 直播数据中，流列表可能为空，但直播状态为正常，直播类型为第三方直播，端点需忽略流列表数据查找匹配的直播提供商播放
	public List<LiveStream> streams; //直播地址
	//	直播间相关
	public int onlineCount; // 直播间初始在线人数
	public int replayCount; // 历史直播间的播放次数
	public string roomID; // 直播间ID
	public string icon;

	// TabListItemVO
	public string tabColor;

	// 栏目的视频列表
	public int videoTotal; // 栏目的电影、电视剧、专辑总数
	public int playTotal; // 栏目的视频播放总数
	public int contentTotal; // 栏目的视频总数
	public List<ContentItemVO> contents;
	public bool hasNew;

	//自建专辑
	public int ver;
	public string avatar;
	public string avatar_large;
	public int videoCount;
	public int focusedCount;
	public int playedCount;
	public int newCount;
	public bool isFocused;

	public int status;

	// LiveHouse
	public string subtitle;
	public string pic1;
	public string pic2;
	public string pic3;
	public string bgm;
	public string captions;
	public bool isRepeated;
	public bool isPayable;
	public double price;
	public bool isPaid;
	public LeftCamOffset leftCamOffset;

	/// <summary>
	/// A non-null value is what makes ContentItemVO.isLocalVideo return true.
	/// </summary>
	public LocalVideoInfo localVideoInfo; //本地视频信息


	// 2016-12-07 接口更改
	public void ChooseAliVideoFileInfoToPlay ()
	{
		// Selection runs only when the global switch-stream flag is on, storeType is 1, nothing
		// was chosen yet and a file list exists; otherwise nothing changes.
		if (GlobalConfig.UseSwitchStream && storeType == 1 && aliVideoFileInfo == null && file != null && file.videoFile != null) {
			// Preferences form the outer loop, so the best-ranked prefix wins whatever the file
			// order; with files "1_1_1" and "2_2_3", "2_2" ranks above "1_1" and "2_2_3" is
			// chosen. With no match, aliVideoFileInfo stays null and the scan repeats next call.
			foreach (string priorPrefix in priorList) {
				foreach (string item in file.videoFile) {
					if (item.StartsWith (priorPrefix)) {
						aliVideoFileInfo = new VideoFileInfo (item);
						Debug.Log ("=====ChooseAliVideoFileInfoToPlay " + aliVideoFileInfo.ToString ());
						return;
					}
				}
			}
		}
	}
	// 优先选择3DH265 2D H265 3D H264 2D H264 3D MP4 2D 分别为
	private string[] priorList = { "2_5", "1_5", "2_2", "2_1", "1_2", "1_1" };

}

public class Pics
{
	public string poster_448_672;
	public string bullet_cover;
}

public class LiveStream
{
	public int quality;
	public string address;
}

public class LeftCamOffset
{
	public double x;
	public double y;
}

public class LocalVideoInfo
{
	public string videoName; //本地视频名称
	public string videoPath; //本地视频路径
	public long videoAddDate; //本地视频添加时间
	public int videoWidth;
	public int videoHeight;
	public double videoDuration;
}

public class VideoFileInfo
{
	/// <summary>
	/// Expects "encoding_transcoding_sharding" with integer parts; "2_5_4" gives encodingType 2,
	/// transcodingType 5, sharding 4.
	/// </summary>
	public VideoFileInfo (string data)
	{
		string[] patitions = data.Split ('_');
		// A missing or non-numeric part is logged, not thrown: fields parsed before the failure
		// keep their values and the rest stay 0, so "2_x" yields 2, 0, 0.
		try {
			encodingType = int.Parse (patitions [0]);
			transcodingType = int.Parse (patitions [1]);
			sharding = int.Parse (patitions [2]);
		} catch (Exception e) {
			Debug.LogError ("===VideoFileInfo parse exception : " + e);
		}
	}

	public int encodingType;
	public int transcodingType;
	public int sharding;

	public override string ToString ()
	{
		return String.Format ("encodingType{0}, transcodingType{1}, partition{2}", encodingType, transcodingType, sharding);
	}
}

public class ContentAudioObject
{
	public string channel;
}

public class VideoFileObject
{
	public List<string> videoFile;
	public ContentAudioObject audio;
}
