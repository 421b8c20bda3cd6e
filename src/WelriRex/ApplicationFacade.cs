/*
 * Sets up the PureMVC facade: a singleton that maps the card-list and category notifications to
 * commands, and a Startup step that registers the two proxies and one mediator per panel found
 * under the instantiated Screens object. Panels are looked up by component type, and also by
 * GameObject name where several share a type. The three card-list panels each get their own list
 * mediator, and two of them are also handed to the album and mine mediators. Startup needs
 * Screens(Clone) to exist already, since every lookup starts from it.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

namespace WelriRex
{
    public class ApplicationFacade : Facade
    {
        /// <summary>
        /// Each constant equals the GalnetixNote value of the same name, so a notification sent
        /// under either name reaches the same handlers.
        /// </summary>
        public const string UPDATE_CATEGORY_LIST = GalnetixNote.UPDATE_CATEGORY_LIST;
        public const string LOAD_CARD_LIST = GalnetixNote.LOAD_CARD_LIST;
        public const string REFRESH_CARD_LIST = GalnetixNote.REFRESH_CARD_LIST;
        public const string LOAD_CARD_PREVIOUS_PAGE = GalnetixNote.LOAD_CARD_PREVIOUS_PAGE;
        public const string LOAD_CARD_NEXT_PAGE = GalnetixNote.LOAD_CARD_NEXT_PAGE;
        public const string LOAD_CARD_BY_NUM = GalnetixNote.LOAD_CARD_BY_NUM;
        public const string SAVE_CARD_LIST_PN = GalnetixNote.SAVE_CARD_LIST_PN;
        public const string OPEN_HOME_LOCKER = GalnetixNote.OPEN_HOME_LOCKER;
        public const string REPORT_VODVV = GalnetixNote.REPORT_VODVV;
        public const string REPORT_PLAYTIME = GalnetixNote.REPORT_PLAYTIME;
        public const string SHOW_LIVE_HOUSE_ENTRY = GalnetixNote.SHOW_LIVE_HOUSE_ENTRY;
        public const string INPUT_BACK = GalnetixNote.INPUT_BACK;
        public const string INPUT_SLIDE_LEFT = GalnetixNote.INPUT_SLIDE_LEFT;
        public const string INPUT_SLIDE_RIGHT = GalnetixNote.INPUT_SLIDE_RIGHT;
        public const string INPUT_SLIDE_UP = GalnetixNote.INPUT_SLIDE_UP;
        public const string INPUT_SLIDE_DOWN = GalnetixNote.INPUT_SLIDE_DOWN;
        public const string INPUT_LONG_SLIDE_LEFT = GalnetixNote.INPUT_LONG_SLIDE_LEFT;
        public const string INPUT_LONG_SLIDE_RIGHT = GalnetixNote.INPUT_LONG_SLIDE_RIGHT;
        public const string INPUT_LONG_SLIDE_UP = GalnetixNote.INPUT_LONG_SLIDE_UP;
        public const string INPUT_LONG_SLIDE_DOWN = GalnetixNote.INPUT_LONG_SLIDE_DOWN;
        public const string INPUT_LONG_LR_CANCEL = GalnetixNote.INPUT_LONG_LR_CANCEL;
        public const string INPUT_LONG_UD_CANCEL = GalnetixNote.INPUT_LONG_UD_CANCEL;

        public new static IFacade Instance
        {
            get
            {
                // The base Facade's m_instance may hold a plain Facade, so the type test makes
                // sure this subclass is the one built; the test repeats inside the lock so two
                // threads can't both construct it. The base Facade constructor stores the new
                // object in m_instance, so the result of new is not kept here.
                if (!(m_instance is ApplicationFacade))
                {
                    lock (m_staticSyncRoot)
                    {
                        if (!(m_instance is ApplicationFacade))
                        {
                            new ApplicationFacade();
                        }
                    }
                }
                return m_instance;
            }
        }

        protected override void InitializeController()
        {
            // The base call comes first so the controller exists before commands are registered.
            // LOAD_CATEGORY_LIST is taken from GalnetixNote directly, as no constant in this class
            // mirrors it.
            base.InitializeController();
            RegisterCommand(GalnetixNote.LOAD_CATEGORY_LIST, typeof(LoadCategoryListCommand));
            RegisterCommand(LOAD_CARD_LIST, typeof(LoadCardListCommand));
            RegisterCommand(LOAD_CARD_NEXT_PAGE, typeof(LoadCardNextPageCommand));
            RegisterCommand(LOAD_CARD_PREVIOUS_PAGE, typeof(LoadCardPreviousPageCommand));
            RegisterCommand(LOAD_CARD_BY_NUM, typeof(LoadCardByNumCommand));
        }

        /// <summary>
        /// Registers the proxies and the mediators over the panels of the instantiated Screens
        /// view, shows the home page and asks for the newest live house.
        /// </summary>
        public void Startup()
        {
            // Clears the cached pages and the stack first, so a restart doesn't keep pages built
            // for the previous views.
            WelriRexPage.Reset();

            // Proxies go in before any mediator, so a mediator's registration hooks can already
            // find them.
            RegisterProxy(new CategoryListProxy());
            RegisterProxy(new CardListProxy());

            // GameObject.Find matches the exact name among active objects only; if none exists,
            // screens is null and the Panel lookups below fail.
            GameObject screens = GameObject.Find("Screens(Clone)");

            // Three panels share the CardListPanel type, so they are told apart by GameObject
            // name.
            CardListPanel homeCards = Panel<CardListPanel>(screens, "HomeCardListPanel");
            CardListPanel subCards = Panel<CardListPanel>(screens, "SubCardListPanel");
            CardListPanel historyCards = Panel<CardListPanel>(screens, "HistoryCardListPanel");

            Register(new CategoryListMediator(Panel<CategoryListPanel>(screens), Panel<AllCategoriesPanel>(screens)));
            Register(new CardListMediator(homeCards, CardListMediator.NAME_HOME));
            Register(new CardListMediator(subCards, CardListMediator.NAME_SUBLIST));
            Register(new CardListMediator(historyCards, CardListMediator.NAME_HISTORY));
            Register(new LiveHousePanelMediator(Panel<LiveHouseEntryPanel>(screens)));
            Register(new TabListMediator(Panel<TabPanel>(screens)));
            Register(new BannerMediator(Panel<BannerPanel>(screens)));
            // subCards and historyCards each serve two mediators: their list mediator above and
            // the album or mine mediator here.
            Register(new AlbumMediator(subCards, Panel<AlbumPanel>(screens)));
            Register(new MineMediator(historyCards, Panel<MinePanel>(screens)));
            Register(new LoginMediator(Panel<LoginPanel>(screens)));
            Register(new PlayVideoMediator(Panel<PlayVideoPanel>(screens)));
            // Three VideoControlPlayPanel instances, picked by name and passed in the order 360,
            // movie, local.
            Register(new VideoControlPanelMediator(
                Panel<VideoControlPlayPanel>(screens, "VideoControlPlayPanel360"),
                Panel<VideoControlPlayPanel>(screens, "VideoControlPlayPanelMovie"),
                Panel<VideoControlPlayPanel>(screens, "VideoControlPlayPanelLocal")));
            Register(new WaitingRoomPanelMediator(Panel<WaitingRoomPanel>(screens)));

            // The home page is shown only after every mediator is registered, so notifications it
            // sends can reach them.
            WelriRexPage.ShowPage<PageHomeDiscovery>();
            SendNotification(GalnetixNote.LOAD_LIVE_HOUSE_DATA);
        }

        // a restart registers new mediators over the new views
        private void Register(IMediator mediator)
        {
            // PureMVC's RemoveMediator does nothing for an unknown name, so the first start and a
            // restart take the same path.
            RemoveMediator(mediator.MediatorName);
            RegisterMediator(mediator);
        }

        private static T Panel<T>(GameObject root, string name = null) where T : Component
        {
            // Inactive children are included (true); the first match in hierarchy order wins, and
            // with no name that is simply the first component of that type.
            foreach (T panel in root.GetComponentsInChildren<T>(true))
            {
                if (name == null || panel.gameObject.name == name)
                {
                    return panel;
                }
            }
            // With no match the caller gets null, and the mediator is constructed with a null
            // panel.
            Debug.LogError("ApplicationFacade: no " + typeof(T).Name + " " + name + " in Screens");
            return null;
        }
    }
}
