// 播放接口返回: data 为AES加密的base64
public class Data
{
    public string data;
}
