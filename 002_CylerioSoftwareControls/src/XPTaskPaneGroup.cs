/*
 * A collapsible task-pane group: a header strip (a panel docked at the top, holding an icon, a
 * clickable caption and an arrow picture) sits over a body area. Clicking the caption raises
 * HeaderClick, whose built-in subscriber shrinks the group to header height or grows it back to
 * the remembered height in 4-pixel steps. On each step it reports the change to the parent
 * XPTaskPane through GroupMoved and shifts the group's own body controls. The shared moving flag
 * suppresses layout, move handling and border drawing during the animation, and fades the body by
 * the ratio of current to remembered height. Colors and arrow image indices follow
 * XPTaskPane.UXThemeColor, with "Metallic", "HomeStead" and a default branch.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace Cylerio.Software.Controls
{
	/// <summary>
	/// Summary description for XPTaskPaneGroup.
	/// </summary>
	public class XPTaskPaneGroup : System.Windows.Forms.ContainerControl
	{
		/// <summary>
		/// Caption label; its height is the header height used by painting, collapsing and the
		/// collapsed-state test.
		/// </summary>
		private System.Windows.Forms.Label title;
		/// <summary>
		/// Backing delegate for HeaderClick. The constructor adds this_HeaderClick, so it runs
		/// before any handler subscribed later.
		/// </summary>
		private System.EventHandler headerClickHandler;
		private System.Windows.Forms.Label spacerLabel;
		/// <summary>
		/// Arrow picture; its index into imageList1 encodes theme, special state and expanded or
		/// collapsed.
		/// </summary>
		private Cylerio.Software.Controls.XPictureBox pic;
		private Cylerio.Software.Controls.XPictureBox image;
		private System.Windows.Forms.Panel panel;
		/// <summary>
		/// Arrow image strip, loaded from resources in InitializeComponent.
		/// </summary>
		private System.Windows.Forms.ImageList imageList1;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Custom accessors lock on the instance while combining or removing handlers.
		/// </summary>
		public event EventHandler HeaderClick 
		{
			add
			{
				lock (this)
				{
					headerClickHandler += value;
				}
			}
			remove
			{
				lock (this)
				{
					headerClickHandler -= value;
				}
			}
		}

		private bool isSpecial = false;
		/// <summary>
		/// Setting this re-applies caption color and arrow image at once through ChangeSpecial.
		/// </summary>
		public bool IsSpecial
		{
			get { return isSpecial; }
			set
			{
				isSpecial = value;
				ChangeSpecial();
			}
		}

		public System.Drawing.Image Image
		{
			get { return image.Image; }
			// The value is cast to Bitmap, so any other Image subclass throws
			// InvalidCastException; null passes through.
			set { image.Image = (Bitmap)value; }
		}

		public string Caption
		{
			get { return title.Text; }
			set { title.Text = value; }
		}

		public System.Windows.Forms.ImageList ImageList
		{
			get { return image.ImageList; }
			set { image.ImageList = value; }
		}
 
		public int ImageIndex
		{
			get { return image.ImageIndex; }
			set { image.ImageIndex = value; }
		}

		/// <summary>
		/// Arrow indices come in blocks of four per theme: plain expanded is 1 and special expanded
		/// is 3, plus 4 for Metallic or 8 for HomeStead, minus 1 when collapsed. For example, a
		/// special Metallic group that is collapsed gets 3 + 4 - 1 = 6.
		/// </summary>
		private void ChangeSpecial()
		{
			if(!isSpecial)
				if(XPTaskPane.UXThemeColor.Equals("Metallic"))
					title.ForeColor = Color.FromArgb(0,0,0);
				else if(XPTaskPane.UXThemeColor.Equals("HomeStead"))
					title.ForeColor = Color.FromArgb(80,100,50);
				else
					title.ForeColor = Color.FromArgb(33,93,198);
			else
				title.ForeColor = Color.White;
			// The list is assigned before the index so the index refers to this strip.
			pic.ImageList = imageList1;
			if(isSpecial)
			{
				pic.ImageIndex = 3;
				if(XPTaskPane.UXThemeColor.Equals("Metallic"))
					pic.ImageIndex += 4;
				else if(XPTaskPane.UXThemeColor.Equals("HomeStead"))
					pic.ImageIndex += 8;
			}
			else
			{
				pic.ImageIndex = 1;
				if(XPTaskPane.UXThemeColor.Equals("Metallic"))
					pic.ImageIndex += 4;
				else if(XPTaskPane.UXThemeColor.Equals("HomeStead"))
					pic.ImageIndex += 8;
			}
			// A collapsed group keeps the collapsed arrow, one below the expanded one.
			if(this.Height <= title.Height)
				pic.ImageIndex -= 1;
			this.Refresh();
		}

		/// <summary>
		/// True while a collapse or expand animation runs; read by painting, OnResize, OnMove and
		/// the click handlers.
		/// </summary>
		internal bool moving = false;
		private bool firstResize = true;
		/// <summary>
		/// Remembered full height: the target when expanding and the denominator of the fade alpha.
		/// It is set on the first DoResize and again before each collapse.
		/// </summary>
		private int oldHeight;

		/// <summary>
		/// InitializeComponent must run first, because the ChangeSpecial call at the end needs
		/// imageList1.
		/// </summary>
		public XPTaskPaneGroup()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor,true);
			SetStyle(ControlStyles.UserPaint,true);
			SetStyle(ControlStyles.ResizeRedraw,true);
			SetStyle(ControlStyles.DoubleBuffer,true);
			SetStyle(ControlStyles.AllPaintingInWmPaint,true);
			SetStyle(ControlStyles.ContainerControl,true);

			InitializeComponent();
			
			panel = new Panel();
			title = new System.Windows.Forms.Label();
			this.pic = new XPictureBox();
			this.image = new XPictureBox();
			this.spacerLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();

			// panel
			this.panel.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.panel.BackColor = Color.Transparent;
			this.panel.Size = new System.Drawing.Size(96, 24);
			this.panel.Name = "panel";
			this.panel.TabIndex = 1;
			// The panel is the header strip; the caption, icon, arrow and spacer live inside it,
			// not among the group's own Controls.
			this.panel.Dock = DockStyle.Top;

			// title
			this.title.Anchor |= AnchorStyles.Right;
			this.title.BackColor = Color.Transparent;
			this.title.Cursor = System.Windows.Forms.Cursors.Hand;
			this.title.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.title.Location = new System.Drawing.Point(20, 0);
			this.title.Name = "title";
			this.title.Size = new System.Drawing.Size(96, 24);
			this.title.TabIndex = 14;
			this.title.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.title.Click += new System.EventHandler(this.title_Clicked);
			this.title.MouseHover += new System.EventHandler(this.title_MouseHover);
			this.title.MouseLeave += new System.EventHandler(this.title_MouseLeave);

			// pic
			this.pic.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.pic.AutoStretch = true;
			this.pic.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.pic.Image = null;
			this.pic.ImageIndex = 0;
			this.pic.ImageList = null;
			this.pic.Location = new System.Drawing.Point(116, 3);
			this.pic.Name = "pic";
			this.pic.Size = new System.Drawing.Size(19, 20);
			this.pic.TabIndex = 0;
			this.pic.Visible = true;

			// image
			this.image.AutoStretch = true;
			this.image.BackColor = System.Drawing.Color.Transparent;
			this.image.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.image.ForeColor = System.Drawing.SystemColors.Highlight;
			this.image.Image = null;
			this.image.ImageIndex = 0;
			this.image.ImageList = null;
			this.image.Location = new System.Drawing.Point(4, 3);
			this.image.Name = "image";
			this.image.Size = new System.Drawing.Size(16, 16);
			this.image.TabIndex = 2;

			// spacerLabel
			this.spacerLabel.Location = new System.Drawing.Point(0, 0);
			this.spacerLabel.Size = new System.Drawing.Size(136, 24);
			this.spacerLabel.Text = "";
			this.spacerLabel.Name = "l";
			this.spacerLabel.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.spacerLabel.Dock = DockStyle.Fill;

			this.BackColor = System.Drawing.Color.Transparent;
			panel.SuspendLayout();
			// WinForms puts earlier-added controls in front, so the arrow, icon and caption sit
			// above the spacer added last.
			this.panel.Controls.Add(this.pic);
			this.panel.Controls.Add(this.image);
			this.panel.Controls.Add(this.title);
			this.panel.Controls.Add(this.spacerLabel);
			panel.ResumeLayout(false);
			this.Controls.Add(this.panel);
			// Default size; the DoResize call below is the first one, so oldHeight starts at 104.
			this.Size = new System.Drawing.Size(136, 104);
			this.ResumeLayout(false);

			// Height 104 exceeds the header height here, so the expanded arrow is chosen.
			ChangeSpecial();
			DoResize();

			headerClickHandler += new EventHandler(this_HeaderClick);

			this.Resize += new System.EventHandler(this_Resize);

		}

		/// <summary>
		/// All background and chrome drawing goes through this_Paint.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs pe)
		{
			this_Paint(this,pe);
		}

		/// <summary>
		/// Derives the header layout from the caption font. If GetHeight returned 13.4, the header
		/// would be 13 + 11 = 24, the icon 16 by 16, and the caption would start at x = 24.
		/// </summary>
		private void DoResize()
		{
			panel.Height = (int)title.Font.GetHeight() + 11;
			title.Height = (int)title.Font.GetHeight() + 11;
			image.Height = title.Height - 8;
			image.Width = image.Height;
			title.Left = title.Height;
			title.Width = this.Width - image.Height - 8;
			if(firstResize)
			{
				oldHeight = this.Height;
				firstResize = false;
			}
			// Keeps the arrow 2 pixels from the right edge as the width changes.
			pic.Location = new Point(Width - pic.Width - 2,3);
		}

		private void this_Resize(object sender, System.EventArgs e)
		{
			DoResize();
		}

		/// <summary>
		/// Paints the body under a body clip, then the header gradient under a header clip. Both
		/// fills use the invalidated rectangle, limited by the clip.
		/// </summary>
		private void this_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			e.Graphics.SmoothingMode = SmoothingMode.None;
			e.Graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
			e.Graphics.CompositingQuality = CompositingQuality.AssumeLinear;
			e.Graphics.CompositingMode = CompositingMode.SourceOver;
			Rectangle r = base.ClientRectangle;
			r.Y += title.Height;
			r.Height -= title.Height;
			e.Graphics.SetClip(r);
			// Layout is refreshed on every normal paint but frozen during animation.
			if(!moving)
				DoResize();
			int alpha = 255;
			// Fade example: with oldHeight 104 and the height at 52, alpha is (int)(255 * 0.5) =
			// 127.
			if(moving)
				alpha = (int)(alpha * ((double)this.Height / oldHeight));
			Rectangle pr = e.ClipRectangle;
			e.Graphics.SmoothingMode = SmoothingMode.None;
			// Below about 98% of full height, an opaque theme backdrop goes under the translucent
			// body fill, so the fading body blends onto it.
			if(alpha < 250)
				if(XPTaskPane.UXThemeColor.Equals("Metallic"))
					e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(196,200,212)),pr);
				else if(XPTaskPane.UXThemeColor.Equals("HomeStead"))
					e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(205,217,173)),pr);
				else
					e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(140,170,240)),pr);
			// Special groups differ in body color only in the default theme.
			if(!isSpecial)
				if(XPTaskPane.UXThemeColor.Equals("Metallic"))
					e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(alpha,240,240,245)),pr);
				else if(XPTaskPane.UXThemeColor.Equals("HomeStead"))
					e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(alpha,246,246,236)),pr);
				else
					e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(alpha,216,224,248)),pr);
			else
				if(XPTaskPane.UXThemeColor.Equals("Metallic"))
					e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(alpha,240,240,245)),pr);
				else if(XPTaskPane.UXThemeColor.Equals("HomeStead"))
					e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(alpha,246,246,236)),pr);
				else
					e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(alpha,248,248,255)),pr);
			// The one-pixel white inner border is skipped during animation.
			r.Width -= 1;
			if(!moving)
				r.Height -= 1;
			if(!moving)
				e.Graphics.DrawRectangle(new Pen(Color.FromArgb(alpha,255,255,255)),r);
			// Switches the clip to the header band. An angle of 0 gives a horizontal gradient,
			// light or dark from the left edge.
			r = new Rectangle(base.ClientRectangle.Location.X, base.ClientRectangle.Location.Y, base.ClientRectangle.Width, title.Height);
			e.Graphics.SetClip(r);
			if(!moving)
				if(isSpecial)
					if(XPTaskPane.UXThemeColor.Equals("Metallic"))
						e.Graphics.FillRectangle(new LinearGradientBrush(r, Color.FromArgb(120,120,144), Color.FromArgb(180,182,200), 0.0f, false),pr);
					else if(XPTaskPane.UXThemeColor.Equals("HomeStead"))
						e.Graphics.FillRectangle(new LinearGradientBrush(r, Color.FromArgb(120,140,66), Color.FromArgb(150,170,100), 0.0f, false),pr);
					else
						e.Graphics.FillRectangle(new LinearGradientBrush(r, Color.FromArgb(0,73,181), Color.FromArgb(41,93,206), 0.0f, false),pr);
				else
					if(XPTaskPane.UXThemeColor.Equals("Metallic"))
						e.Graphics.FillRectangle(new LinearGradientBrush(r,Color.FromArgb(255,255,255),Color.FromArgb(216,216,224),0.0f,false),pr);
					else if(XPTaskPane.UXThemeColor.Equals("HomeStead"))
						e.Graphics.FillRectangle(new LinearGradientBrush(r, Color.FromArgb(255,252,236), Color.FromArgb(224,232,184), 0.0f, false),pr);
					else
						e.Graphics.FillRectangle(new LinearGradientBrush(r, Color.FromArgb(255,255,255), Color.FromArgb(198,211,247), 0.0f, false),pr);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// imageList1 is disposed explicitly before the base cleanup.
			if( disposing )
				imageList1.Dispose();
			base.Dispose( disposing );
		}

		/// <summary>
		/// Shifts the group's direct children vertically, skipping the named header parts. An
		/// exception from one control is ignored and the loop goes on to the next.
		/// </summary>
		private void MoveChildren(int delta)
		{
			foreach(Control c in Controls)
			{
				try
				{
					if((!c.Name.Equals("panel"))&&(!c.Name.Equals("title"))&&(!c.Name.Equals("pic")) && (!c.Name.Equals("l")) && (!c.Name.Equals("image")))
						c.Top += delta;
				}
				catch(Exception)
				{
				}
			}
		}

		/// <summary>
		/// The sender is cast to Label; this handler is attached only to the caption.
		/// </summary>
		private void title_MouseHover(object sender, System.EventArgs e)
		{
			if(XPTaskPane.UXThemeColor.Equals("Metallic"))
				((System.Windows.Forms.Label)sender).ForeColor = Color.FromArgb(200,202,212);
			else if(XPTaskPane.UXThemeColor.Equals("HomeStead"))
				((System.Windows.Forms.Label)sender).ForeColor = Color.FromArgb(180,200,60);
			else
				((System.Windows.Forms.Label)sender).ForeColor = Color.FromArgb(66,142,255);
		}

		/// <summary>
		/// The moving guard stops a second click, delivered through Application.DoEvents, from
		/// starting a second animation mid-run.
		/// </summary>
		private void this_HeaderClick(object sender, System.EventArgs e)
		{
			if(!moving)
			{
				// Collapse distance: with a height of 104 and a 24-pixel header, distance is 80, so
				// the loop takes 19 steps of 4 pixels and the final step removes the last 4, moving
				// the groups below and the children by that same last amount.
				int distance = this.Height - title.Height;
				
				moving = true;
				if(this.Size.Height > title.Height)
				{
					oldHeight = this.Height;
					// Switches the arrow from the expanded to the collapsed image.
					pic.ImageIndex = pic.ImageIndex - 1;
					pic.Refresh();
					for(int i = 0; i < distance - 4;i += 4)
					{
						this.Height -= 4;
						((XPTaskPane)this.Parent).GroupMoved(this.Name,-4,this.Top);
						MoveChildren(-4);
						// Pumps messages so each step repaints, then pauses briefly between steps.
						Application.DoEvents();
						System.Threading.Thread.Sleep(3);
					}
					if(this.Height > title.Height)
					{
						int last = this.Height - title.Height;
						this.Height -= last;
						((XPTaskPane)this.Parent).GroupMoved(this.Name,-last,this.Top);
						MoveChildren(-last);
						Application.DoEvents();
						System.Threading.Thread.Sleep(3);
					}
				}
				else
				{
					// Expanding targets the height saved at the last collapse. With oldHeight 104
					// and a 24-pixel header, the loop grows to 100 and the final step adds 4.
					distance = oldHeight - title.Height;
					pic.ImageIndex = pic.ImageIndex + 1;
					pic.Refresh();
					for(int i = 0; i < distance - 4;i += 4)
					{
						this.Height += 4;
						((XPTaskPane)this.Parent).GroupMoved(this.Name,4,this.Top);
						MoveChildren(4);
						Application.DoEvents();
						System.Threading.Thread.Sleep(3);
					}
					if(this.Height < oldHeight)
					{
						int last = oldHeight - this.Height;
						this.Height += last;
						((XPTaskPane)this.Parent).GroupMoved(this.Name,last,this.Top);
						MoveChildren(last);
						Application.DoEvents();
						System.Threading.Thread.Sleep(3);
					}
				}
				moving = false;
				// Runs after moving is cleared, so this full repaint draws the border and header
				// gradient again.
				ParentForm.Refresh();
				this.Refresh();
			}
		}

		/// <summary>
		/// Restores the same caption colors that ChangeSpecial sets.
		/// </summary>
		private void title_MouseLeave(object sender, System.EventArgs e)
		{
			if(!isSpecial)
				if(XPTaskPane.UXThemeColor.Equals("Metallic"))
					title.ForeColor = Color.FromArgb(0,0,0);
				else if(XPTaskPane.UXThemeColor.Equals("HomeStead"))
					title.ForeColor = Color.FromArgb(80,100,50);
				else
					title.ForeColor = Color.FromArgb(33,93,198);
			else
				title.ForeColor = Color.White;
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Cylerio.Software.Controls.XPTaskPaneGroup));
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			// 
			// imageList1
			// 
			this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth16Bit;
			this.imageList1.ImageSize = new System.Drawing.Size(19, 20);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
		}
		#endregion

		/// <summary>
		/// During animation only the body is invalidated. Skipping the base call keeps the Resize
		/// event, and with it DoResize, from firing on each step.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			if(moving)
			{
				Rectangle r = base.ClientRectangle;
				r.Height -= title.Height;
				r.Y += title.Height;
				this.Invalidate(r,false);
			}
			else
				base.OnResize (e);
		}

		/// <summary>
		/// Move handling is skipped while the group animates.
		/// </summary>
		protected override void OnMove(EventArgs e)
		{
			if(moving) return;
			base.OnMove (e);
		}

		private void title_Clicked(object sender, System.EventArgs e)
		{
			try
			{
				// Never null, since the constructor always subscribes this_HeaderClick. Exceptions
				// from any handler are swallowed, and the group takes clicks again.
				headerClickHandler(sender,e);
			}
			catch(Exception)
			{
				moving = false;
			}
		}
	}
}
