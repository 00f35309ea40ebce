/*
 * Builds a form filled by one task pane that holds three groups stacked in a column. The tasks
 * group is special and shows the application icon. The details group holds a label naming the
 * theme. Main sets the static theme before the form is built, because the constructor reads it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Cylerio.Software.Controls.Example
{
	/// <summary>
	/// Example of the task-pane groups: a form holding a pane of three groups, drawn in the theme
	/// named by the first argument ("Metallic", "HomeStead", anything else the default blue).
	/// </summary>
	public class ExampleForm : System.Windows.Forms.Form
	{
		private Cylerio.Software.Controls.XPTaskPane pane;
		private Cylerio.Software.Controls.XPTaskPaneGroup tasksGroup;
		private Cylerio.Software.Controls.XPTaskPaneGroup placesGroup;
		private Cylerio.Software.Controls.XPTaskPaneGroup detailsGroup;
		private System.Windows.Forms.Label detailsLabel;

		public ExampleForm()
		{
			this.pane = new XPTaskPane();
			this.tasksGroup = new XPTaskPaneGroup();
			this.placesGroup = new XPTaskPaneGroup();
			this.detailsGroup = new XPTaskPaneGroup();
			this.detailsLabel = new System.Windows.Forms.Label();

			// tasksGroup
			this.tasksGroup.Caption = "System Tasks";
			this.tasksGroup.Image = SystemIcons.Application.ToBitmap();
			this.tasksGroup.IsSpecial = true;
			// The groups stack at 12, 128 and 244, each 104 high with a 12-pixel gap: 12 + 104 +
			// 12 = 128.
			this.tasksGroup.Location = new System.Drawing.Point(12, 12);
			this.tasksGroup.Name = "tasksGroup";
			this.tasksGroup.Size = new System.Drawing.Size(200, 104);

			// placesGroup
			this.placesGroup.Caption = "Other Places";
			this.placesGroup.Location = new System.Drawing.Point(12, 128);
			this.placesGroup.Name = "placesGroup";
			this.placesGroup.Size = new System.Drawing.Size(200, 104);

			// detailsLabel
			this.detailsLabel.BackColor = System.Drawing.Color.Transparent;
			// The label is placed inside detailsGroup, and 12 + 176 leaves a 12-pixel margin
			// within the group's 200-pixel width.
			this.detailsLabel.Location = new System.Drawing.Point(12, 34);
			this.detailsLabel.Name = "detailsLabel";
			this.detailsLabel.Size = new System.Drawing.Size(176, 60);
			// The theme name is read once here, so changing UXThemeColor after construction leaves
			// this text as it was.
			this.detailsLabel.Text = "Theme: " + XPTaskPane.UXThemeColor;

			// detailsGroup
			this.detailsGroup.Caption = "Details";
			this.detailsGroup.Controls.Add(this.detailsLabel);
			this.detailsGroup.Location = new System.Drawing.Point(12, 244);
			this.detailsGroup.Name = "detailsGroup";
			this.detailsGroup.Size = new System.Drawing.Size(200, 104);

			// pane
			this.pane.BackColor = System.Drawing.Color.FromArgb(122, 161, 230);
			// XPTaskPane.GroupMoved moves groups by their Top, so these positions, not the order
			// they are added in, decide which groups follow a collapse.
			this.pane.Controls.Add(this.tasksGroup);
			this.pane.Controls.Add(this.placesGroup);
			this.pane.Controls.Add(this.detailsGroup);
			this.pane.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pane.Name = "pane";

			// ExampleForm
			this.ClientSize = new System.Drawing.Size(224, 360);
			this.Controls.Add(this.pane);
			this.Text = "XPTaskPane";
		}

		/// <summary>
		/// Windows Forms needs a single-threaded apartment on its UI thread.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			// The theme is set before the form is constructed so the label and groups see it.
			if(args.Length > 0)
				XPTaskPane.UXThemeColor = args[0];
			Application.Run(new ExampleForm());
		}
	}
}
