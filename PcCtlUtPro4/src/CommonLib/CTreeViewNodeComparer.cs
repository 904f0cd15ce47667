/*
 * Orders WinForms TreeNode objects for sorting, comparing them by their Text read as a string, an
 * integer, a date or a dotted four-part address, or by their ImageIndex. Compare picks the
 * comparison from the mode field and, in the parsing modes, falls back to a plain string
 * comparison of Text when parsing throws. It then applies the sort order to the sign. Order and
 * Mode can be changed between sorts.
 */
namespace CommonLib
{
    using System;
    using System.Collections;
    using System.Windows.Forms;

    internal class CTreeViewNodeComparer : IComparer
    {
        private SortOrder _order = SortOrder.Ascending;
        private ComparerMode _mode = ComparerMode.String;

        public CTreeViewNodeComparer()
        {
        }

        public CTreeViewNodeComparer(SortOrder order, ComparerMode mode)
        {
            this._order = order;
            this._mode = mode;
        }

        public virtual int Compare(object x, object y)
        {
            // Both arguments must be TreeNode instances, or these casts throw.
            TreeNode node = (TreeNode) x;
            TreeNode node2 = (TreeNode) y;
            int num = 0;
            switch (this._mode)
            {
                case ComparerMode.String:
                    num = string.Compare(node.Text, node2.Text);
                    break;

                case ComparerMode.Integer:
                    try
                    {
                        // Gives the numeric difference, so "12" against "5" yields 7 and sorts
                        // after it, unlike the string comparison.
                        num = int.Parse(node.Text) - int.Parse(node2.Text);
                    }
                    catch (Exception)
                    {
                        // If either text is not a whole number, such as "abc", this pair is
                        // compared as strings instead.
                        num = string.Compare(node.Text, node2.Text);
                    }
                    break;

                case ComparerMode.DateTime:
                    try
                    {
                        DateTime time = DateTime.Parse(node2.Text);
                        num = DateTime.Compare(DateTime.Parse(node.Text), time);
                    }
                    catch (Exception)
                    {
                        num = string.Compare(node.Text, node2.Text);
                    }
                    break;

                case ComparerMode.ImageIndex:
                    // Nodes are ordered by their image index, regardless of their text.
                    num = node.ImageIndex - node2.ImageIndex;
                    break;

                case ComparerMode.IPAddress:
                    try
                    {
                        num = this.CompareIP(node.Text, node2.Text);
                    }
                    catch (Exception)
                    {
                        num = string.Compare(node.Text, node2.Text);
                    }
                    break;

                // An unrecognised mode leaves num at 0, so every pair counts as equal.
                default:
                    break;
            }
            switch (this._order)
            {
                case SortOrder.Ascending:
                    return num;

                case SortOrder.Descending:
                    return -num;

                case SortOrder.None:
                    // None makes every pair equal, so the sort does not order the nodes by any
                    // key.
                    return 0;
            }
            // Reached only when _order holds a value outside the three named ones.
            return num;
        }

        protected int CompareIP(string strX, string strY)
        {
            char[] separator = new char[] { '.' };
            string[] strArray = strX.Split(separator);
            string[] strArray2 = strY.Split(separator);
            if ((strArray.Length != 4) || (strArray2.Length != 4))
            {
                // A missing or extra part throws here, which sends Compare to its string fallback.
                throw new Exception();
            }
            for (int i = 0; i < 4; i++)
            {
                int num2 = int.Parse(strArray[i]);
                int num3 = int.Parse(strArray2[i]);
                if (num2 == num3)
                {
                    continue;
                }
                return (num2 - num3);
            }
            return 0;
        }

        public SortOrder Order
        {
            get
            {
                return this._order;
            }
            set
            {
                this._order = value;
            }
        }

        public ComparerMode Mode
        {
            get
            {
                return this._mode;
            }
            set
            {
                this._mode = value;
            }
        }

        public enum ComparerMode
        {
            String,
            Integer,
            DateTime,
            ImageIndex,
            IPAddress
        }
    }
}
