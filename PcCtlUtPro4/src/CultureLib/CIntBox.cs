/*
 * Wraps one int in an object whose public field callers can change.
 */
using System.Windows.Forms;

namespace CultureLib
{
	internal class CIntBox
	{
		public int m_intNumber;
		public CIntBox(int num)
		{
			m_intNumber = num;
		}
	}
}
