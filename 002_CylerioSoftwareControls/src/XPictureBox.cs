using System;
using System.Windows.Forms;

namespace Cylerio.Software.Controls
{
	/// <summary>
	/// Summary description for XPictureBox.
	/// A PictureBox that can show an image of an ImageList by its index.
	/// </summary>
	public class XPictureBox : System.Windows.Forms.PictureBox
	{
		private System.Windows.Forms.ImageList imageList = null;
		private int imageIndex = 0;

		/// <summary>
		/// Stretches the image to the size of the box.
		/// </summary>
		public bool AutoStretch
		{
			get { return this.SizeMode == PictureBoxSizeMode.StretchImage; }
			set { this.SizeMode = value ? PictureBoxSizeMode.StretchImage : PictureBoxSizeMode.Normal; }
		}

		public System.Windows.Forms.ImageList ImageList
		{
			get { return imageList; }
			set
			{
				imageList = value;
				ShowListImage();
			}
		}

		public int ImageIndex
		{
			get { return imageIndex; }
			set
			{
				imageIndex = value;
				ShowListImage();
			}
		}

		private void ShowListImage()
		{
			// With no list, or an index outside it, the image set directly stays.
			if(imageList != null && imageIndex >= 0 && imageIndex < imageList.Images.Count)
				this.Image = imageList.Images[imageIndex];
		}
	}
}
