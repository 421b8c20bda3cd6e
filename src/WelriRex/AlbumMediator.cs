/*
 * Mediator for the album panel. It forwards the panel's back event to OnPageBack, passes album
 * content to the panel for refresh, and shows or hides the panel on request. It declares no
 * notification interests, so it reacts only to direct calls from other code.
 */
using PureMVC.Interfaces;
using UnityEngine;
using WelriRex;
using System;
using System.Collections.Generic;

namespace WelriRex
{
    public class AlbumMediator : PureMVC.Patterns.Mediator, PureMVC.Interfaces.IMediator, PureMVC.Interfaces.INotifier
    {
        new public const string NAME = "AlbumMediator";

        public Action OnPageBack;

        private CardListProxy menuProxy;

        private CardListPanel _cardPanel;
        private AlbumPanel _albumPanel;

        public AlbumMediator(CardListPanel cardlistView, AlbumPanel albumView)
            : base(NAME, albumView)
        {
            _cardPanel = cardlistView;
            _albumPanel = albumView;
            // The panel's back event is passed on only when something has subscribed to
            // OnPageBack; with no subscriber the click is ignored.
            _albumPanel.OnBack += () =>
            {
                if (OnPageBack != null)
                {
                    OnPageBack();
                }
            };
        }

        private CardListPanel ViewCardPanel
        {
            get
            {
                return _cardPanel;
            }
        }

        private AlbumPanel ViewAlbumPanel
        {
            get
            {
                return _albumPanel;
            }
        }

        public void RefreshCategoryData(ContentItemVO data)
        {
            // A null item is ignored, and the panel keeps showing its previous content.
            if (data != null)
            {
                ViewAlbumPanel.Refresh(data);
            }
        }

        public void ShowAlbumPanel()
        {
            ViewAlbumPanel.Show();
        }

        public void HideAlbumPanel()
        {
            ViewAlbumPanel.Hide();
        }

        // Called when the Mediator is registered
        public override void OnRegister()
        {
            base.OnRegister();
            menuProxy = Facade.RetrieveProxy(CardListProxy.NAME) as CardListProxy;
            // Hidden on registration, so the album panel stays off screen until ShowAlbumPanel is
            // called.
            ViewAlbumPanel.Hide();
        }

        //Mediator通知关心的通知消息 用户得到响应
        override public System.Collections.Generic.IEnumerable<string> ListNotificationInterests
        {
            get
            {
                // The list is empty, so the framework routes no notifications to this mediator.
                // Anything that does reach HandleNotification falls to the default branch and logs
                // an error.
                List<string> list = new List<string>();

                return list;
            }
        }

        // Handle all notifications this Mediator is interested in.
        override public void HandleNotification(PureMVC.Interfaces.INotification note)
        {
            switch (note.Name)
            {
                default:
                    Debug.LogError("AlbumMediator.HandleNotification no case " + note.Name);
                    break;
            }
        }

    }
}
