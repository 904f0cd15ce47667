using PJLinkNetUt2.depend;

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
