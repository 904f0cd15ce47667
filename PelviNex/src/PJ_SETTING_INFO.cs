/*
 * Holds a set of public byte fields plus an int array and a byte array, with no behavior.
 */
namespace PelviNex
{
	public class PJ_SETTING_INFO
	{
		public byte bPjModelID;

		public byte bModelType;

		public byte bPjModelVer;

		public byte bSoundFunc;

		public byte bCalenderFunc;

		public byte bReserve;

		public int[] wInputSlotStatus;

		public byte[] strModelID;
	}
}
