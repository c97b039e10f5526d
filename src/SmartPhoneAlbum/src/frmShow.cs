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
		private bool bTurn=false;
		private bool bGrey=false;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem menuItem6;
		public string strImgFile;
		private int xOffset;
		private int yOffset;
		private int xDif;
		private int yDif;
		private System.Drawing.Rectangle rectBuff;
		private System.Windows.Forms.MenuItem menuItem7;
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
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.pictureBox1.Location = new System.Drawing.Point(0, 0);
			this.pictureBox1.Size = new System.Drawing.Size(176, 179);
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			this.mainMenu1.MenuItems.Add(this.menuItem2);
			this.menuItem1.Text = "Back";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			this.menuItem2.MenuItems.Add(this.menuItem3);
			this.menuItem2.MenuItems.Add(this.menuItem4);
			this.menuItem2.MenuItems.Add(this.menuItem5);
			this.menuItem2.MenuItems.Add(this.menuItem6);
			this.menuItem2.MenuItems.Add(this.menuItem7);
			this.menuItem2.Text = "Menu";
			this.menuItem3.Text = "Center";
			this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
			this.menuItem4.Text = "Stretch";
			this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
			this.menuItem5.Text = "Normal";
			this.menuItem5.Click += new System.EventHandler(this.menuItem5_Click);
			this.menuItem6.Text = "Mono-Colored";
			this.menuItem6.Click += new System.EventHandler(this.menuItem6_Click);
			this.menuItem7.Text = "Pan";
			this.menuItem7.Click += new System.EventHandler(this.menuItem7_Click);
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
			xDif=imgLarge.Width-pictureBox1.Width;
			yDif=imgLarge.Height-pictureBox1.Height;
			if (xDif<0)
				xDif=0;
			if (yDif<0)
				yDif=0;
		}

		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void menuItem3_Click(object sender, System.EventArgs e)
		{
			pictureBox1.SizeMode=PictureBoxSizeMode.CenterImage;
		}

		private void menuItem4_Click(object sender, System.EventArgs e)
		{
			pictureBox1.SizeMode=PictureBoxSizeMode.StretchImage;
		}

		private void menuItem5_Click(object sender, System.EventArgs e)
		{
			pictureBox1.SizeMode=PictureBoxSizeMode.Normal;
		}

		private void frmShow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
		}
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
							average=(pixels.R + pixels.G + pixels.B)/3;
							imgGrey.SetPixel(x,y,Color.FromArgb(average,average,average));
						}
					}
					bGrey=true;
				}
				pictureBox1.Image=(Image)imgGrey;
				bTurn=true;
			}
			else
			{
				pictureBox1.Image=(Image)imgBuffer;
				bTurn=false;
			}
			Cursor.Current=Cursors.Default;
		}
		private void menuItem6_Click(object sender, System.EventArgs e)
		{
			if (bTurn==false)
			{
				menuItem6.Text="Multi-Colored";
				TurnToGrey();
				imgPan=new Bitmap(imgGrey);

			}
			else
			{
				menuItem6.Text="Mono-Colored";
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
			if (menuItem7.Checked==true)
			{
				rectBuff=new Rectangle(xOffset,yOffset,pictureBox1.Width,pictureBox1.Height);
				imgBuff=new Bitmap(pictureBox1.Width,pictureBox1.Height);
				Graphics g=Graphics.FromImage(imgBuff);
				g.DrawImage(imgPan,0,0,rectBuff,GraphicsUnit.Pixel);
				g.Dispose();
				pictureBox1.Image=imgBuff;
			}
		}

		private void menuItem7_Click(object sender, System.EventArgs e)
		{
			if (menuItem7.Checked==false)
				menuItem7.Checked=true;
			else if (menuItem7.Checked==true)
			{
				menuItem7.Checked=false;
				pictureBox1.Image=imgPan;
			}
			Invalidate();
		}
	}
}
