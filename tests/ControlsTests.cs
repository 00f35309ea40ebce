/*
 * Checks the task-pane groups as ExampleForm builds them. The theme sets title colours, arrow
 * images and hover colours, and a header click collapses a group so the group below moves up by
 * the height it lost. Controls are found by name through the pane and each group's "panel" header.
 * Raise fakes mouse events by calling Control's protected handlers, and Dispose restores the
 * static default theme for later tests.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Cylerio.Software.Controls;
using Cylerio.Software.Controls.Example;
using Xunit;

namespace Tests
{
	/// <summary> The groups as the example joins them: three in a pane on a form. </summary>
	public class ControlsTests : IDisposable
	{
		public void Dispose()
		{
			XPTaskPane.UXThemeColor = "NormalColor";
		}

		private static XPTaskPaneGroup Group(Form form, string name)
		{
			return (XPTaskPaneGroup) form.Controls["pane"].Controls[name];
		}

		private static Control Header(XPTaskPaneGroup group, string name)
		{
			return group.Controls["panel"].Controls[name];
		}

		private static void Raise(Control control, string method)
		{
			// Instance | NonPublic finds protected methods such as OnClick, and invoking one runs
			// the event's handlers as a real event would.
			typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
		}

		[Theory]
		[InlineData("Metallic", 4, 0, 0, 0, 200, 202, 212)]
		[InlineData("HomeStead", 8, 80, 100, 50, 180, 200, 60)]
		[InlineData("NormalColor", 0, 33, 93, 198, 66, 142, 255)]
		public void GroupsTakeTheThemeColoursArrowsAndHoverColours(string theme, int arrows, int r, int g, int b, int hr, int hg, int hb)
		{
			// The static theme has to be set before the form is built; Dispose puts it back.
			XPTaskPane.UXThemeColor = theme;
			using(Form form = new ExampleForm())
			{
				XPTaskPaneGroup special = Group(form, "tasksGroup");
				XPTaskPaneGroup plain = Group(form, "placesGroup");
				Control title = Header(plain, "title");
				XPictureBox pic = (XPictureBox) Header(plain, "pic");

				Assert.Equal(Color.White.ToArgb(), Header(special, "title").ForeColor.ToArgb());
				Assert.Equal(3 + arrows, ((XPictureBox) Header(special, "pic")).ImageIndex);
				Assert.NotNull(((XPictureBox) Header(special, "image")).Image);
				Assert.Equal(Color.FromArgb(r, g, b).ToArgb(), title.ForeColor.ToArgb());
				Assert.Equal(1 + arrows, pic.ImageIndex);
				Assert.Equal(new Size(19, 20), pic.Image.Size);

				Raise(title, "OnMouseHover");
				Assert.Equal(Color.FromArgb(hr, hg, hb).ToArgb(), title.ForeColor.ToArgb());
				Raise(title, "OnMouseLeave");
				Assert.Equal(Color.FromArgb(r, g, b).ToArgb(), title.ForeColor.ToArgb());
			}
		}

		[Fact]
		public void HeaderClickCollapsesAndExpandsAndTheGroupsBelowFollow()
		{
			using(Form form = new ExampleForm())
			{
				form.Show();
				XPTaskPaneGroup above = Group(form, "tasksGroup");
				XPTaskPaneGroup group = Group(form, "placesGroup");
				XPTaskPaneGroup below = Group(form, "detailsGroup");
				Control title = Header(group, "title");
				int height = group.Height, aboveTop = above.Top, belowTop = below.Top, clicks = 0;
				group.HeaderClick += delegate { clicks++; };

				Raise(title, "OnClick");
				Assert.Equal(title.Height, group.Height);
				// detailsGroup, below the collapsed group, rises by exactly the height that group
				// lost, while tasksGroup, whose Top is above, stays where it was.
				Assert.Equal(belowTop - (height - title.Height), below.Top);
				Assert.Equal(aboveTop, above.Top);
				// In the default theme a collapsed group shows image 0 and an expanded one image
				// 1.
				Assert.Equal(0, ((XPictureBox) Header(group, "pic")).ImageIndex);
				// HeaderClick fires once per click, in either direction.
				Assert.Equal(1, clicks);

				Raise(title, "OnClick");
				Assert.Equal(height, group.Height);
				Assert.Equal(belowTop, below.Top);
				Assert.Equal(1, ((XPictureBox) Header(group, "pic")).ImageIndex);
				Assert.Equal(2, clicks);
			}
		}
	}
}
