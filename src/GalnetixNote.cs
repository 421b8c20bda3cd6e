/// <summary>
/// Holds the notification names sent through the PureMVC facade. Each is a string constant equal to
/// its own identifier, so a sender and a receiver match only when they use the same constant. The
/// names cover app start, category and card lists, video playback and masks, input gestures, home
/// page sections, reporting, play controls, the live-house waiting room, background music, login
/// and the home banner. GalnetixApp sends the INPUT_ names plus SHOW_WAITING_ROOM and
/// SHOW_CONTROL_PLAY, and WaitingRoomPanelMediator listens for nine of these names.
/// </summary>
public class GalnetixNote {
    public const string APP_START = "APP_START";

    public const string UPDATE_CATEGORY_LIST = "UPDATE_CATEGORY_LIST";
    public const string LOAD_CATEGORY_LIST = "LOAD_CATEGORY_LIST";
	
    public const string LOAD_CARD_LIST = "LOAD_CARD_LIST";
    public const string REFRESH_CARD_LIST = "REFRESH_CARD_LIST";
    public const string LOAD_CARD_PREVIOUS_PAGE = "LOAD_CARD_PREVIOUS_PAGE";
    public const string LOAD_CARD_NEXT_PAGE = "LOAD_CARD_NEXT_PAGE";
    public const string LOAD_CARD_BY_NUM = "LOAD_CARD_BY_NUM";
    public const string SAVE_CARD_LIST_PN = "SAVE_CARD_LIST_PN";
    

    public const string START_PLAY_VIDEO = "START_PLAY_VIDEO";
    public const string START_PLAY_LIVEHOUSE = "START_PLAY_LIVEHOUSE";

    public const string HIDE_MAIN_UI  = "HIDE_MAIN_UI";
    public const string SHOW_MAIN_UI  = "SHOW_MAIN_UI";

    public const string HIDE_MAIN_SCENE = "HIDE_MAIN_SCENE";
    public const string SHOW_MAIN_SCENE = "SHOW_MAIN_SCENE";

    public const string END_PLAY_VIDEO = "END_PLAY_VIDEO";
    public const string STOP_VIDEO_IMMEDIATELY_AND_GOHOME = "STOP_VIDEO_IMMEDIATELY_AND_GOHOME";
    public const string STOP_VIDEO_AND_GOHOME = "STOP_VIDEO_AND_GOHOME";
    public const string PAUSE_VIDEO = "PAUSE_VIDEO";
    public const string RESUME_VIDEO = "RESUME_VIDEO";
    public const string NEXT_VIDEO = "NEXT_VIDEO";
    public const string CURRENT_VIDEO = "CURRENT_VIDEO";
	#region LIVE_HOUSE
    public const string LIVE_STATUS_OBSERVE = "LIVE_STATUS_OBSERVE";
    public const string LIVE_COUNT_DOWN = "LIVE_COUNT_DOWN";
    public const string LIVE_DURATION = "LIVE_DURATION";
    #endregion

    public const string SHOW_VIDEO_MASK = "SHOW_VIDEO_MASK";
    public const string HIDE_VIDEO_MASK = "HIDE_VIDEO_MASK";
    
    public const string RELOAD_VIDEO ="RELOAD_VIDEO";
    public const string LOCAL_VIDEO_DURATION = "LOCAL_VIDEO_DURATION";

    public const string INPUT_BACK = "INPUT_BACK";
    public const string INPUT_SLIDE_RIGHT = "INPUT_SLIDE_RIGHT";
    public const string INPUT_SLIDE_LEFT = "INPUT_SLIDE_LEFT";
    public const string INPUT_SLIDE_UP = "INPUT_SLIDE_UP";
    public const string INPUT_SLIDE_DOWN = "INPUT_SLIDE_DOWN";

    public const string INPUT_LONG_SLIDE_RIGHT = "INPUT_LONG_SLIDE_RIGHT";
    public const string INPUT_LONG_SLIDE_LEFT = "INPUT_LONG_SLIDE_LEFT";
    public const string INPUT_LONG_SLIDE_UP = "INPUT_LONG_SLIDE_UP";
    public const string INPUT_LONG_SLIDE_DOWN = "INPUT_LONG_SLIDE_DOWN";
    public const string INPUT_LONG_LR_CANCEL = "INPUT_LONG_LR_CANCEL";
    public const string INPUT_LONG_UD_CANCEL = "INPUT_LONG_UD_CANCEL";
    public const string INPUT_LONG_READY = "INPUT_LONG_READY";

    public const string PAGE_SHOW_HOME_BALL_AREA = "PAGE_SHOW_HOME_BALL_AREA";
    public const string PAGE_HIDE_HOME_BALL_AREA = "PAGE_HIDE_HOME_BALL_AREA";

    public const string PAGE_SHOW_HOME_ALBUM = "PAGE_SHOW_HOME_ALBUM";
    public const string PAGE_HIDE_HOME_ALBUM = "PAGE_HIDE_HOME_ALBUM";

    public const string PAGE_SHOW_VIDEO_SCENE = "PAGE_SHOW_VIDEO_SCENE";
    public const string PAGE_HIDE_VIDEO_SCENE = "PAGE_HIDE_VIDEO_SCENE";

    public const string REPORT_VODVV = "REPORT_VODVV";
    public const string REPORT_PLAYTIME = "REPORT_PLAYTIME";

    public const string SHOW_CONTROL_PLAY = "SHOW_CONTROL_PLAY";
    public const string SHOW_CONTROL_PLAY_FOR_GAZE = "SHOW_CONTROL_PLAY_FOR_GAZE";
    public const string HIDE_CONTROL_PLAY = "HIDE_CONTROL_PLAY";

	public const string SHOW_PLAY_VIDEO_MENU = "SHOW_PLAY_VIDEO_MENU";
	public const string HIDE_PLAY_VIDEO_MENU = "HIDE_PLAY_VIDEO_MENU";

	public const string SHOW_LIVE_HOUSE_ENTRY = "SHOW_LIVE_HOUSE_ENTRY";
	public const string HIDE_LIVE_HOUSE_ENTRY = "HIDE_LIVE_HOUSE_ENTRY";

    #region LIVE_HOUSE_PANEL
    public const string LOAD_LIVE_HOUSE_DATA = "LOAD_LIVE_HOUSE_DATA";
    public const string APPLICATION_PAUSE = "APPLICATION_PAUSE";
    public const string LIVE_HOUSE_STATUS_OBSERVE = "LIVE_HOUSE_STATUS_OBSERVE";
    public const string UPDATE_LIVE_HOUSE_INFO = "UPDATE_LIVE_HOUSE_INFO";
    public const string HIDE_WAITING_ROOM = "HIDE_WAITING_ROOM";  //等待室窗口
    public const string SHOW_WAITING_ROOM = "SHOW_WAITING_ROOM";
    #endregion

    public const string PLAY_BGM = "PLAY_BGM";
    public const string STOP_BGM_ANIMATION = "STOP_BGM_ANIMATION";
	public const string STOP_BGM_DIRECT = "STOP_BGM_DIRECT";

    #region User Login
    public const string USER_LOGIN = "USER_LOGIN";
	public const string USER_LOGOUT = "USER_LOGOUT";
	#endregion
	
    #region HOME_BANNER
    public const string LOAD_HOME_BANNER_DATA = "LOAD_HOME_BANNER_DATA";
    public const string SHOW_HOME_BANNER = "SHOW_HOME_BANNER";
    public const string HIDE_HOME_BANNER = "HIDE_HOME_BANNER";
    public const string OPEN_HOME_LOCKER = "OPEN_HOME_LOCKER";
    #endregion
}
