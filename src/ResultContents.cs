using System.Collections.Generic;

// 列表接口的result: 一页内容, total为全部条数
public class ResultContents
{
    public List<ContentItemVO> contents;
    public int total;
}
