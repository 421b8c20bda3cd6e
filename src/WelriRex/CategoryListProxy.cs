/*
 * Fetches the category list through CgiManager and keeps it in Items. On success it clears the
 * failure flag and sends UPDATE_CATEGORY_LIST; on failure it only logs and sets the flag, leaving
 * the previous Items in place. CategoryInfo carries a category id, page number and lock id from
 * the category list to CardListProxy.
 */
using System.Collections.Generic;
using PureMVC.Patterns;
using UnityEngine;

namespace WelriRex
{
    /// <summary>
    /// The lockers of the home category list.
    /// </summary>
    public class CategoryListProxy : Proxy
    {
        new public const string NAME = "CategoryListProxy";

        /// <summary>
        /// Null until the first successful load.
        /// </summary>
        public IList<ContentItemVO> Items { get; private set; }

        // true when the last load failed; PageHomeDiscovery retries it
        public bool LoadDataBreak { get; private set; }

        public CategoryListProxy()
            : base(NAME)
        {
        }

        public void LoadCategoryData()
        {
            SingletonMono<CgiManager>.Instance.LoadCategoryData(
                (List<ContentItemVO> categories) =>
                {
                    Items = categories;
                    LoadDataBreak = false;
                    SendNotification(GalnetixNote.UPDATE_CATEGORY_LIST);
                },
                (string error) =>
                {
                    Debug.LogError("CategoryListProxy.LoadCategoryData: " + error);
                    LoadDataBreak = true;
                });
        }

        public class CategoryInfo
        {
            public int CategoryId;
            public int PageNumber;
            public int LockId;

            public CategoryInfo(int categoryId, int pageNumber, int lockId)
            {
                CategoryId = categoryId;
                PageNumber = pageNumber;
                LockId = lockId;
            }
        }
    }
}
