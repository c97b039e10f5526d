/*
 * Shows one image file full size in a picture box, with menu commands for the size mode, a grey
 * version and panning. frmShow_Load loads strImgFile, so that field must be set before the form is
 * shown, and works out how far the view can scroll. Arrow keys move xOffset and yOffset, and while
 * Pan is checked each paint copies the box-sized window at that offset out of imgPan. imgPan is
 * swapped between colour and grey copies when the colour mode changes, so panning follows what is
 * shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
namespace SmartPhoneAlbum
{
	public partial class frmShow : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Form parentForm;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Drawing.Image imgLarge;
		private System.Drawing.Bitmap imgBuffer=null;
		private System.Drawing.Bitmap imgGrey=null;
		private System.Drawing.Bitmap imgBuff;
		private System.Drawing.Bitmap imgPan;
		/// <summary>
		/// bTurn is true while the grey image is shown; bGrey becomes true once imgGrey has been
		/// converted, so the pixel loop runs only once.
		/// </summary>
		private bool bTurn=false;
		private bool bGrey=false;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem mnuBack;
		private System.Windows.Forms.MenuItem mnuMenu;
		private System.Windows.Forms.MenuItem mnuCenter;
		private System.Windows.Forms.MenuItem mnuStretch;
		private System.Windows.Forms.MenuItem mnuNormal;
		private System.Windows.Forms.MenuItem mnuMonoColored;
		public string strImgFile;
		private int xOffset;
		private int yOffset;
		private int xDif;
		private int yDif;
		private System.Drawing.Rectangle rectBuff;
		private System.Windows.Forms.MenuItem mnuPan;
		public frmShow(System.Windows.Forms.Form parentForm)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.parentForm=parentForm;
		}
		private void InitializeComponent()
		{
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.mnuBack = new System.Windows.Forms.MenuItem();
			this.mnuMenu = new System.Windows.Forms.MenuItem();
			this.mnuCenter = new System.Windows.Forms.MenuItem();
			this.mnuStretch = new System.Windows.Forms.MenuItem();
			this.mnuNormal = new System.Windows.Forms.MenuItem();
			this.mnuMonoColored = new System.Windows.Forms.MenuItem();
			this.mnuPan = new System.Windows.Forms.MenuItem();
			this.pictureBox1.Location = new System.Drawing.Point(0, 0);
			this.pictureBox1.Size = new System.Drawing.Size(176, 179);
			this.mainMenu1.MenuItems.Add(this.mnuBack);
			this.mainMenu1.MenuItems.Add(this.mnuMenu);
			this.mnuBack.Text = "Back";
			this.mnuBack.Click += new System.EventHandler(this.mnuBack_Click);
			this.mnuMenu.MenuItems.Add(this.mnuCenter);
			this.mnuMenu.MenuItems.Add(this.mnuStretch);
			this.mnuMenu.MenuItems.Add(this.mnuNormal);
			this.mnuMenu.MenuItems.Add(this.mnuMonoColored);
			this.mnuMenu.MenuItems.Add(this.mnuPan);
			this.mnuMenu.Text = "Menu";
			this.mnuCenter.Text = "Center";
			this.mnuCenter.Click += new System.EventHandler(this.mnuCenter_Click);
			this.mnuStretch.Text = "Stretch";
			this.mnuStretch.Click += new System.EventHandler(this.mnuStretch_Click);
			this.mnuNormal.Text = "Normal";
			this.mnuNormal.Click += new System.EventHandler(this.mnuNormal_Click);
			this.mnuMonoColored.Text = "Mono-Colored";
			this.mnuMonoColored.Click += new System.EventHandler(this.mnuMonoColored_Click);
			this.mnuPan.Text = "Pan";
			this.mnuPan.Click += new System.EventHandler(this.mnuPan_Click);
			this.ClientSize = new System.Drawing.Size(176, 180);
			this.Controls.Add(this.pictureBox1);
			this.Menu = this.mainMenu1;
			this.Text = "SmartPhoneAlbum";
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.frmShow_Paint);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmShow_Closing);
			this.Load += new System.EventHandler(this.frmShow_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmShow_KeyDown);
		}
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		private void frmShow_Load(object sender, System.EventArgs e)
		{
			try
			{
				imgLarge=new Bitmap(strImgFile);
			}
			catch (ArgumentException)
			{
				Close();
				return;
			}
			pictureBox1.Image=imgLarge;
			xOffset=0;
			yOffset=0;
			imgPan=new Bitmap(imgLarge);
			// Largest pan offsets: a 640x480 image in the 176x179 box gives xDif 464 and yDif 301;
			// an image smaller than the box gives 0, so that axis cannot pan.
			xDif=imgLarge.Width-pictureBox1.Width;
			yDif=imgLarge.Height-pictureBox1.Height;
			if (xDif<0)
				xDif=0;
			if (yDif<0)
				yDif=0;
		}

		private void mnuBack_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void mnuCenter_Click(object sender, System.EventArgs e)
		{
			pictureBox1.SizeMode=PictureBoxSizeMode.CenterImage;
		}

		private void mnuStretch_Click(object sender, System.EventArgs e)
		{
			pictureBox1.SizeMode=PictureBoxSizeMode.StretchImage;
		}

		private void mnuNormal_Click(object sender, System.EventArgs e)
		{
			pictureBox1.SizeMode=PictureBoxSizeMode.Normal;
		}

		private void frmShow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
		}
		/// <summary>
		/// Toggles the shown image between grey and colour, creating both copies on the first call;
		/// imgBuffer is copied from imgGrey before the conversion, so it keeps the original
		/// colours.
		/// </summary>
		private void TurnToGrey()
		{
			Cursor.Current=Cursors.WaitCursor;
			if (imgGrey==null)
				imgGrey=new Bitmap(imgLarge);
			if (imgBuffer==null)
				imgBuffer=new Bitmap(imgGrey);
			if (bTurn==false)
			{
				if (bGrey==false)
				{
					for (int y=0; y < imgGrey.Height;y++)
					{
						for (int x=0; x < imgGrey.Width;x++)
						{
							Color pixels;
							int average;
							pixels=imgGrey.GetPixel(x,y);
							// Integer mean of the three channels, e.g. R 200, G 100, B 30 gives
							// 110; the rebuilt colour is opaque.
							average=(pixels.R + pixels.G + pixels.B)/3;
							imgGrey.SetPixel(x,y,Color.FromArgb(average,average,average));
						}
					}
					bGrey=true;
				}
				pictureBox1.Image=imgGrey;
				bTurn=true;
			}
			else
			{
				pictureBox1.Image=imgBuffer;
				bTurn=false;
			}
			Cursor.Current=Cursors.Default;
		}
		private void mnuMonoColored_Click(object sender, System.EventArgs e)
		{
			// bTurn is read before TurnToGrey flips it, so the label names the mode the next click
			// will switch to.
			if (bTurn==false)
			{
				mnuMonoColored.Text="Multi-Colored";
				TurnToGrey();
				imgPan=new Bitmap(imgGrey);

			}
			else
			{
				mnuMonoColored.Text="Mono-Colored";
				TurnToGrey();
				imgPan=new Bitmap(imgLarge);
			}
		}

		private void frmShow_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode==Keys.F1)
			{
				
			}
			if (e.KeyCode==Keys.F2)
			{
				
			}
			// Handling the panning of the image
			if (e.KeyCode==Keys.Up)
			{
				// Keeps yOffset within 0..yDif: Up stops at 0 and Down stops at yDif, and
				// Invalidate makes frmShow_Paint draw the new window. Left and Right treat xOffset
				// the same way against xDif.
				if (yDif!=0)
				{
					if (yOffset>0 && yOffset <=yDif)
						yOffset--;
					else if (yOffset<0)
						yOffset=0;
					Invalidate();
				}
			}
			if (e.KeyCode==Keys.Down)
			{

				if (yOffset>=0 && yOffset <yDif)
					yOffset++;
				else if (yOffset>yDif)
					yOffset=0;
				Invalidate();
			}
			if (e.KeyCode==Keys.Left)
			{
				if (xDif!=0)
				{
					if (xOffset>0 && xOffset <=xDif)
						xOffset--;
					else if (xOffset<0)
						xOffset=0;
				}
				Invalidate();
			}
			if (e.KeyCode==Keys.Right)
			{
				if (xOffset>=0 && xOffset <xDif)
					xOffset++;
				else if (xOffset>xDif)
					xOffset=0;
				Invalidate();
			}
			if (e.KeyCode==Keys.Enter)
			{
			}
			if (e.KeyCode==Keys.D1)
			{
			}
			if (e.KeyCode==Keys.D2)
			{
			}
			if (e.KeyCode==Keys.D3)
			{
			}
			if (e.KeyCode==Keys.D4)
			{
			}
			if (e.KeyCode==Keys.D5)
			{
			}
			if (e.KeyCode==Keys.D6)
			{
			}
			if (e.KeyCode==Keys.D7)
			{
			}
			if (e.KeyCode==Keys.D8)
			{
			}
			if (e.KeyCode==Keys.D9)
			{
			}
			if (e.KeyCode==Keys.F8)
			{
				
			}
			if (e.KeyCode==Keys.D0)
			{
				
			}
			if (e.KeyCode==Keys.F9)
			{
				
			}
		}

		private void frmShow_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if (mnuPan.Checked==true)
			{
				// With offsets (10, 5) the box shows source pixels 10 to 185 across and 5 to 183
				// down, drawn at the box's top-left corner; a new bitmap is made on every paint.
				rectBuff=new Rectangle(xOffset,yOffset,pictureBox1.Width,pictureBox1.Height);
				imgBuff=new Bitmap(pictureBox1.Width,pictureBox1.Height);
				Graphics g=Graphics.FromImage(imgBuff);
				g.DrawImage(imgPan,0,0,rectBuff,GraphicsUnit.Pixel);
				g.Dispose();
				pictureBox1.Image=imgBuff;
			}
		}

		/// <summary>
		/// Unchecking Pan puts the whole imgPan back in the box in place of the last cropped
		/// window.
		/// </summary>
		private void mnuPan_Click(object sender, System.EventArgs e)
		{
			if (mnuPan.Checked==false)
				mnuPan.Checked=true;
			else if (mnuPan.Checked==true)
			{
				mnuPan.Checked=false;
				pictureBox1.Image=imgPan;
			}
			Invalidate();
		}
	}
}
