/// <summary>
/// Adds a typed result payload beside the inherited code and msg.
/// </summary>
public class HttpResponseWithResult<T> : HttpResponseWithoutResult
{
    public T result;
}
