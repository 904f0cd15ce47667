
namespace PJData
{
    public enum GAIN_SUBCAT : byte
    {
        GSUB_NONE = 0,
        /// <summary>
        /// GSUB_NONE and GSUB_VOLUME_VOLUME share 0, so a zero value cannot tell them apart.
        /// </summary>
        GSUB_VOLUME_VOLUME = 0,
        GSUB_VOLUME_BASS = 1,
        GSUB_VOLUME_TREBLE = 2,
        GSUB_VOLUME_BALANCE = 3
    };

    public enum GAIN_ID : byte
    {
        GID_BRIGHTNESS =0,
        /// <summary>
        /// Each later member counts up by one, so inserting a member shifts every value after it.
        /// </summary>
        GID_CONTRAST,
        GID_SHARPNESS,
        GID_BLACKLEVEL,
        GID_HUE,
        GID_COLOR,
        GID_COLORTEMP,
        GID_VOLUME,

        GID_HPARTNUM,
        GID_VPARTNUM,
        GID_POSITION,
        GID_TILECOMP,
        GID_ENABLE,
        GID_POWERLAMP,
        GID_GROUPID,
    };
}

namespace PJData
{
    // Status values the projector and COfflineProjector keep in the m_Last* fields.
    public enum OFF_ON { OFF = 0, ON = 1 };
    public enum OFF_ON_GROUP { OFF_GROUP = 0 };
    public enum POWER_OFFON { POWER_ON = 1 };
    public enum RUNNING { OFF = 0, RUNNING = 1 };
    public enum RUNNING_STS { RUNNING = 1 };
    /// <summary>
    /// Constants, not an enum, because callers compare them with the int m_LastRunningState.
    /// </summary>
    public static class RUNNING_STATE { public const int RS_NOT_RUNNING = 0; }
    public enum GAIN_SENDSTS { GET_GAIN = 1 };
    public enum INPUT_SIGNAL { NO_SIGNAL = 0 };
    public enum INPUT_SIGNAL_COM { INPUT_SIGNAL_NONE = 0 };
    public enum TERMINAL_COMINPUT { INPUT_COM1 = 1 };
    public enum FAN_CTRL { NORMAL_FAN = 0 };
    public enum PICTURE_MODE { PICTURE_DYNAMIC = 2 };
    public enum SIZE { NORMAL = 0 };
    // 9 = not shown ("---"), as CProjectorDataThread tests the lamp 2 and filter types.
    public enum LAMP2_TYPE { LAMP2_NODEFINE = 9 };
    public enum FILTER_TYPE { FILTER_NOUSE = 9 };

    // Gain ranges of the X/P series offline projector.
    public enum BRIGHTNESS_VALUE { BRIGHTNESS_MIN = 0, BRIGHTNESS_MAX = 63 };
    public enum CONTRAST_VALUE { CONTRAST_MIN = 0, CONTRAST_MAX = 63 };
    public enum SHARPNESS_VALUE { SHARPNESS_MIN = 0, SHARPNESS_MAX = 63 };
    public enum BLACKLEVEL_VALUE { BLACKLEVEL_MIN = 0, BLACKLEVEL_MAX = 63 };
    public enum HUE_VALUE { HUE_MIN = 0, HUE_MAX = 63 };
    public enum COLOUR_VALUE { COLOUR_MIN = 0, COLOUR_MAX = 63 };
    public enum COLORTEMP_VALUE { COLORTEMP_MIN = 0, COLORTEMP_MAX = 63 };
    public enum TILEPARTNUM_VALUE { TILEPARTNUM_MIN = 1, TILEPARTNUM_MAX = 5 };
    public enum POSITION_VALUE { POSITION_MIN = 1, POSITION_MAX = 25 };
    public enum TILECOMPARE_VALUE { TILECOMPARE_MIN = 0, TILECOMPARE_MAX = 1 };
    public enum ENABLE_VALUE { ENABLE_MIN = 0, ENABLE_MAX = 1 };
    public enum GROUPID_VALUE { GROUPID_MIN = 0, GROUPID_MAX = 1023 };

    // Error codes, the PjException.ErrorCode values the thread uses in the same places.
    public enum Errors
    {
        ERR_READ_PJ = -402,                     // RECEIVEDCMDERROR
        ERR_PARAMETER_STATUS = -501,            // PDRESULTERROR
        ERR_PARAMETER_STATUS_LAMPOFF = -503,    // PDRESULTNOTSUPPORTED
    };

    // Bytes of the profile model code (CProfile.Model / Type / Year), numbered as
    // CProjectorData.PJ_MODEL and PJ_MODEL_YEAR (1999 = 0).
    public enum DProjectorIndexNo { PJ_MODEL_PA = 19 };
    public enum DProjectorTypeNo { PJ_TYPE_NORMAL = 0, PJ_TYPE_EXT = 1 };
    public enum DProjectorYearNo { PJ_YEAR_07 = 8, PJ_YEAR_13 = 14, PJ_YEAR_16 = 17 };
}
