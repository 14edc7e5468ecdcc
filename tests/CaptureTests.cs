/*
 * Drives a SnaptopForm on a live X display to check its screen captures and the actions that
 * follow them: saving in each image type, viewing, the clipboard, the choice form and the Print
 * Screen key. Each test starts from the base fixture's reset settings and empty cache folder, with
 * a borderless red 200 by 150 window at (100, 120) as a known target. Pixel colours, image sizes
 * and the files that land in the cache are what the tests check. Action codes used here are 1
 * save, 2 e-mail and 3 view, with 0 for a cancelled choice; area 1 takes the active window, and
 * the reset area takes the whole screen.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using NUnit.Framework;
using Sydavex.Snaptop.Properties;

namespace Sydavex.Snaptop.Tests
{
    [TestFixture]
    public class CaptureTests : Fixture
    {
        SnaptopForm snaptop;
        Form window;

        [SetUp]
        public void ShowWindow()
        {
            // A form made through NewSnaptop is disposed, with its keyboard grab, by the base
            // fixture's teardown.
            snaptop = NewSnaptop();
            window = new Form();
            window.FormBorderStyle = FormBorderStyle.None;
            window.StartPosition = FormStartPosition.Manual;
            // The window covers x 100 to 299 and y 120 to 269; the pixel checks below test just
            // inside and just outside these edges.
            window.Bounds = new Rectangle(100, 120, 200, 150);
            // Pure red, so IsRed can tell the window's pixels from the rest of the screen.
            window.BackColor = Color.Red;
            window.Show();
            // no window manager: the focus follows the pointer
            Ui.Run("xdotool", "mousemove 200 195");
            Ui.WaitFor(() => false, 300);
        }

        [TearDown]
        public void CloseWindows()
        {
            // Only the red window is disposed here; the SnaptopForm goes in the base fixture's
            // teardown.
            window.Dispose();
        }

        static bool IsRed(Color c)
        {
            // Exact match on 255, 0, 0, so a pixel blended with its neighbours does not count.
            return c.R == 255 && c.G == 0 && c.B == 0;
        }

        [Test]
        public void DesktopCaptureHoldsTheScreenWithTheWindowInPlace()
        {
            // With false the test expects the whole desktop, as large as the primary screen.
            Bitmap desktop = (Bitmap)Ui.Call(snaptop, "GetDesktopWindowCaptureAsBitmap", false);
            Assert.AreEqual(Screen.PrimaryScreen.Bounds.Size, desktop.Size);
            // (101, 121) and (298, 268) lie one pixel inside the corners (100, 120) and (299,
            // 269); (99, 119) and (301, 271) lie outside, so the window must sit in place at its
            // own scale.
            Assert.IsTrue(IsRed(desktop.GetPixel(101, 121)));
            Assert.IsTrue(IsRed(desktop.GetPixel(298, 268)));
            Assert.IsFalse(IsRed(desktop.GetPixel(99, 119)));
            Assert.IsFalse(IsRed(desktop.GetPixel(301, 271)));
        }

        [Test]
        public void ActiveWindowCaptureHoldsTheWindowAlone()
        {
            // With true the capture must be the focused red window alone, 200 by 150, red from
            // corner (0, 0) to corner (199, 149).
            Bitmap active = (Bitmap)Ui.Call(snaptop, "GetDesktopWindowCaptureAsBitmap", true);
            Assert.AreEqual(new Size(200, 150), active.Size);
            Assert.IsTrue(IsRed(active.GetPixel(0, 0)));
            Assert.IsTrue(IsRed(active.GetPixel(199, 149)));
        }

        [Test]
        public void SaveWritesTheChosenType()
        {
            // Listed in the order of the dialog's file type choices, so index i both selects the
            // type and names the format expected.
            ImageFormat[] formats = {
                ImageFormat.Png, ImageFormat.Jpeg, ImageFormat.Tiff, ImageFormat.Gif, ImageFormat.Bmp };
            SaveFileDialog dialog = Ui.Get<SaveFileDialog>(snaptop, "saveFileDialog1");
            for (int i = 0; i < formats.Length; i++)
            {
                // No extension is given; the pattern "shot" + i + "*" below finds the file
                // whatever extension the save adds.
                string file = Path.Combine(cache, "shot" + i);
                Ui.Answering<Form>(form =>
                {
                    Ui.Get<ComboBox>(dialog, "fileTypeComboBox").SelectedIndex = i;
                    Ui.Get<ComboBox>(dialog, "fileNameComboBox").Text = file;
                    Ui.Click(dialog, "openSaveButton");
                }, () => Ui.Get<ToolStripMenuItem>(snaptop, "saveToolStripMenuItem").PerformClick());
                string saved = Directory.GetFiles(cache, "shot" + i + "*")[0];
                using (Image image = Image.FromFile(saved))
                {
                    Assert.AreEqual(formats[i].Guid, image.RawFormat.Guid, saved);
                    // A saved file holds the full desktop, not the active window.
                    Assert.AreEqual(Screen.PrimaryScreen.Bounds.Size, image.Size);
                }
            }
        }

        [Test]
        public void SaveToAnUnwritablePathTellsTheErrorAndSavesAgain()
        {
            SaveFileDialog dialog = Ui.Get<SaveFileDialog>(snaptop, "saveFileDialog1");
            // save fills in only the file name and keeps the dialog's current type.
            Action<string> save = file => Ui.Answering<Form>(form =>
            {
                Ui.Get<ComboBox>(dialog, "fileNameComboBox").Text = file;
                Ui.Click(dialog, "openSaveButton");
            }, () => Ui.Get<ToolStripMenuItem>(snaptop, "saveToolStripMenuItem").PerformClick());
            // /proc refuses new files, so the first save fails; the error box is answered OK and
            // must not stop the next save.
            Ui.AnsweringBox(box => box.DialogResult = DialogResult.OK, () => save("/proc/shot.png"));
            save(Path.Combine(cache, "shot.png"));
            // Only the second save lands in the cache, so exactly one file.
            Assert.AreEqual(1, CachedFiles().Length);
        }

        [Test]
        public void ViewPutsThePngInTheCacheAndOpensTheViewer()
        {
            // View writes a PNG into the cache folder that the base fixture registers as the
            // user's Cache shell folder, then starts a viewer on it.
            Ui.Get<ToolStripMenuItem>(snaptop, "openToolStripMenuItem").PerformClick();
            string[] files = CachedFiles();
            Assert.AreEqual(1, files.Length);
            StringAssert.EndsWith(".png", files[0]);
            using (Image image = Image.FromFile(files[0]))
            {
                Assert.AreEqual(ImageFormat.Png.Guid, image.RawFormat.Guid);
            }
            // The viewer must show up within 10 seconds; Viewers also ends it.
            Assert.IsTrue(Ui.WaitFor(() => Viewers(files[0]) > 0, 10000), "no viewer");
        }

        /// <summary>Counts, and ends, the processes that show file.</summary>
        static int Viewers(string file)
        {
            int found = 0;
            // Matches file as a substring of each process's command line, so passing the cache
            // folder ends viewers of any file in it.
            foreach (string dir in Directory.GetDirectories("/proc"))
            {
                // Directories that are not processes, or processes that end meanwhile, throw here
                // and are passed over.
                try
                {
                    if (File.ReadAllText(Path.Combine(dir, "cmdline")).Contains(file))
                    {
                        found++;
                        // The directory name is the process id.
                        System.Diagnostics.Process.GetProcessById(int.Parse(Path.GetFileName(dir))).Kill();
                    }
                }
                catch (Exception) { }
            }
            return found;
        }

        [Test]
        public void ClipboardHoldsTheCaptureWhenSet()
        {
            // Mono's clipboard tells that it holds an image, but gives none back
            foreach (bool copy in new bool[] { false, true })
            {
                // False first, then true, so a capture must appear on the clipboard only when
                // asked.
                Settings.Default.CopyToClipboard = copy;
                // Cleared first so an image from the previous run cannot pass the check.
                Clipboard.Clear();
                Ui.Get<ToolStripMenuItem>(snaptop, "openToolStripMenuItem").PerformClick();
                Assert.AreEqual(copy, Clipboard.ContainsImage());
            }
            // Both views started viewers; passing the cache folder ends them all.
            Viewers(cache);
        }

        [Test]
        public void DoubleClickUsesThePrintScreenAreaAndAction()
        {
            // Area 1 takes the active window and action 3 views, so a double click must leave one
            // 200 by 150 PNG in the cache.
            Settings.Default.PrntScreenArea = 1;
            Settings.Default.PrntScreenAction = 3;
            Ui.Call(snaptop, "notifyIcon1_DoubleClick", null, EventArgs.Empty);
            string[] files = CachedFiles();
            Assert.AreEqual(1, files.Length);
            using (Image image = Image.FromFile(files[0]))
            {
                Assert.AreEqual(new Size(200, 150), image.Size);
            }
            Viewers(cache);
        }

        [Test]
        public void EachModifierTakesItsOwnAreaAndAction()
        {
            // Only Shift keeps its area at the reset value, the whole screen; Alt and Ctrl take
            // the window.
            Settings.Default.PrntScreenAction = 1;
            Settings.Default.AltPrntScreenArea = 1;
            Settings.Default.AltPrntScreenAction = 2;
            Settings.Default.ShiftPrntScreenAction = 3;
            Settings.Default.CtrlPrntScreenArea = 1;
            Settings.Default.CtrlPrntScreenAction = 1;
            // Keys.None leaves Keys.Snapshot alone below, which is Print Screen with no modifier.
            Keys[] keys = { Keys.None, Keys.Alt, Keys.Shift, Keys.Control };
            int[] actions = { 1, 2, 3, 1 };
            bool[] window = { false, true, false, true };
            for (int i = 0; i < keys.Length; i++)
            {
                // The DoWork handler is called directly with the key event as argument; the chosen
                // action comes back in work.Result and the capture in the form's _capture field.
                DoWorkEventArgs work = new DoWorkEventArgs(new KeyEventArgs(Keys.Snapshot | keys[i]));
                Ui.Call(snaptop, "backgroundWorker1_DoWork", null, work);
                Assert.AreEqual(actions[i], work.Result, keys[i].ToString());
                Assert.AreEqual(window[i] ? 200 : Screen.PrimaryScreen.Bounds.Width,
                    Ui.Get<Image>(snaptop, "_capture").Width, keys[i].ToString());
            }
        }

        [Test]
        public void AskLeadsEachChoiceToItsAction()
        {
            // With reset settings Print Screen alone asks; each button of the choice form must
            // yield its action code, cancel giving 0.
            string[] buttons = { "emailButton", "saveButton", "viewButton", "cancelButton" };
            int[] actions = { 2, 1, 3, 0 };
            snaptop.Show();
            for (int i = 0; i < buttons.Length; i++)
            {
                DoWorkEventArgs work = new DoWorkEventArgs(new KeyEventArgs(Keys.Snapshot));
                Ui.Answering<ChoiceForm>(choice => Ui.Click(choice, buttons[i]),
                    () => Ui.Call(snaptop, "backgroundWorker1_DoWork", null, work));
                Assert.AreEqual(actions[i], work.Result, buttons[i]);
            }
        }

        [Test]
        public void PrintScreenKeyRunsItsActionThroughTheKeyboardGrab()
        {
            // Ctrl+Print is caught by the X grab that GlobalEventProvider sets for Print with Ctrl
            // among other modifiers and polls every 50 ms on the thread that created it; action 3
            // then writes a PNG to the cache.
            Settings.Default.CtrlPrntScreenAction = 3;
            snaptop.Show();
            Ui.Run("xdotool", "key ctrl+Print");
            Assert.IsTrue(Ui.WaitFor(() => CachedFiles().Length == 1, 10000), "no PNG from Ctrl+Print");
            Viewers(cache);
        }

        [Test]
        public void PrintScreenKeyAsksOnTheFormsThread()
        {
            // as under a debugger on Windows: a control touched from another thread throws
            Control.CheckForIllegalCrossThreadCalls = true;
            // The flag is static, so finally puts it back before any other test runs.
            try
            {
                snaptop.Show();
                // The choice form must come up and be answered; if the key's handler touched it
                // from a worker thread, the check above would throw instead.
                Ui.Answering<Form>(form => Ui.Click((ChoiceForm)form, "viewButton"), () =>
                {
                    Ui.Run("xdotool", "key Print");
                    Ui.WaitFor(() => CachedFiles().Length == 1, 10000);
                });
                Assert.AreEqual(1, CachedFiles().Length, "no PNG from Print");
            }
            finally
            {
                Control.CheckForIllegalCrossThreadCalls = false;
            }
            Viewers(cache);
        }

        [Test]
        public void SettingsOpenFromTheTray()
        {
            Ui.Answering<SettingsForm>(settings =>
            {
                // Four actions, codes 0 to 3.
                Assert.AreEqual(4, Ui.Get<ComboBox>(settings, "prntScrnActionComboBox").Items.Count);
                Ui.Click(settings, "cancelButton");
            }, () => Ui.Get<ToolStripMenuItem>(snaptop, "settingsToolStripMenuItem").PerformClick());
        }
    }
}
