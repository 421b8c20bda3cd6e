// /playlog/findLastQuit 的result: 上次退出时的播放位置(秒)
public class ResultsLastQuit
{
    public int quitPoint;
}
