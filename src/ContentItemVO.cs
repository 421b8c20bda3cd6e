/*
 * Wraps a ContentData record for the UI: an integer type code says what kind of content it is, and
 * most properties forward to data, some choosing a different field by type. encodingType, sharding
 * and isParanoma first call data.ChooseAliVideoFileInfoToPlay, so reading them can fill
 * data.aliVideoFileInfo as a side effect. The Wording methods turn counts and countdown seconds
 * into Chinese display text. translateAndroidModel and InitCategoryWithIdName build a fresh
 * ContentData, and nearly every member reads data, so it must be set first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ContentItemVO
{
	public const int LIVE_HOUSE_NOT_READY = 0;
	public const int LIVE_HOUSE_PLAYING = 1;
	public const int LIVE_HOUSE_ENDING = 2;
	public const int LIVE_HOUSE_CLOSED_CAPTIONING = 3;

	public ContentData data;
	public string date;

	public long timestamp;

	public int lockerId;

	/// <summary>
	/// True only when isParanoma yields 5, whether that comes from the chosen file entry or from
	/// data.transcodingType.
	/// </summary>
	public bool needSwitchStream {
		get{ 
			return isParanoma == 5;
		}
	}

	/// <summary>
	/// Needs the global spatial-audio flag and a type of 2, 6 or 8.
	/// </summary>
	public bool needSpatialAudio {
		get { 
			return GlobalConfig.UseSpatialAudio && (isMovie || isSeries || isLiveHouse);
		}
	}

	/// <summary>
	/// 播放类型 1：视频，3：直播
	/// </summary>
	public int type;

	public bool isLocal;

	public static readonly int LIVE_NOT_READY = 0;
	public static readonly int LIVE_PLAYING = 1;
	public static readonly int LIVE_FORMATING = 2;
	public static readonly int LIVE_PLAYBACK = 3;

	public bool isVideo {
		get{ return this.type == 1; }
	}

	public bool isMovie {
		get{ return this.type == 2; }
	}

	public bool isLive {
		get{ return this.type == 3; }
		// The setter only toggles between 3 and 1, so setting false on any type makes it a video.
		set{ type = value ? 3 : 1; }
	}

	public bool isAlbum {
		get{ return this.type == 4; }
	}

	public bool isSelfChannel {
		get{ return this.type == 5; }
	}

	public bool isSeries {
		get{ return this.type == 6; }
	}

	public bool isChannel {
		get{ return this.type == 7; }
	}

	public bool isLiveHouse {
		get{ return this.type == 8; }
	}

	//本地视频
	public bool isLocalVideo {
		get { 
			if (data == null || data.localVideoInfo == null) {
				return false;
			}
			return true;
		}
	}

	public bool isAudio51 {
		get {
			// Only a channel string of exactly "5.1" counts; a missing file or audio block gives
			// false.
			if( data.file != null && data.file.audio != null ){
				return data.file.audio.channel == "5.1";
			}
			return false;
		}
	}

	// data.file是站内B5文件的分片数
	// 2016-12-07 接口更改
	public int sharding {
		// Defaults to 1 when no file entry is chosen, for example when storeType is not 1.
		get {
			data.ChooseAliVideoFileInfoToPlay();
			if( data.aliVideoFileInfo!= null ){
				return data.aliVideoFileInfo.sharding;
			}
			return 1;
		}
	}

	//是否为B5格式  0-常规格式 2-蛋壳格式 1-B5格式 3-7K格式
	// 2016-12-07 接口更改
	public int encodingType {
		get {
			data.ChooseAliVideoFileInfoToPlay();
			if( data.aliVideoFileInfo != null ){
				return data.aliVideoFileInfo.encodingType;
			}
			return data.encodingType;
		}
	}

	//是否为全景视频
	// 2016-12-07 接口更改
	public int isParanoma {
		get {
			// A record-level transcodingType of 3 returns at once without selecting a file entry,
			// so file entries never override it; any other value is replaced by the chosen entry's
			// transcodingType when one exists.
			if (data.transcodingType == 3)
				{
					return data.transcodingType;
				}
			data.ChooseAliVideoFileInfoToPlay();

			if (data.aliVideoFileInfo != null)
			{
				return data.aliVideoFileInfo.transcodingType;
			}
			return data.transcodingType;
		}
	}

	public int playCount {
		get {
			// The counter depends on type: playCount for videos and movies, playTotal for albums,
			// playedCount for self channels, and for live items onlineCount unless liveStatus is
			// LIVE_PLAYBACK, then replayCount.
			if (this.isVideo || this.isMovie) {
				return data.playCount;
			}
			else if (this.isAlbum) {
				return data.playTotal;
			}
			else if (this.isSelfChannel) {
				return data.playedCount;
			}
			else if (this.isLive) {
				if (this.liveStatus != ContentItemVO.LIVE_PLAYBACK) {
					return data.onlineCount;
				} else {
					return data.replayCount;
				}
			} else {
				// Other types take the first positive of playCount, playTotal and playedCount; if
				// none is positive, playCount is returned as it is, for example 0.
				if (data.playCount > 0) {
					return data.playCount;
				}
				if (data.playTotal > 0) {
					return data.playTotal;
				}
				if (data.playedCount > 0) {
					return data.playedCount;
				}
				return data.playCount;
			}
		}
	}

	public string videoID {
		get{ return data.id; }
	}

	public string videoThumb {
		get{ 
			if (isMovie) {
				//电影使用大图
				return data.bigPic;
			}
			// Non-movie items use middlePic and fall back to bigPic when it is null or empty.
			return string.IsNullOrEmpty (data.middlePic) ? data.bigPic : data.middlePic;
		}
	}

	public string videoTitle {
		get{ return data.name; }
	}

	public string intro {
		get{ return data.intro; }
	}

	public double duration {
		get{ return data.duration; }
	}

	//	视频类型： 0表示站内视频；1表示第三方视频
	public int storeType {
		get{ return data.storeType; }
	}

	//图标缩略图 category类型返回
	public string icon {
		get{ return data.icon; }
	}

	/// <summary>
	/// Type 4 makes the item an album, so CategoryId will parse the given id.
	/// </summary>
	public void InitCategoryWithIdName (string id, string name)
	{
		this.data = new ContentData ();
		this.data.id = id;
		this.data.name = name;
		this.type = 4;
	}

	public int CategoryId {
		get {
			// Only albums parse data.id as an integer; any other type logs an error and returns 0.
			if (this.isAlbum) {
				return int.Parse (data.id);
			} else {
				Debug.LogError ("=====not album but get categoryid");
				return 0;
			}
		}
	}

	public string name {
		get{ return data.name; }
	}

	public int liveStatus {
		get{ return data.liveStatus; }
	}

	public string beginTime {
		get{ return data.beginTime; }
	}

	public int countDown {
		get{ return data.countDown; }
	}

	public int threeD {
		get { return data.dimensionType;}
	}

	public int liveHouseStatus {
		get{ return data.status;}
		set{ data.status = value;}
	}
	public string subtitle{
		get { return data.subtitle;}
	}
	public string pic1{
		get { return data.pic1;}
	}
	public string pic2{
		get { return data.pic2;}
	}
	public string pic3{
		get { return data.pic3;}
	}
	public string bgm{
		get { return data.bgm;}
	}
	public string captions{
		get { return data.captions;}
	}
	public bool isRepeated{
		get { return data.isRepeated;}
	}
	public bool isPayable{
		get { return data.isPayable;}
	}
	public double price{
		get { return data.price;}
	}
	public int pastTime {
		get { return data.pastTime;}
	}
	public float LeftCamOffset_x {
		get { return data.leftCamOffset == null ? 0 : (float)data.leftCamOffset.x;}
	}
	public float LeftCamOffset_y {
		get { return data.leftCamOffset == null ? 0 : (float)data.leftCamOffset.y;}
	}

	public int rotateType{
		get { return data.rotateType;}
	}

	public int dimensionType {
		get { return data.dimensionType;}
	}
	public List<LiveStream> streams {
		get { return data.streams; }
	}

	public string PlayCountWording ()
	{
		// Above 100000000 shows 亿 and above 10000 shows 万, with one decimal; 123456 gives "12.3万",
		// while exactly 10000 stays "10000".
		string count = playCount + "";
		if (playCount > 100000000) {
			count = String.Format ("{0:N1}亿", playCount / 100000000d);
		} else if (playCount > 10000) {
			count = String.Format ("{0:N1}万", playCount / 10000d);
		}
		return count;
	}

	public string ReplayCountWording ()
	{
		// Same thresholds as PlayCountWording, but always reads replayCount instead of the
		// type-dependent playCount.
		string count = data.replayCount + "";
		if (data.replayCount > 100000000) {
			count = String.Format ("{0:N1}亿", data.replayCount / 100000000d);
		} else if (data.replayCount > 10000) {
			count = String.Format ("{0:N1}万", data.replayCount / 10000d);
		}
		return count;
	}

	public string OnlineCountWording ()
	{
		double tenTousand = 10000;
		double hundredMillion = 100000000;

		long count = data.onlineCount;
		// Here 10000 itself already switches to 万: 10000 gives "1.0万人在看" and 9999 gives "9999人在看".
		if (count < tenTousand) {
			// 一万以下
			return String.Format ("{0:D}人在看", count);
		} else if (count >= tenTousand && count < hundredMillion) {
			// 一亿以下
			return String.Format ("{0:F1}万人在看", count / tenTousand);
		} else {
			// 超大数值
			return String.Format ("{0:F1}亿人在看", count / hundredMillion);
		}
	}

	public string CountDownWording ()
	{
		string wording = "";
		// Seconds are rounded up to whole minutes before splitting: 3661 becomes 3720, giving 0
		// days, 1 hour and 2 minutes, so "1小时2分钟后". Any nonzero day count shows days only, and 0
		// seconds gives "0分钟后".
		long roundUp = (countDown + 59) / 60 * 60;
		long dayCount = roundUp / (24 * 60 * 60);
		long hourCount = (roundUp - dayCount * 24 * 60 * 60) / 3600;
		long minCount = (roundUp - dayCount * 24 * 60 * 60 - hourCount * 60 * 60) / 60;
		if (dayCount > 0) {
			wording = String.Format ("{0:D}天后", dayCount);
		} else if (hourCount > 0) {
			wording = String.Format ("{0:D}小时{1:D}分钟后", hourCount, minCount);
		} else {
			wording = String.Format ("{0:D}分钟后", minCount);
		}
		return wording;
	}

	public void translateAndroidModel (NativeVideoModel videoModel)
	{
		// Replaces any existing data with a new record, so fields set earlier are dropped.
		this.data = new ContentData ();
		data.duration = videoModel.duration;
		data.transcodingType = videoModel.transcodingType;
		data.bigPic = data.middlePic = videoModel.videoThumb;
		data.name = videoModel.videoTitle;
		data.id = videoModel.videoID;
		data.dimensionType = videoModel.dimensionType;
		data.seek = videoModel.seek;
		// A null or empty categoryId is stored as -1; a non-numeric one makes int.Parse throw.
		if (string.IsNullOrEmpty (videoModel.categoryId)) {
			data.categoryIdFromNative = -1;
		} else {
			data.categoryIdFromNative = int.Parse (videoModel.categoryId);
		}
		data.isFromNative = true;
		data.isLocal = videoModel.isLocal;
		if (!string.IsNullOrEmpty (videoModel.realUrl)) {
			data.urlFromNative = videoModel.realUrl.Replace ("\\/", "/");
		}

		// Choosing type 2 also means isParanoma returns 3 directly and needSpatialAudio can apply.
		if (data.transcodingType == 3) { //3-全景
			this.type = 2; // movie
		} else {
			this.type = 1;
		}

		data.storeType = videoModel.storeType;
		data.encodingType = videoModel.encodingType;
		data.rotateType = videoModel.rotateType;
		data.dimensionType = videoModel.dimensionType;
	}
}
