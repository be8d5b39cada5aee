/// <summary>
/// Defines integer-backed enumerations used across the game: audio channels, awards, bowls, camera,
/// coin, game and GUI states, and status and result codes for platform services, dialogs and
/// purchases. Each type is a standalone set of named constants with no methods. Values are stored
/// as int, so default(T) is whichever member equals 0, or an unnamed 0 when no member does. Several
/// enums give one number more than one name, and several pairs use the same names with different
/// numbers, so converting between them through int casts maps by number, not by name. The
/// AnimationOrTween namespace holds three small enums for playback direction and for enable and
/// disable conditions.
/// </summary>
public enum AudioType
{
    Ambient = 0,
    Voices = 1,
    Music = 2,
    BowlsAR = 3,
    BowlsZH = 4,
    Effects = 5
}

public enum AwardType
{
    PlayTimeTotal = 0,
    PerfectThrowIns = 1,
    HighscoreAR = 2,
    StageAR = 3,
    MultiplierHold = 4,
    ReputationRecover = 5,
    Multiplier = 6,
    GamesPlayed = 7,
    HighscoreZH = 8,
    StageZH = 9,
    FreeLook = 10,
    ThrowIns = 11
}

public enum BowlType
{
    Talerbecken1 = 0,
    Talerbecken2 = 1,
    Talerbecken3 = 2,
    Salatsieb = 3,
    Dinosaurier = 4,
    Keramik = 5
}

public enum CameraState
{
    Unlocked = 0,
    Locked = 1,
    FreeLook = 2
}

/// <summary>
/// A new coin starts as Spin, the default value 0. Undefined shares that value: a coin that can
/// still be grabbed.
/// </summary>
public enum CoinState
{
    /// <summary>
    /// Because Undefined has the same value, a switch cannot have case labels for both, and
    /// ToString on 0 returns one of the two names with no guarantee of which.
    /// </summary>
    Spin = 0,
    Init = 1,
    Rollin = 2,
    Inactive = 3,
    Undefined = 0
}

public enum GK_TurnBasedMatchStatus
{
    Unknown = 0,
    Open = 1,
    Ended = 2,
    Matching = 3
}

public enum GK_TurnBasedParticipantStatus
{
    Unknown = 0,
    Invited = 1,
    Declined = 2,
    Matching = 3,
    Active = 4,
    Done = 5
}

public enum GPAchievementState
{
    STATE_UNLOCKED = 0,
    STATE_REVEALED = 1,
    STATE_HIDDEN = 2
}

public enum GPAchievementType
{
    TYPE_STANDARD = 0,
    TYPE_INCREMENTAL = 1
}

public enum GPBoardTimeSpan
{
    /// <summary>
    /// Members are declared in descending order, but the explicit numbers decide the values, so
    /// default(GPBoardTimeSpan) is TODAY, not ALL_TIME.
    /// </summary>
    ALL_TIME = 2,
    WEEK = 1,
    TODAY = 0
}

public enum GPCollectionType
{
    GLOBAL = 0,
    FRIENDS = 1
}

public enum GPConnectionState
{
    STATE_UNCONFIGURED = 0,
    STATE_DISCONNECTED = 1,
    STATE_CONNECTING = 2,
    STATE_CONNECTED = 3
}

public enum GPGameRequestType
{
    /// <summary>
    /// Numbering starts at 1, so default(GPGameRequestType) is 0, a value with no name; the same
    /// holds for GP_QuestState and IOSDateTimePickerMode.
    /// </summary>
    TYPE_GIFT = 1,
    TYPE_WISH = 2
}

public enum GPLogLevel
{
    VERBOSE = 0,
    INFO = 1,
    WARNING = 2,
    ERROR = 3
}

public enum GP_AppStateStatusCodes
{
    STATUS_OK = 0,
    STATUS_INTERNAL_ERROR = 1,
    STATUS_CLIENT_RECONNECT_REQUIRED = 2,
    STATUS_NETWORK_ERROR_STALE_DATA = 3,
    STATUS_NETWORK_ERROR_NO_DATA = 4,
    STATUS_NETWORK_ERROR_OPERATION_DEFERRED = 5,
    STATUS_NETWORK_ERROR_OPERATION_FAILED = 6,
    STATUS_DEVELOPER_ERROR = 7,
    /// <summary>
    /// The numbering jumps from 7 to 14 and from 15 to 2000; casting an unlisted int such as 8
    /// still compiles and runs, but Enum.IsDefined returns false for it.
    /// </summary>
    STATUS_INTERRUPTED = 14,
    STATUS_TIMEOUT = 15,
    STATUS_WRITE_OUT_OF_DATE_VERSION = 2000,
    STATUS_WRITE_SIZE_EXCEEDED = 2001,
    STATUS_STATE_KEY_NOT_FOUND = 2002,
    STATUS_STATE_KEY_LIMIT_EXCEEDED = 2003
}

public enum GP_GamesActivityResultCodes
{
    /// <summary>
    /// Success is -1 and 0 is RESULT_CANCELED, so an unset field of this type reads as canceled.
    /// </summary>
    RESULT_OK = -1,
    RESULT_CANCELED = 0,
    RESULT_FIRST_USER = 1,
    RESULT_RECONNECT_REQUIRED = 10001,
    RESULT_SIGN_IN_FAILED = 10002,
    RESULT_LICENSE_FAILED = 10003,
    RESULT_APP_MISCONFIGURED = 10004,
    RESULT_LEFT_ROOM = 10005,
    RESULT_NETWORK_FAILURE = 10006,
    RESULT_SEND_REQUEST_FAILED = 10007,
    RESULT_INVALID_ROOM = 10008
}

public enum GP_InvitationType
{
    INVITATION_TYPE_REAL_TIME = 0,
    INVITATION_TYPE_TURN_BASED = 1
}

public enum GP_QuestSortOrder
{
    SORT_ORDER_RECENTLY_UPDATED_FIRST = 0,
    SORT_ORDER_ENDING_SOON_FIRST = 1
}

public enum GP_QuestState
{
    STATE_UPCOMING = 1,
    STATE_OPEN = 2,
    STATE_ACCEPTED = 3,
    STATE_COMPLETED = 4,
    STATE_EXPIRED = 5,
    STATE_FAILED = 6
}

public enum GP_RTM_MessageType
{
    /// <summary>
    /// GP_RTM_MessageType and GP_RTM_PackageType share this numbering, so an int cast turns
    /// Reliable into RELIABLE and Unreliable into UNRELIABLE.
    /// </summary>
    Reliable = 0,
    Unreliable = 1
}

public enum GP_RTM_PackageType
{
    RELIABLE = 0,
    UNRELIABLE = 1
}

public enum GP_RTM_ParticipantStatus
{
    STATUS_NOT_INVITED_YET = 0,
    STATUS_INVITED = 1,
    STATUS_JOINED = 2,
    STATUS_DECLINED = 3,
    STATUS_LEFT = 4,
    STATUS_FINISHED = 5,
    STATUS_UNRESPONSIVE = 6
}

public enum GP_RTM_RoomStatus
{
    /// <summary>
    /// This is the only negative member; inviting is 0, so default(GP_RTM_RoomStatus) is
    /// ROOM_STATUS_INVITING.
    /// </summary>
    ROOM_VARIANT_DEFAULT = -1,
    ROOM_STATUS_INVITING = 0,
    ROOM_STATUS_AUTO_MATCHING = 1,
    ROOM_STATUS_CONNECTING = 2,
    ROOM_STATUS_ACTIVE = 3
}

public enum GP_TBM_MatchStatus
{
    MATCH_STATUS_AUTO_MATCHING = 0,
    MATCH_STATUS_ACTIVE = 1,
    MATCH_STATUS_COMPLETE = 2,
    MATCH_STATUS_EXPIRED = 3,
    MATCH_STATUS_CANCELED = 4
}

public enum GP_TBM_MatchTurnStatus
{
    MATCH_TURN_STATUS_INVITED = 0,
    MATCH_TURN_STATUS_MY_TURN = 1,
    MATCH_TURN_STATUS_THEIR_TURN = 2,
    MATCH_TURN_STATUS_COMPLETE = 3
}

public enum GP_TBM_MatchesSortOrder
{
    SORT_ORDER_MOST_RECENT_FIRST = 0,
    SORT_ORDER_SOCIAL_AGGREGATION = 1
}

public enum GUIState
{
    /// <summary>
    /// GUIState numbers differ from UIType and GameState: GUIState.Scoreboard is 8 while
    /// UIType.Scoreboard is 2, and GUIState.InitCoin is 3 while GameState.InitCoin is 2, so int
    /// casts between these types do not keep the meaning.
    /// </summary>
    Undefinied = 0,
    Headphones = 1,
    Mainmenu = 2,
    InitCoin = 3,
    Info = 4,
    Talerschwinger = 5,
    Impressum = 6,
    Options = 7,
    Scoreboard = 8,
    About = 9,
    Game = 10,
    Countdown = 11,
    Introductions = 12,
    Pause = 13,
    GameOver = 14,
    InitStage = 15,
    InGameHelp = 16,
    Exhibition = 17,
    AppLogo = 18,
    LoadingScreen = 19,
    Legal = 20
}

/// <summary>
/// Global and None share Undefined's value: the "any mode" of grid controllers and collections.
/// </summary>
public enum GameMode
{
    /// <summary>
    /// With three names on 0, GameMode.Global == GameMode.None is true, and a switch may label that
    /// value only once.
    /// </summary>
    Undefined = 0,
    Global = 0,
    None = 0,
    ZH = 1,
    AR = 2
}

/// <summary>
/// Splash, Intro and ResetScene share Undefined's value: the menu state, which the game sets as
/// Undefined.
/// </summary>
public enum GameState
{
    /// <summary>
    /// Four names share 0, so testing a state against Splash, Intro or ResetScene is the same test
    /// as against Undefined.
    /// </summary>
    Undefined = 0,
    Splash = 0,
    Intro = 0,
    ResetScene = 0,
    InitScene = 1,
    InitCoin = 2,
    InitStage = 3,
    Running = 4,
    Pause = 5,
    GameOver = 6
}

public enum GoogleAnalyticsHitType
{
    PAGEVIEW = 0,
    APPVIEW = 1,
    EVENT = 2,
    TRANSACTION = 3,
    ITEM = 4,
    SOCIAL = 5,
    EXCEPTION = 6,
    TIMING = 7,
    SCREENVIEW = 8
}

public enum GoogleGender
{
    Unknown = 0,
    Male = 1,
    Female = 2
}

public enum GooglePurchaseState
{
    PURCHASED = 0,
    CANCELED = 1,
    REFUNDED = 2
}

public enum HighscoreType
{
    Undefined = 0,
    Local = 1,
    Online = 2
}

public enum IOSDateTimePickerMode
{
    Time = 1,
    Date = 2,
    DateAndTime = 3,
    CountdownTimer = 4
}

public enum IOSDialogResult
{
    /// <summary>
    /// The first five names and numbers match WP8DialogResult and MNDialogResult; MNDialogResult
    /// adds CLOSED as 5.
    /// </summary>
    YES = 0,
    NO = 1,
    RATED = 2,
    REMIND = 3,
    DECLINED = 4
}

public enum IOSGalleryLoadImageFormat
{
    PNG = 0,
    JPEG = 1
}

public enum ISN_ImageSource
{
    Library = 0,
    Album = 1,
    Camera = 2
}

public enum InAppPurchaseState
{
    Purchased = 0,
    Failed = 1,
    Deferred = 2,
    Restored = 3
}

public enum MNDialogResult
{
    YES = 0,
    NO = 1,
    RATED = 2,
    REMIND = 3,
    DECLINED = 4,
    CLOSED = 5
}

public enum MP_MusicPlaybackState
{
    Stopped = 0,
    Playing = 1,
    Paused = 2,
    MPMInterrupted = 3,
    SeekingForward = 4,
    SeekingBackward = 5
}

public enum MP_MusicRepeatMode
{
    Default = 0,
    None = 1,
    One = 2,
    All = 3
}

public enum MP_MusicShuffleMode
{
    Default = 0,
    Off = 1,
    Songs = 2,
    Albums = 3
}

public enum MouseCursorState
{
    Undefined = 0,
    Default = 1,
    Hand = 2,
    Grabbed = 3
}

public enum PlatformType
{
    Undefined = 0,
    Mobile = 1,
    Tablet = 2
}

public enum ScreenPosition
{
    /// <summary>
    /// Values form a 3x3 grid read row by row, value = row * 3 + column: LowerRight is 2 * 3 + 2 =
    /// 8, and value / 3 and value % 3 give back row and column.
    /// </summary>
    UpperLeft = 0,
    UpperMiddle = 1,
    UpperRight = 2,
    Left = 3,
    Middle = 4,
    Right = 5,
    LowerLeft = 6,
    LowerMiddle = 7,
    LowerRight = 8
}

public enum ScreenType
{
    SD = 0,
    HD = 1,
    UNKNOWN = 2
}

public enum SpringPanelDirection
{
    Up = 0,
    Down = 1,
    Left = 2,
    Right = 3
}

public enum StatsType
{
    /// <summary>
    /// Some names also appear in AwardType with other numbers: GamesPlayed is 0 here and 7 in
    /// AwardType.
    /// </summary>
    GamesPlayed = 0,
    GamesPlayedEasy = 1,
    GamesPlayedHard = 2,
    ThrowIns = 3,
    PerfectThrowIns = 4,
    FailedThrowIns = 5,
    RingTimeTotalSeconds = 6,
    RingTimeBestSeconds = 7,
    HighscoreEasy = 8,
    HighscoreHard = 9,
    PlayTimeTotalSeconds = 10,
    AwardsUnlocked = 11,
    BowlsUnlocked = 12
}

public enum UIType
{
    Undefined = 0,
    Start = 1,
    Scoreboard = 2,
    Info = 3,
    Game = 4,
    Loader = 5,
    Statistics = 6,
    Awards = 7,
    GameOver = 8,
    TalerschwingenSub = 9,
    ImpressumSub = 10,
    Help = 11,
    Help1 = 12,
    Help2 = 13,
    Help3 = 14,
    Help4 = 15,
    Help5 = 16,
    BowlSelection = 17,
    Legal = 18,
    AwardsSub = 19,
    StatisticsSub = 20,
    Background = 21,
    Intro = 22,
    AwardsUnlocked = 23,
    BowlsUnlocked = 24,
    Blackboard = 25
}

public enum UM_CollectionType
{
    /// <summary>
    /// Numbered the other way from GPCollectionType, where GLOBAL is 0, so casting
    /// GPCollectionType.GLOBAL through int to UM_CollectionType gives FRIENDS.
    /// </summary>
    GLOBAL = 1,
    FRIENDS = 0
}

public enum UM_ConnectionState
{
    UNDEFINED = 0,
    CONNECTING = 1,
    CONNECTED = 2,
    DISCONNECTED = 3
}

public enum UM_IOSAdEngineOprions
{
    iAdAppNetwork = 0,
    GoogleMobileAd = 1
}

public enum UM_TimeSpan
{
    /// <summary>
    /// Same numbers as GPBoardTimeSpan, so an int cast maps each span to its same-named member.
    /// </summary>
    ALL_TIME = 2,
    WEEK = 1,
    TODAY = 0
}

public enum UM_WP8AdEngineOprions
{
    GoogleMobileAd = 0
}

public enum WP8DialogResult
{
    YES = 0,
    NO = 1,
    RATED = 2,
    REMIND = 3,
    DECLINED = 4
}

public enum WP8PurchaseCodes
{
    SUCCSES = 0,
    CANCELED = 1,
    ERROR = 2,
    PURCHASED = 3
}

public enum WP8PurchaseProductType
{
    Consumable = 0,
    Durable = 1
}

public enum iAdGravity
{
    TOP = 0,
    BOTTOM = 1
}

namespace AnimationOrTween
{
    public enum Direction
    {
        /// <summary>
        /// The values are signs: (int)Direction gives -1, 0 or 1, and Reverse and Forward equal
        /// DisableAfterReverse and DisableAfterForward by number.
        /// </summary>
        Reverse = -1,
        Toggle = 0,
        Forward = 1
    }

    public enum DisableCondition
    {
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1
    }

    public enum EnableCondition
    {
        /// <summary>
        /// DoNothing is 0, so an unset EnableCondition field means DoNothing.
        /// </summary>
        DoNothing = 0,
        EnableThenPlay = 1
    }
}
