/*
 * Pairs a child Form with an integer ID and a flag saying whether the form is still held. The
 * constructor sets the flag to true. FreeChild clears the form reference and the flag together, so
 * after it runs IsExisting is false and FormChild is null.
 */
using System.Windows.Forms;
namespace PcCtlUtPro4
{
    public class CChildFormManageData
    {
        private Form m_FormChild;
        private int m_intID;
        private bool m_blnExisting;

        public Form FormChild
        {
            get
            {
                return m_FormChild;
            }
        }

        public int ID
        {
            get
            {
                return m_intID;
            }
        }

        public bool IsExisting
        {
            get
            {
                return m_blnExisting;
            }
        }


        public CChildFormManageData(Form frmChild,
                                    int intID)
        {
            m_FormChild = frmChild;
            m_intID = intID;
            m_blnExisting = true;
        }

        public void SetID(int intID)
        {
            m_intID = intID;
        }

        /// <summary>
        /// Does not close or dispose the form; it only drops this reference.
        /// </summary>
        public void FreeChild()
        {
            m_FormChild = null;
            m_blnExisting = false;
        }
    }
}
