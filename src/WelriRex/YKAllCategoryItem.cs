/*
 * Shows one content entry in a category list as a gaze-selectable icon and name. updateItem stores
 * the content and its id and loads the icon through the image cache. Gaze over and out brighten
 * and dim the name, and a click passes the id to OnClick and reports the channel name. Start wires
 * these handlers, so ItemButton must already be assigned by then.
 */
using UnityEngine;
using UnityEngine.UI;
using GalnetixUtility;
using System;
using VRStandardAssets.Utils;

namespace WelriRex
{
    public class YKAllCategoryItem : YKUIParent
    {
        public VRInteractiveItem ItemButton;

        public RawImage ItemIcon;
        public Text ItemName;

        public Action<int> OnClick;

        private ContentItemVO Item;
        private int ItemId;

        void Start()
        {
            ItemButton.OnClick += OnItemClick;
            ItemButton.OnOver += OnOver;
            ItemButton.OnOut += OnOut;
        }

        void Update()
        {
            
        }
	        
        public void updateItem(ContentItemVO content, int itemId)
        {
            Item = content;
            ItemId = itemId;
            ItemName.text = content.name;
            if (content.icon != null && content.icon.Length > 0)
            {
                SingletonMono<GalnetixImageCacheManager>.Instance.LoadImageTextureFromCache(content.icon, ItemId, (tex, requestId) =>
                {
                    // The item id doubles as the request id. A texture that arrives after
                    // updateItem has moved on to another id is destroyed instead of shown.
                    if (requestId != ItemId)
                    {
                        Destroy(tex);
                        return;
                    }
                    if (ItemIcon.texture != null)
                    {
                        Destroy(ItemIcon.texture);
                    }
                    ItemIcon.texture = tex;
                    ItemIcon.color = new Color(1, 1, 1, 1);
                });
            }
            else
            {
                // With no icon URL, the icon is made fully transparent instead of showing an old
                // or empty texture.
                ItemIcon.color = new Color(1, 1, 1, 0);
            }
        }

        private void OnOver()
        {
            ItemName.color = new Color(1, 1, 1, 1);
        }

        private void OnOut()
        {
            ItemName.color = new Color(1, 1, 1, 0.7f);
        }

        private void OnItemClick()
        {
            if (OnClick != null)
            {
                // The report is sent only when a listener is set, after it has handled the id.
                OnClick(ItemId);
                GalnetixReportManager.ReportkoovrChannelClick(Item.name);
            }
        }
    }
}
