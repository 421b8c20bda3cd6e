/*
 * Plain data for a decrypted play reply: PlayInfo links a results object, sid data and a video id;
 * PlayInfoResults holds seven lists of Address, each pairing a url with a fileid.
 */
using System.Collections.Generic;

// 播放接口AES解密后的内容
public class PlayInfo
{
    public PlayInfoResults results;
    public PlayInfoSid sid_data;
    public string videoid;
}

public class PlayInfoResults
{
    public List<Address> mp4;
    public List<Address> m3u8;
    public List<Address> m3u8_mp4;
    public List<Address> m3u8_hd;
    public List<Address> m3u8_flv;
    public List<Address> hd2;
    public List<Address> flvhd;
}

public class PlayInfoSid
{
    public string sid;
    public string token;
    public string oip;
}

public class Address
{
    public string url;
    public string fileid;
}
