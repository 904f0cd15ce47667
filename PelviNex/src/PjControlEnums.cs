/* PJ制御コマンド定義ヘッダ */

namespace PelviNex
{
    #region PJ制御コマンドインデックス
    /// <summary>
    /// Indexes for projector control commands, numbered one after another from 0 to 41 with no
    /// gaps, so each value can index a per-command table.
    /// </summary>
    enum CMD_INDEX {
        /// <summary>
        /// Power on and power off take the two lowest indexes; the input, mute, gain and query
        /// commands follow from 2.
        /// </summary>
        CMD_POWER_ON               = 0,    /* 電源立ち上げ */
        CMD_POWER_OFF              = 1,    /* 電源切り */
        CMD_INPUT                  = 2,    /* 入力選択 */
        CMD_PICTURE_MUTE_ON        = 3,    /* 映像消去オン */
        CMD_PICTURE_MUTE_OFF       = 4,    /* 映像消去オフ */
        CMD_SOUND_MUTE_ON          = 5,    /* 音声消去オン */
        CMD_SOUND_MUTE_OFF         = 6,    /* 音声消去オフ */
        /// <summary>
        /// The ON value mutes the on-screen display, which turns the display off; the OFF value
        /// brings it back.
        /// </summary>
        CMD_OSD_MUTE_ON            = 7,    /* OSD表示オフ */
        CMD_OSD_MUTE_OFF           = 8,    /* OSD表示オン */
        CMD_GAIN                   = 9,    /* ゲイン */
        CMD_COMMON_DATA_REQ        = 10,    /* 共通データ取得 */
        CMD_GAIN_PARA_REQ          = 11,    /* ゲインパラメータ取得 */
        CMD_GAIN_PARA_REQ_2        = 12,    /* ゲインパラメータ取得2 */
        CMD_PJ_INFO_REQ            = 13,    /* PJ情報取得 */
        CMD_LAMP_INFO_REQ          = 14,    /* ランプ情報取得 */
        CMD_INPUT_HEAD_REQ         = 15,    /* 入力ヘッダ取得 */
        CMD_ERROR_REQ              = 16,    /* エラー状態取得 */
        /// <summary>
        /// Values 17 to 22 cover one logo transfer, from start, through info, data, checksum and
        /// status, to end.
        /// </summary>
        CMD_LOGO_START             = 17,    /* ロゴ転送開始 */
        CMD_LOGO_INFO_SET          = 18,    /* ロゴ情報設定 */
        CMD_LOGO_DATA_SET          = 19,    /* ロゴデータ設定 */
        CMD_LOGO_CHECK_SUM_REQ     = 20,    /* ロゴチェックサム取得 */
        CMD_LOGO_STATUS_SENSE      = 21,    /* ロゴ転送ステータス取得 */
        CMD_LOGO_END               = 22,    /* ロゴ転送終了 */
        CMD_RUNNING_SENSE          = 23,    /* 稼動確認 */
        CMD_PCVIEW_CONTROL         = 24,    /* リモートPC制御 */
        CMD_PCVIEW_INFO_REQ        = 25,    /* リモートPC情報取得 */
        CMD_PCVIEW_FILE_CONTROL    = 26,    /* リモートPCファイル制御 */
        CMD_PCVIEW_FILE_SET        = 27,    /* リモートPCファイル設定 */
        CMD_PJ_RUNNING_SENSE_2     = 28,    /* 稼動確認2 */
        CMD_FILTER_WARNTIME_REQ    = 29,    /* フィルタ警告時間取得 */
        CMD_INP_TERM_REQ           = 30,    /* 入力コネクタ情報取得 */
        CMD_INP_TERM_NAME_REQ      = 31,    /* 入力コネクタ名称取得 */
        CMD_PJ_INFO_SET            = 32,    /* PJ情報設定 */
        CMD_GAIN_PARA_REQ_3        = 33,    /* ゲインパラメータ取得3 */
        CMD_INFO_STR_REQ           = 34,    /* 情報文字列取得 */
        CMD_LOGO_PASS              = 35,    /* ロゴパスワード設定 */
        CMD_VIEWER_CONTROL         = 36,    /* ビューアー制御 */
        CMD_I_SENSOR_CONTROL_SET   = 37,    /* 輝度センサー動作制御設定 */
        CMD_I_SENSOR_INFO_REQ      = 38,    /* 輝度センサー情報取得 */
        CMD_I_SENSOR_DATA_REQ      = 39,    /* 輝度センサー値取得 */
        CMD_LAMP_INFO_REQ_2        = 40,    /* ランプ情報取得2 */
        CMD_BASEMODELTYPE_REQ      = 41,    /* ベースモデルタイプ情報取得 */
        /// <summary>
        /// CMD_END has no explicit value, so it becomes 42, one past the last command and equal to
        /// the number of commands.
        /// </summary>
        CMD_END
    }
    #endregion

    /// <summary>
    /// Selects the link to the projector; the manager's Connect reads name and number by this
    /// choice, as an IP address and port or as a COM port and baud rate.
    /// </summary>
    public enum DeviceType
    {
        LAN_DEV             = 0,            /* ネットワーク通信 */
        RS232C_DEV          = 1,            /* RS-232C通信 */
        /// <summary>
        /// MAX_DEV is the count of real device types (2), not a device type itself.
        /// </summary>
        MAX_DEV             = 2
    }
}
