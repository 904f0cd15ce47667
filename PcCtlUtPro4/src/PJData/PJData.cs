namespace PJData
{
	public class TEMPERATURE_INFO
	{
		/// <summary>
		/// srtVal holds a reading only when this flag is true.
		/// </summary>
		public bool blnGetVal;					// Acquisition judgment flag of measured value
		public short srtVal;					// Measured value
	}
	public class GAIN_INFO {
		public GAIN_ID ID;							// Gain
		public GAIN_SUBCAT SubCat;					// Resource of a gain value
		public int intMax;							// Maximum value
		public int intMin;							// Minimum value
		public int intCurrent;						// Current value
		/// <summary>
		/// intCenterAct and intCenterVal are kept separately from the minimum to maximum range.
		/// </summary>
		public int intCenterAct;					// Center value
		public int intCenterVal;					// Standard value
		public int intStatus;						// State flag
	}
}
