/*
 * Loads one page of cards for the active category and publishes it. LoadCardList, LoadNextPage,
 * LoadPreviousPage and LoadCardByNum each pick a page number and call LoadPage, which chooses a
 * source by category id: the local video list, the play log fetched from the server, or the
 * server's paged video query. Every source ends in SetPage, which may reject the reply by its lock
 * id, otherwise stores page numbers in the shared category object, replaces Items and sends
 * REFRESH_CARD_LIST. PlayPreviousCard and PlayNextCard pick the neighbouring video, from the local
 * list or through the server.
 */
using System;
using System.Collections.Generic;
using GalnetixPlayer;
using LitJson;
using PureMVC.Patterns;
using UnityEngine;

namespace WelriRex
{
    /// <summary>
    /// One page of cards, shared by the home, sub-list and history card lists. Lockers and albums
    /// page on the server; history (the play log) and local videos are paged here. The page state
    /// lives in GalnetixDataManager.currentActiveCategory. A reply whose lock id is no longer the
    /// latest is dropped.
    /// </summary>
    public class CardListProxy : Proxy
    {
        new public const string NAME = "CardListProxy";
        /// <summary>
        /// Four cards per page: the page size asked of the server, the slice size for local lists
        /// and the divisor for the page count.
        /// </summary>
        private const int PAGE_SIZE = 4;

        /// <summary>
        /// Null until the first page is accepted; after that never null, since Page turns a null
        /// list into an empty one.
        /// </summary>
        public IList<ContentItemVO> Items { get; private set; }

        public CardListProxy()
            : base(NAME)
        {
        }

        public void LoadCardList(CategoryListProxy.CategoryInfo info)
        {
            // The shared category object is changed in place, and categoryInfo must be set before
            // LoadPage, which reads the category id from it.
            CurrentCategoryInfo category = GalnetixDataManager.currentActiveCategory;
            category.categoryInfo = info;
            LoadPage(category, info.PageNumber, info.LockId);
        }

        public void LoadNextPage(int lockId)
        {
            CurrentCategoryInfo category = GalnetixDataManager.currentActiveCategory;
            // Nothing happens on the last page or before any list was loaded; the page numbers
            // compared are the ones the last accepted SetPage stored.
            if (category != null && category.categoryInfo != null && category.CurrentPageNum < category.TotalPageCount)
            {
                LoadPage(category, category.CurrentPageNum + 1, lockId);
            }
        }

        public void LoadPreviousPage(int lockId)
        {
            CurrentCategoryInfo category = GalnetixDataManager.currentActiveCategory;
            if (category != null && category.categoryInfo != null && category.CurrentPageNum > 1)
            {
                LoadPage(category, category.CurrentPageNum - 1, lockId);
            }
        }

        public void LoadCardByNum(ModelLockIdWithPage model)
        {
            CurrentCategoryInfo category = GalnetixDataManager.currentActiveCategory;
            if (category != null && category.categoryInfo != null)
            {
                // Clamp keeps the request within 1..TotalPageCount: with 3 pages, a request for 7
                // loads page 3 and a request for 0 loads page 1.
                LoadPage(category, Mathf.Clamp(model.Page, 1, category.TotalPageCount), model.LockId);
            }
        }

        private void LoadPage(CurrentCategoryInfo category, int page, int lockId)
        {
            int categoryId = category.categoryInfo.CategoryId;
            // Read before the request: the locker flag at request time decides whether the reply's
            // page is saved, even if the flag changes while waiting.
            bool locker = GalnetixDataManager.useLockerCategory;

            if (categoryId == GalnetixDataManager.LOCAL_CATEGORY_ID)
            {
                // Local videos are sliced synchronously, so SetPage runs before LoadPage returns,
                // and their page is never saved.
                SetPage(category, Slice(GalnetixLocalVideosManager.Instance.GetLocalVideos(), page), page, lockId, false);
            }
            else if (categoryId == GalnetixDataManager.HISTORY_CATEGORY_ID)
            {
                // The whole play log is fetched each time and sliced here; if parsing fails, the
                // reply is dropped and no refresh is sent.
                HttpAPIManager.PlayLog(GalnetixUserManager.Instance.userId, (string msg) =>
                {
                    ResultContents result = Parse<ResultContents>(msg);
                    if (result != null)
                    {
                        SetPage(category, Slice(result.contents, page), page, lockId, false);
                    }
                }, OnError);
            }
            else
            {
                SingletonMono<CgiManager>.Instance.LoadVideoDataByPage(categoryId, (ResultContents result) =>
                {
                    // The server pages by itself, so its contents are the page and its total is
                    // the item count; only this source can save the page number.
                    SetPage(category, new Page(result.contents, result.total), page, lockId, locker);
                }, OnError, page, PAGE_SIZE);
            }
        }

        private void SetPage(CurrentCategoryInfo category, Page data, int page, int lockId, bool locker)
        {
            // Returning here leaves page numbers, Items and listeners untouched, so a rejected
            // reply has no visible effect.
            if (!LockManager.Instance.CheckNextLoadCardListValid(lockId))
            {
                return;
            }
            category.CurrentPageNum = page;
            // Ceiling division with a floor of one: total 9 gives (9+3)/4 = 3 pages, total 8 gives
            // 2, and total 0 gives 1, so an empty list still counts as one page.
            category.TotalPageCount = Math.Max(1, (data.total + PAGE_SIZE - 1) / PAGE_SIZE);
            Items = data.items;
            // Sent after Items is replaced, so listeners that read Items see the new page.
            SendNotification(GalnetixNote.REFRESH_CARD_LIST, lockId);
            if (locker)
            {
                // The page just shown is saved under its category with the same lock id, for
                // locker lists only.
                SendNotification(GalnetixNote.SAVE_CARD_LIST_PN, new CategoryListProxy.CategoryInfo(category.categoryInfo.CategoryId, page, lockId));
            }
        }

        private static Page Slice(IList<ContentItemVO> all, int page)
        {
            List<ContentItemVO> items = new List<ContentItemVO>();
            int count = all == null ? 0 : all.Count;
            // The index range is [(page-1)*4, page*4) cut to the list: with 10 items, page 2 gives
            // 4..7 and page 3 gives 8..9; page 0 or below gives nothing because the start index is
            // negative.
            for (int i = (page - 1) * PAGE_SIZE; i >= 0 && i < count && i < page * PAGE_SIZE; i++)
            {
                items.Add(all[i]);
            }
            // total is the full list length, not the slice length, so the page count covers every
            // item.
            return new Page(items, count);
        }

        private struct Page
        {
            public IList<ContentItemVO> items;
            public int total;

            public Page(IList<ContentItemVO> items, int total)
            {
                // A null list becomes empty, so Items is never set to null.
                this.items = items ?? new List<ContentItemVO>();
                this.total = total;
            }
        }

        public void PlayPreviousCard(ContentItemVO current)
        {
            PlayNeighbour(current, -1);
        }

        public void PlayNextCard(ContentItemVO current)
        {
            PlayNeighbour(current, 1);
        }

        /// <summary>
        /// Local videos: the neighbour in the local list, or a toast and the current one again at
        /// either end. Others: the server's recommendation.
        /// </summary>
        private void PlayNeighbour(ContentItemVO current, int step)
        {
            if (step < 0)
            {
                // "previous" plays at once, without the next-video countdown
                GalneTixPlayerManager.AUTO_PLAY_NEXT_VIDEO = false;
            }

            if (current.isLocalVideo)
            {
                List<ContentItemVO> locals = GalnetixLocalVideosManager.Instance.GetLocalVideos();
                // FindIndex gives -1 when the current video is not in the list, so step 1 then
                // yields index 0, the first local video, and step -1 yields -2, which falls into
                // the end-of-list branch.
                int index = locals.FindIndex(item => item.videoID == current.videoID) + step;
                if (index >= 0 && index < locals.Count)
                {
                    SendNotification(GalnetixNote.START_PLAY_VIDEO, locals[index]);
                }
                else
                {
                    GalnetixToast.Show(GalnetixToast.TOAST_LOCAL_VIDEO_END);
                    // CURRENT_VIDEO goes out on every path that doesn't start another video, here
                    // and in both server callbacks below.
                    SendNotification(GalnetixNote.CURRENT_VIDEO);
                }
                return;
            }

            OnRequestDone done = (string msg) =>
            {
                ContentItemVO item = Parse<ContentItemVO>(msg);
                if (item != null)
                {
                    SendNotification(GalnetixNote.START_PLAY_VIDEO, item);
                }
                else
                {
                    SendNotification(GalnetixNote.CURRENT_VIDEO);
                }
            };
            OnRequestError fail = (string error) =>
            {
                OnError(error);
                SendNotification(GalnetixNote.CURRENT_VIDEO);
            };

            CurrentCategoryInfo category = GalnetixDataManager.currentActiveCategory;
            // -1 is sent when neither a locker nor an album category is in use, or when no
            // category is loaded.
            int categoryId = -1;
            if ((GalnetixDataManager.useLockerCategory || GalnetixDataManager.useAlbumCategory) && category != null && category.categoryInfo != null)
            {
                categoryId = category.categoryInfo.CategoryId;
            }
            if (step > 0)
            {
                HttpAPIManager.GetNextVideo(categoryId, current.videoID, PagePlayVideo.entryVideoId, done, fail);
            }
            else
            {
                HttpAPIManager.GetPreviousVideo(categoryId, current.videoID, PagePlayVideo.entryVideoId, done, fail);
            }
        }

        // the server's DES-encrypted {code, msg, result}; null unless code is 1
        private static T Parse<T>(string msg) where T : class
        {
            // The reply is decrypted before JSON mapping.
            HttpResponseWithResult<T> response = JsonMapper.ToObject<HttpResponseWithResult<T>>(HttpAPIManager.DesDecryptFromServer(msg));
            if (response == null || response.code != 1)
            {
                Debug.LogError("CardListProxy: " + (response == null ? "no reply" : response.code + " " + response.msg));
                return null;
            }
            return response.result;
        }

        private static void OnError(string error)
        {
            Debug.LogError("CardListProxy: " + error);
        }
    }
}
