/*
 * Browses folders from the root in a list view and opens image files in a viewer form.
 * frmMain_Load loads the folder and file icons into the image list and shows the root. Activating
 * an item or choosing Up Dir changes the depth counter and calls ShowDir on the path stored for
 * that level. fullPath works as a stack of absolute paths indexed by depth, each level built from
 * the one above it. Callers reset the image list to the folder icon (index 0) and the file icon
 * (index 1) before each ShowDir.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;

namespace SmartPhoneAlbum
{
	public class frmMain : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListView lstShowImg;
		private System.Windows.Forms.ImageList imgThumbnail;
		private System.Drawing.Image imgThumb;
		/// <summary>
		/// Path of each open level, indexed by depth; fullPath[0] is the root separator, and the
		/// array holds 128 levels.
		/// </summary>
		private string [] fullPath;
		/// <summary>
		/// Current level in fullPath; 0 means the root.
		/// </summary>
		private int depth=0;
		private System.Drawing.Image folderIcon;
		private System.Drawing.Image fileIcon;
		private System.Windows.Forms.MainMenu mainMenu2;
		private System.Windows.Forms.MenuItem mnuUpDir;
		private System.Windows.Forms.MenuItem mnuQuit;
		private string fileT;
		public frmMain()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		private void InitializeComponent()
		{
			this.lstShowImg = new System.Windows.Forms.ListView();
			this.imgThumbnail = new System.Windows.Forms.ImageList();
			this.mainMenu2 = new System.Windows.Forms.MainMenu();
			this.mnuUpDir = new System.Windows.Forms.MenuItem();
			this.mnuQuit = new System.Windows.Forms.MenuItem();
			this.lstShowImg.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lstShowImg.Location = new System.Drawing.Point(0, 1);
			this.lstShowImg.Size = new System.Drawing.Size(176, 180);
			this.lstShowImg.ItemActivate += new System.EventHandler(this.lstShowImg_ItemActivate);
			this.imgThumbnail.ImageSize = new System.Drawing.Size(32, 32);
			this.imgThumbnail.Images.Clear();
			this.mainMenu2.MenuItems.Add(this.mnuUpDir);
			this.mainMenu2.MenuItems.Add(this.mnuQuit);
			this.mnuUpDir.Text = "Up Dir";
			this.mnuUpDir.Click += new System.EventHandler(this.mnuUpDir_Click);
			this.mnuQuit.Text = "Exit";
			this.mnuQuit.Click += new System.EventHandler(this.mnuQuit_Click);
			this.ClientSize = new System.Drawing.Size(176, 180);
			this.Controls.Add(this.lstShowImg);
			this.Menu = this.mainMenu2;
			this.Text = "SmartPhoneAlbum";
			this.Load += new System.EventHandler(this.frmMain_Load);
		}
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		static void Main()
		{
			Application.Run(new frmMain());
		}

		private void frmMain_Load(object sender, System.EventArgs e)
		{
			Assembly myAssembly=Assembly.GetExecutingAssembly();
			fullPath=new string[128];
			folderIcon=new Bitmap(myAssembly.GetManifestResourceStream("SmartPhoneAlbum.foldericon.bmp"));
			fileIcon=new Bitmap(myAssembly.GetManifestResourceStream("SmartPhoneAlbum.fileicon.bmp"));
			imgThumbnail.Images.Add(folderIcon);
			imgThumbnail.Images.Add(fileIcon);
			lstShowImg.LargeImageList=imgThumbnail;
			
			fullPath[0]=Path.DirectorySeparatorChar.ToString();
			ShowDir(fullPath[0]);
		}
		/// <summary>
		/// Fills the list with the sub-folders and then the files of newdir, giving image files
		/// their own thumbnail and other entries the shared icons.
		/// </summary>
		private void ShowDir(string newdir)
		{
			Cursor.Current=Cursors.WaitCursor;
			string [] fileDirs;
			string [] files;
			string shortName;
			string shortOneFile;
			string strLeaf;
			
			try
			{
				fileDirs=Directory.GetDirectories(newdir);
				files=Directory.GetFiles(newdir);
			}
			catch (Exception)
			{
				// Listing failed, so the level the caller just entered is undone and the list
				// keeps showing the previous folder.
				depth--;
				return;
			}
			lstShowImg.Items.Clear();
			if (depth!=0)
			{
				ListViewItem newLVItem=new ListViewItem("..");
				newLVItem.ImageIndex=0;
				lstShowImg.Items.Add(newLVItem);
			}
			lstShowImg.BeginUpdate();
			foreach (string file in fileDirs)
			{
				// At the root an entry such as \Foo keeps its whole text; deeper, \Foo\Bar under
				// newdir \Foo loses that prefix and becomes \Bar. Either way the next step drops
				// the leading separator, giving Foo or Bar.
				if (depth==0)
					shortName=file;
				else
					shortName=file.Remove(0,newdir.Length);
				strLeaf=shortName.Remove(0,1);
				ListViewItem LVItem=new ListViewItem(strLeaf);
				LVItem.ImageIndex=0;
				lstShowImg.Items.Add(LVItem);
			}
			// Thumbnails go after the two fixed icons, so the first image gets index 2; a file
			// that fails to load still adds the file icon so later indices stay aligned.
			int imageIndex=1;
			foreach (string file in files)
			{
				if (depth==0)
				{
					shortOneFile=file;
					fileT=file;
				}
				else
					shortOneFile=file.Remove(0,newdir.Length);
				strLeaf=shortOneFile.Remove(0,1);
				ListViewItem LVItem=new ListViewItem(strLeaf);
				if (strLeaf.EndsWith(".JPG") || strLeaf.EndsWith(".jpg") || strLeaf.EndsWith(".GIF") ||
					strLeaf.EndsWith(".gif")|| strLeaf.EndsWith(".BMP")|| strLeaf.EndsWith(".bmp"))
				{
					imageIndex++;
					try
					{
						imgThumb=new Bitmap(file);
					}
					catch (ArgumentException)
					{
						imgThumb=fileIcon;
					}
					imgThumbnail.Images.Add(imgThumb);
					LVItem.ImageIndex=imageIndex;
				}
				else
					LVItem.ImageIndex=1;
				lstShowImg.Items.Add(LVItem);
			}
			lstShowImg.EndUpdate();
			Cursor.Current=Cursors.Default;
		}

		/// <summary>
		/// Opening ".." steps back one level; any other item is appended to the parent path, e.g.
		/// "\" + "Foo" at depth 1, then "\Foo" + "\Bar" at depth 2.
		/// </summary>
		private void lstShowImg_ItemActivate(object sender, System.EventArgs e)
		{
			string path;
			ListViewItem selItem=lstShowImg.Items[lstShowImg.SelectedIndices[0]];
			if (selItem.Text!="..")
			{
				depth++;
				if (depth==1)
					path=selItem.Text;
				else
					path=Path.DirectorySeparatorChar+selItem.Text;
				fullPath[depth]=fullPath[depth-1]+path;
			}
			else
			{
				depth--;
			}
			if (fullPath[depth].EndsWith(".jpg") || fullPath[depth].EndsWith(".bmp") ||
				fullPath[depth].EndsWith(".gif")  || fullPath[depth].EndsWith(".JPG") || fullPath[depth].EndsWith(".BMP") ||
				fullPath[depth].EndsWith(".GIF"))
			{
				// The file path is read from fullPath before depth is lowered, so the image never
				// stays on the level stack while the modal viewer is open.
				frmShow frmNewForm=new frmShow(this);
				frmNewForm.strImgFile=fullPath[depth];
				depth--;
				frmNewForm.ShowDialog();
			}
			else if (Directory.Exists(fullPath[depth]))
			{
				imgThumbnail.Images.Clear();
				imgThumbnail.Images.Add(folderIcon);
				imgThumbnail.Images.Add(fileIcon);
				ShowDir(fullPath[depth]);
			}
			else
				depth--;
		}
		
		

		private void mnuUpDir_Click(object sender, System.EventArgs e)
		{
			if (depth!=0)
				depth--;
			imgThumbnail.Images.Clear();
			imgThumbnail.Images.Add(folderIcon);
			imgThumbnail.Images.Add(fileIcon);
			ShowDir(fullPath[depth]);
		}

		private void mnuQuit_Click(object sender, System.EventArgs e)
		{
			Application.Exit();
		}
	}
}
