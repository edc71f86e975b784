/*
 * Orders tree nodes by depth. Tagged roots come before untagged ones; roots of either kind sort
 * by Name among themselves.
 * Second-level nodes sort by the order of their GenericCommandDesc when the parent is tagged, and
 * by Name otherwise. Third-level nodes sort by Text, fourth-level nodes by order, and mixed levels
 * compare equal.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;

namespace commComponents {
	/// <summary>
	/// Class for sorting TreeView.
	/// </summary>
	public class CommandNodeSorter : IComparer {

		#region IComparer interface implementation of custom sorter. 
		/// <summary>
		/// Method compares two TreeNodes. 
		/// </summary>
		/// <param name="t1">First object.</param>
		/// <param name="t2">Second object.</param>
		/// <returns>Result of comparison.</returns>
		public int Compare(object t1, object t2) {
			TreeNode tn1 = t1 as TreeNode;
			TreeNode tn2 = t2 as TreeNode;
			if ((tn1.Level == 0) && (tn2.Level == 0)) {
				if ((tn1.Tag != null) && (tn2.Tag == null)) return -1;
				else if ((tn1.Tag == null) && (tn2.Tag != null)) return 1;
				return String.Compare(tn1.Name, tn2.Name);
			} else if ((tn1.Level == 1) && (tn2.Level == 1)) {
				if (tn1.Parent.Tag != null) {
					// The difference of the order values gives the sign, e.g. 3 and 5 give -2, so
					// the lower order comes first.
					return ((GenericCommandDesc)tn1.Tag).order - ((GenericCommandDesc)tn2.Tag).order;
				} else {
					return String.Compare(tn1.Name, tn2.Name);
				}
			} else if ((tn1.Level == 2) && (tn2.Level == 2)) {
				return String.Compare(tn1.Text, tn2.Text);
			} else if ((tn1.Level == 3) && (tn2.Level == 3)) {
				return ((GenericCommandDesc)tn1.Tag).order - ((GenericCommandDesc)tn2.Tag).order;
			}
			return 0;
		}
		#endregion
	}
}
