/*
 * xUnit tests that drive the album program's main window and image viewer the way a user would,
 * reading private fields and calling protected handlers by name. Each test gets its own instance,
 * so each gets its own temporary folder. The folder holds a subfolder, three generated pictures, a
 * text file and an empty .jpg. The constructor also shows a main window listing the root. Browse
 * walks from that root listing down into the folder. Views that open modally are checked from a
 * timer that fires inside their message loop. Dispose closes every open form and deletes the
 * folder.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SmartPhoneAlbum;
using Xunit;

// Windows Forms under Mono has one X connection: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SmartPhoneAlbum.Tests
{
	// Drives the real forms as the program does; their controls are private, so they are reached by reflection.
	public class AlbumTests : IDisposable
	{
		readonly string dir = Path.Combine(Path.GetTempPath(), "album" + Guid.NewGuid().ToString("N"));
		readonly frmMain main = new frmMain();

		public AlbumTests()
		{
			Directory.CreateDirectory(Path.Combine(dir, "sub"));
			// Files that aren't images are d.txt and the empty e.jpg; c.BMP has an upper-case
			// extension and is large enough to be cut down when panned.
			Picture(8, 8).Save(Path.Combine(dir, "a.jpg"), ImageFormat.Jpeg);
			Picture(8, 8).Save(Path.Combine(dir, "b.gif"), ImageFormat.Gif);
			Picture(200, 200).Save(Path.Combine(dir, "c.BMP"), ImageFormat.Bmp);
			File.WriteAllText(Path.Combine(dir, "d.txt"), "text");
			File.WriteAllText(Path.Combine(dir, "e.jpg"), "");
			main.Show();
		}

		public void Dispose()
		{
			// Copied first, because disposing a form changes the collection being walked.
			foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
				form.Dispose();
			Directory.Delete(dir, true);
		}

		// Pixel (x, y) is (x, y, 100), so a pixel tells where it came from.
		static Bitmap Picture(int width, int height)
		{
			// Color.FromArgb takes 0 to 255, so a side longer than 256 pixels would throw.
			Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format24bppRgb);
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
					bitmap.SetPixel(x, y, Color.FromArgb(x, y, 100));
			return bitmap;
		}

		static T Field<T>(object owner, string name)
		{
			// A wrong name makes GetField return null, and the test fails with
			// NullReferenceException.
			return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
		}

		static void Call(object owner, string name, object argument)
		{
			owner.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, new[] { argument });
		}

		static void Click(object owner, string item)
		{
			Field<MenuItem>(owner, item).PerformClick();
		}

		// Does the action once the program's message loop runs; a loop still running long after is ended, and the test fails.
		static Timer Soon(Action action)
		{
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				// The interval doubles as state: 100 means the action hasn't run yet, 3000 means
				// this tick is the fallback.
				if (timer.Interval == 100)
				{
					timer.Interval = 3000;
					action();
				}
				else
				{
					timer.Stop();
					foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
						form.Dispose();
				}
			};
			timer.Start();
			return timer;
		}

		ListView List { get { return Field<ListView>(main, "lstShowImg"); } }

		string[] Names { get { return List.Items.Cast<ListViewItem>().Select(item => item.Text).ToArray(); } }

		int Icon(string name)
		{
			// Single throws when the name is absent or listed twice.
			return List.Items.Cast<ListViewItem>().Single(item => item.Text == name).ImageIndex;
		}

		void Activate(string name)
		{
			foreach (ListViewItem item in List.Items)
				item.Selected = item.Text == name;
			// Only the named item is left selected before the list's ItemActivate handlers are
			// raised.
			Call(List, "OnItemActivate", EventArgs.Empty);
		}

		void Browse()
		{
			// A path such as "/tmp/albumX" gives "tmp" then "albumX"; RemoveEmptyEntries drops the
			// empty piece before the leading separator.
			foreach (string name in dir.Split(new[] { Path.DirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries))
				Activate(name);
		}

		frmShow View(string file)
		{
			// Shown modelessly, so a test can keep working with it without a timer.
			frmShow view = new frmShow(main);
			view.strImgFile = Path.Combine(dir, file);
			view.Show();
			return view;
		}

		static Bitmap Image(frmShow view)
		{
			return (Bitmap)Field<PictureBox>(view, "pictureBox1").Image;
		}

		[Fact]
		public void StartListsTheRootsFolders()
		{
			// Substring(1) turns "/tmp" into "tmp", the item text; folders are listed first, with
			// icon 0.
			string[] folders = Directory.GetDirectories("/").Select(folder => folder.Substring(1)).ToArray();
			Assert.Equal(folders, Names.Take(folders.Length));
			Assert.All(folders, folder => Assert.Equal(0, Icon(folder)));
			Assert.DoesNotContain("..", Names);
		}

		[Fact]
		public void BrowseShowsFoldersThumbnailsAndFiles()
		{
			Browse();
			Assert.Equal("..", Names[0]);
			Assert.Equal(0, Icon("sub"));
			// Thumbnails take indices 2 to 5 in some order; the empty e.jpg still gets one, so the
			// list holds 2 icons plus 4 thumbnails.
			Assert.Equal(new[] { 2, 3, 4, 5 }, new[] { "a.jpg", "b.gif", "c.BMP", "e.jpg" }.Select(Icon).OrderBy(i => i));
			Assert.Equal(6, Field<ImageList>(main, "imgThumbnail").Images.Count);
			Assert.Equal(1, Icon("d.txt"));
		}

		[Fact]
		public void DotDotAndUpDirGoBackAndUpDirStopsAtTheRoot()
		{
			// Read before Browse, while the window still shows the root.
			string[] root = Names;
			Browse();
			Activate("..");
			Assert.Contains(Path.GetFileName(dir), Names);
			Activate(Path.GetFileName(dir));
			Click(main, "mnuUpDir");
			Assert.Contains(Path.GetFileName(dir), Names);
			// With "/tmp/albumX" this clicks twice, from "/tmp" to the root and once more at the
			// root, which must stay there.
			foreach (char separator in dir.Where(c => c == Path.DirectorySeparatorChar))
				Click(main, "mnuUpDir");
			Assert.Equal(root, Names);
		}

		[Fact]
		public void AFileThatIsNotAnImageLeavesTheListAndThePlace()
		{
			Browse();
			string[] before = Names;
			Activate("d.txt");
			Activate("e.jpg");
			Assert.Equal(before, Names);
			Assert.Empty(Application.OpenForms.OfType<frmShow>());
			// Still 6: activating a non-image doesn't reload the thumbnails.
			Assert.Equal(6, Field<ImageList>(main, "imgThumbnail").Images.Count);
			Activate("sub");
			Assert.Equal(new[] { ".." }, Names);
		}

		[Fact]
		public void AnImageOpensModallyAndBackReturnsToTheFolder()
		{
			Browse();
			string[] before = Names;
			bool modal = false;
			Color pixel = Color.Empty;
			// Armed before Activate, because Activate doesn't return until the modal view closes.
			Timer timer = Soon(delegate
			{
				frmShow view = Application.OpenForms.OfType<frmShow>().Single();
				modal = view.Modal;
				pixel = Image(view).GetPixel(5, 7);
				Click(view, "mnuBack");
			});
			Activate("c.BMP");
			// Still enabled means the fallback tick never had to close the view.
			Assert.True(timer.Enabled);
			timer.Stop();
			Assert.True(modal);
			Assert.Equal(Color.FromArgb(5, 7, 100).ToArgb(), pixel.ToArgb());
			Assert.Empty(Application.OpenForms.OfType<frmShow>());
			Assert.Equal(before, Names);
		}

		[Fact]
		public void CenterStretchAndNormalSetTheSizeMode()
		{
			frmShow view = View("c.BMP");
			PictureBox box = Field<PictureBox>(view, "pictureBox1");
			Click(view, "mnuCenter");
			Assert.Equal(PictureBoxSizeMode.CenterImage, box.SizeMode);
			Click(view, "mnuStretch");
			Assert.Equal(PictureBoxSizeMode.StretchImage, box.SizeMode);
			Click(view, "mnuNormal");
			Assert.Equal(PictureBoxSizeMode.Normal, box.SizeMode);
		}

		[Fact]
		public void MonoColoredTurnsGreyAndBack()
		{
			frmShow view = View("c.BMP");
			Click(view, "mnuMonoColored");
			Assert.Equal("Multi-Colored", Field<MenuItem>(view, "mnuMonoColored").Text);
			for (int y = 0; y < 200; y += 9)
				for (int x = 0; x < 200; x += 7)
				{
					// Integer division: at (7, 9), 116 / 3 gives 38.
					int average = (x + y + 100) / 3;
					Assert.Equal(Color.FromArgb(average, average, average).ToArgb(), Image(view).GetPixel(x, y).ToArgb());
				}
			Click(view, "mnuMonoColored");
			Assert.Equal("Mono-Colored", Field<MenuItem>(view, "mnuMonoColored").Text);
			Assert.Equal(Color.FromArgb(150, 30, 100).ToArgb(), Image(view).GetPixel(150, 30).ToArgb());
		}

		[Fact]
		public void PanMovesTheViewWithTheArrowKeysUpToTheEdge()
		{
			frmShow view = View("c.BMP");
			view.Update();
			Click(view, "mnuPan");
			view.Update();
			// Panning shows only a 176 by 179 part of the 200 by 200 picture.
			Assert.Equal(new Size(176, 179), Image(view).Size);
			// Up and Left do nothing at the top-left edge; three Rights and two Downs move the
			// corner to (3, 2), one pixel a key.
			foreach (Keys key in new[] { Keys.Up, Keys.Left, Keys.Right, Keys.Right, Keys.Right, Keys.Down, Keys.Down })
				Call(view, "OnKeyDown", new KeyEventArgs(key));
			view.Update();
			Assert.Equal(Color.FromArgb(3, 2, 100).ToArgb(), Image(view).GetPixel(0, 0).ToArgb());
			// Forty more Rights stop at x = 200 - 176 = 24.
			for (int i = 0; i < 40; i++)
				Call(view, "OnKeyDown", new KeyEventArgs(Keys.Right));
			view.Update();
			Assert.Equal(Color.FromArgb(200 - 176, 2, 100).ToArgb(), Image(view).GetPixel(0, 0).ToArgb());
			Click(view, "mnuMonoColored");
			Call(view, "OnKeyDown", new KeyEventArgs(Keys.Down));
			view.Update();
			// Pan keeps grey mode: corner (24, 3) gives (24 + 3 + 100) / 3 = 42.
			int average = (200 - 176 + 3 + 100) / 3;
			Assert.Equal(Color.FromArgb(average, average, average).ToArgb(), Image(view).GetPixel(0, 0).ToArgb());
			Click(view, "mnuPan");
			Assert.Equal(new Size(200, 200), Image(view).Size);
		}

		[Fact]
		public void ExitClosesTheProgramsWindow()
		{
			// A separate window, because Application.Run needs one that isn't shown yet.
			frmMain program = new frmMain();
			Timer timer = Soon(delegate { Click(program, "mnuQuit"); });
			Application.Run(program);
			Assert.True(timer.Enabled);
			timer.Stop();
			Assert.False(program.Visible);
		}
	}
}
