// 服务器返回: code 1 表示成功
public class HttpResponseWithoutResult
{
    public int code;
    public string msg;
}
