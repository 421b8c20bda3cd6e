// Android启动播放时传入的视频
public class NativeVideoModel
{
    /// <summary>
    /// Plain public fields with no initial values set, so each stays zero, false or null unless
    /// filled.
    /// </summary>
    public double duration;
    public int transcodingType;
    public string videoThumb;
    public string videoTitle;
    public string videoID;
    public int dimensionType;
    public int seek;
    public string categoryId;
    public bool isLocal;
    public string realUrl;
    public int storeType;
    public int encodingType;
    public int rotateType;
}
