
/*
 * Request objects, one class per operation. Each class derives from CDataThreadEventBase and adds
 * only a public int array named TargetList. Every class has that same single field, so the class
 * of an object is what tells one request from another. The requests cover identification,
 * disconnect, stop, automatic update and reading the power lamp. They also cover the tiling
 * values, each picture or volume gain, all gains at once, and saving settings.
 */
using System.Windows.Forms;

namespace PcCtlUtPro4
{
    #region CDataThreadEventIdentification
    public class CDataThreadEventIdentification : CDataThreadEventBase
    {
        /// <summary>
        /// Public field with no initializer, so it is null until whoever builds the request assigns
        /// the array; the same holds for TargetList in every class below.
        /// </summary>
        public int[] TargetList;
    }
    #endregion

    #region CDataThreadEventDisconnect
    /// <summary>
    /// Disconnect and stop requests carry no more than the read requests do.
    /// </summary>
    public class CDataThreadEventDisconnect : CDataThreadEventBase
    {
        public int[] TargetList;
    }
    #endregion

    #region CDataThreadEventStop
    public class CDataThreadEventStop : CDataThreadEventBase
    {
        public int[] TargetList;
    }
    #endregion

    #region CDataThreadEventAutoAllUpdate
    public class CDataThreadEventAutoAllUpdate : CDataThreadEventBase
    {
        public int[] TargetList;
    }
    #endregion

    #region CDataThreadEventGetPowerLamp
    public class CDataThreadEventGetPowerLamp : CDataThreadEventBase
    {
        public int[] TargetList;
    }
    #endregion

    #region CDataThreadEventGetHPartitionNumber
    public class CDataThreadEventGetHPartitionNumber : CDataThreadEventBase
    {
        public int[] TargetList;
    }
    #endregion

    #region CDataThreadEventGetVPartitionNumber
    public class CDataThreadEventGetVPartitionNumber : CDataThreadEventBase
    {
        public int[] TargetList;
    }
    #endregion

    #region CDataThreadEventGetHPartNumAndPos
    /// <summary>
    /// Same shape as CDataThreadEventGetHPartitionNumber and CDataThreadEventGetPosition; only the
    /// class name marks that the partition number and the position are asked for together.
    /// </summary>
    public class CDataThreadEventGetHPartNumAndPos : CDataThreadEventBase
    {
        public int[] TargetList;
    }
    #endregion

    #region CDataThreadEventGetVPartNumAndPos
    /// <summary>
    /// Vertical counterpart of CDataThreadEventGetHPartNumAndPos, again differing from the others
    /// only by type.
    /// </summary>
    public class CDataThreadEventGetVPartNumAndPos : CDataThreadEventBase
    {
        public int[] TargetList;
    }
    #endregion

    #region CDataThreadEventGetPosition
    public class CDataThreadEventGetPosition : CDataThreadEventBase
    {
        public int[] TargetList;
    }
    #endregion

    #region CDataThreadEventGetTileComp
    public class CDataThreadEventGetTileComp : CDataThreadEventBase
    {
        public int[] TargetList;
    }
    #endregion

    #region CDataThreadEventGetEnable
    public class CDataThreadEventGetEnable : CDataThreadEventBase
    {
        public int[] TargetList;
    }
    #endregion

    #region CDataThreadEventGetVolume
    public class CDataThreadEventGetVolume : CDataThreadEventBase
    {
        public int[] TargetList;
    }
    #endregion

    #region CDataThreadEventGetBlackLevel
    public class CDataThreadEventGetBlackLevel : CDataThreadEventBase
    {
        public int[] TargetList;
    }
    #endregion

    #region CDataThreadEventGetBrightness
    public class CDataThreadEventGetBrightness : CDataThreadEventBase
    {
        public int[] TargetList;
    }
    #endregion

    #region CDataThreadEventGetColor
    public class CDataThreadEventGetColor : CDataThreadEventBase
    {
        public int[] TargetList;
    }
    #endregion

    #region CDataThreadEventGetColorTemperature
    public class CDataThreadEventGetColorTemperature : CDataThreadEventBase
    {
        public int[] TargetList;
    }
    #endregion

    #region CDataThreadEventGetContrast
    public class CDataThreadEventGetContrast : CDataThreadEventBase
    {
        public int[] TargetList;
    }
    #endregion

    #region CDataThreadEventGetHue
    public class CDataThreadEventGetHue : CDataThreadEventBase
    {
        public int[] TargetList;
    }
    #endregion

    #region CDataThreadEventGetSharpness
    public class CDataThreadEventGetSharpness : CDataThreadEventBase
    {
        public int[] TargetList;
    }
    #endregion

    #region CDataThreadEventGetAllGain
    /// <summary>
    /// Carries the same TargetList as the single-gain requests above it; the type alone marks that
    /// every gain is wanted.
    /// </summary>
    public class CDataThreadEventGetAllGain : CDataThreadEventBase
    {
        public int[] TargetList;
    }
    #endregion

    #region CDataThreadEventSetSaveSettings
    /// <summary>
    /// The only request here whose name speaks of saving rather than reading, yet it has the same
    /// lone field as the rest.
    /// </summary>
    public class CDataThreadEventSetSaveSettings : CDataThreadEventBase
    {
        public int[] TargetList;
    }
    #endregion
}
