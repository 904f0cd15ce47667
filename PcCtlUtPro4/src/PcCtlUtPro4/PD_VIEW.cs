using System.Windows.Forms;

namespace PcCtlUtPro4
{
	/// <summary>
	/// The display style of the device view.
	/// </summary>
    public enum PD_VIEW : int
    {
		/// <summary>
		/// The values are explicit, so LIST stays 0 and ICON stays 1 even if the members are
		/// reordered.
		/// </summary>
		LIST = 0,
        ICON = 1
    };
}
