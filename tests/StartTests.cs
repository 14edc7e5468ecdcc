/*
 * Checks what starting SnaptopForm does: the first run's registration and welcome, the Dutch and
 * German cultures, the about box and the exit. Forms come from NewSnaptop, so the base fixture
 * disposes them after each test.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using Sydavex.Snaptop.Properties;

namespace Sydavex.Snaptop.Tests
{
    [TestFixture]
    public class StartTests : Fixture
    {
        [Test]
        public void FirstStartRegistersTheProgramAndLaterStartsDoNot()
        {
            SnaptopForm first = NewSnaptop();
            first.Show();
            // The first show must clear FirstRun, register the program to start with Windows, show
            // the welcome balloon and leave only the tray icon.
            Assert.IsTrue(Ui.WaitFor(() => !Settings.Default.FirstRun, 5000));
            Assert.IsTrue(StartupApp.IsStartupApp());
            Assert.IsTrue(Ui.WaitFor(() => Ui.Balloon() == Resources.FirstRun, 5000), "no welcome");
            Assert.IsTrue(Ui.Get<NotifyIcon>(first, "notifyIcon1").Visible);
            Assert.IsFalse(first.Visible);
            // The entry is removed and the settings reloaded, so FirstRun must come back false
            // from storage and the later start must add nothing.
            StartupApp.RemoveStartupApp();
            Settings.Default.Reload();
            Assert.IsFalse(Settings.Default.FirstRun, "FirstRun was not saved");
            SnaptopForm later = NewSnaptop();
            later.Show();
            Ui.WaitFor(() => !later.Visible, 5000);
            Assert.IsFalse(StartupApp.IsStartupApp());
        }

        [Test]
        public void StartAppliesTheDutchOrGermanCulture()
        {
            // Parallel arrays: for each culture the save menu text, the choice form's question and
            // a resource string in that language.
            string[] cultures = { "nl-NL", "de-DE" };
            string[] menu = { "&Opslaan...", "&Speichern..." };
            string[] question = { "Wat wilt u met de schermafdruk doen?", "Was möchten Sie mit dem Bildschirmfoto tun?" };
            string[] sent = { "De schermafdruk is verstuurd.", "Das Bildschirmfoto wurde gesendet." };
            CultureInfo before = Thread.CurrentThread.CurrentUICulture;
            try
            {
                for (int i = 0; i < cultures.Length; i++)
                {
                    Settings.Default.Culture = cultures[i];
                    // Creating the form must apply the stored culture, so the choice form and
                    // Resources made after it speak that language.
                    SnaptopForm form = NewSnaptop();
                    using (ChoiceForm choice = new ChoiceForm())
                    {
                        Assert.AreEqual(menu[i], Ui.Get<ToolStripMenuItem>(form, "saveToolStripMenuItem").Text);
                        Assert.AreEqual(question[i], Ui.Get<Label>(choice, "questionLabel").Text);
                        Assert.AreEqual(sent[i], Resources.ScreenshotSent);
                    }
                }
            }
            finally
            {
                // Restores both cultures, which starting the form is expected to change for this
                // thread, so later tests run in the culture they started in.
                Thread.CurrentThread.CurrentCulture = before;
                Thread.CurrentThread.CurrentUICulture = before;
            }
        }

        [Test]
        public void AboutShowsTheAssemblyData()
        {
            SnaptopForm form = NewSnaptop();
            string text = null;
            Ui.Answering<AboutBox>(about =>
            {
                // Collects the text of every control, one per line, to search it below.
                foreach (Control c in about.Controls) text += c.Text + "\n";
                about.Close();
            }, () => Ui.Get<ToolStripMenuItem>(form, "aboutToolStripMenuItem").PerformClick());
            StringAssert.Contains("Version 1.0.0.0", text);
            StringAssert.Contains("Sydavex", text);
            StringAssert.Contains("Copyright", text);
            StringAssert.Contains("screenshots", text);
        }

        [Test]
        public void ExitClosesTheProgramAndRemovesTheIcon()
        {
            SnaptopForm form = NewSnaptop();
            form.Show();
            NotifyIcon icon = Ui.Get<NotifyIcon>(form, "notifyIcon1");
            Ui.Get<ToolStripMenuItem>(form, "exitToolStripMenuItem").PerformClick();
            // Exit must dispose the form and take the icon out of the tray, as read from its
            // systray_active field.
            Assert.IsTrue(form.IsDisposed);
            Assert.IsFalse(Ui.Get<bool>(icon, "systray_active"), "the icon is still in the tray");
        }
    }
}
