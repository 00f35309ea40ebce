using System;
using System.Windows.Forms;

namespace Cylerio.Software.Controls
{
	/// <summary>
	/// Summary description for XPTaskPane.
	/// Holds the XPTaskPaneGroups and names the theme they draw with.
	/// </summary>
	public class XPTaskPane : System.Windows.Forms.Panel
	{
		private static string uxThemeColor = "NormalColor";

		/// <summary>
		/// "Metallic" and "HomeStead" give those themes, anything else the default blue.
		/// </summary>
		public static string UXThemeColor
		{
			get { return uxThemeColor; }
			set { uxThemeColor = value; }
		}

		/// <summary>
		/// Called on each step of a group's collapse or expand: every other group whose Top is
		/// below top moves by delta, so the groups below follow.
		/// </summary>
		public void GroupMoved(string name, int delta, int top)
		{
			foreach(Control c in Controls)
			{
				if((c is XPTaskPaneGroup) && (c.Top > top))
					c.Top += delta;
			}
		}
	}
}
