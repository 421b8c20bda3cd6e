using WelriRex;

// A category in use (locker, album, history or local) and its page state
public class CurrentCategoryInfo
{
    public ContentItemVO data;
    public CategoryListProxy.CategoryInfo categoryInfo;   // last load request, set by CardListProxy
    public int CurrentPageNum = 1;
    public int TotalPageCount = 1;

    public CurrentCategoryInfo()
    {
    }

    public CurrentCategoryInfo(ContentItemVO data)
    {
        this.data = data;
    }
}
