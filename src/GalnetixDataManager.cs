/*
 * Holds the four category slots the card lists draw from, and four mode flags that pick which slot
 * currentActiveCategory returns. The SetUse methods write all four flags together, so after any of
 * them exactly one flag is true. The history slot is built at startup with a fixed id; the other
 * slots start null until other code assigns them.
 */
using WelriRex;

/// <summary>
/// The categories the card lists show and which one is active (mode flags set by SetUse*).
/// </summary>
public static class GalnetixDataManager
{
    public const int HISTORY_CATEGORY_ID = -400;
    public const int LOCAL_CATEGORY_ID = -500;

    public static CurrentCategoryInfo currentGlobalCategory;
    public static CurrentCategoryInfo currentAlbum;
    public static CurrentCategoryInfo currentLocalCategory;
    public static CurrentCategoryInfo currentHistoryCategory = NewHistoryCategory();

    public static bool useLockerCategory;
    public static bool useAlbumCategory;
    public static bool useHistoryCategory;
    public static bool useLocalCategory;

    public static CurrentCategoryInfo currentActiveCategory
    {
        get
        {
            // Album wins over history, and history over local. With only the locker flag set, or
            // no flag at all, the global category is returned.
            if (useAlbumCategory)
            {
                return currentAlbum;
            }
            if (useHistoryCategory)
            {
                return currentHistoryCategory;
            }
            if (useLocalCategory)
            {
                return currentLocalCategory;
            }
            return currentGlobalCategory;
        }
    }

    static CurrentCategoryInfo NewHistoryCategory()
    {
        ContentItemVO vo = new ContentItemVO();
        vo.InitCategoryWithIdName(HISTORY_CATEGORY_ID.ToString(), "历史记录");
        CurrentCategoryInfo info = new CurrentCategoryInfo(vo);
        // Unlike the other slots, history has its categoryInfo before any load is made.
        info.categoryInfo = new CategoryListProxy.CategoryInfo(HISTORY_CATEGORY_ID, 1, 0);
        return info;
    }

    public static void SetUseLockerCategory()
    {
        SetUse(true, false, false, false);
    }

    public static void SetUseAlbumCategory()
    {
        SetUse(false, true, false, false);
    }

    public static void SetUseHistoryCategory()
    {
        SetUse(false, false, true, false);
    }

    public static void SetUseLocalCategory()
    {
        SetUse(false, false, false, true);
    }

    static void SetUse(bool locker, bool album, bool history, bool local)
    {
        useLockerCategory = locker;
        useAlbumCategory = album;
        useHistoryCategory = history;
        useLocalCategory = local;
    }
}
