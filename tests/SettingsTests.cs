/*
 * Drives SettingsForm through its controls to check that OK stores every field, that the next open
 * loads them back, that cancel keeps the stored values, and that the e-mail options enable and
 * disable each other. Open shows a new form modally and disposes it once answer has closed it with
 * OK or cancel. Stored values are read back through Settings.Default after Reload, and the start
 * entry through StartupApp.
 */
using System;
using System.Security.Cryptography;
using System.Windows.Forms;
using NUnit.Framework;
using Sydavex.Snaptop.Properties;

namespace Sydavex.Snaptop.Tests
{
    [TestFixture]
    public class SettingsTests : Fixture
    {
        static void Open(Action<SettingsForm> answer)
        {
            using (SettingsForm settings = new SettingsForm())
            {
                Ui.Answering<SettingsForm>(answer, () => settings.ShowDialog());
            }
        }

        static T Control<T>(SettingsForm form, string name)
        {
            return Ui.Get<T>(form, name);
        }

        [Test]
        public void OkSavesEveryFieldAndTheNextOpenLoadsIt()
        {
            // Area and action for each of the four key combinations; values holds 0 or 1 for areas
            // and 0 to 3 for actions, in the order the settings are read back below.
            string[] combos = { "prntScrnAreaComboBox", "prntScrnActionComboBox",
                "altPrntScrnAreaComboBox", "altPrntScrnActionComboBox",
                "shiftPrntScrnAreaComboBox", "shiftPrntScrnActionComboBox",
                "ctrlPrntScrnAreaComboBox", "ctrlPrntScrnActionComboBox" };
            int[] values = { 1, 3, 0, 2, 1, 1, 0, 3 };
            string[] texts = { "toEmailAddressTextBox", "fromEmailAddressTextBox",
                "mailServerTextBox", "userNameTextBox", "passwordTextBox" };
            string[] entered = { "you@example.org", "me@example.org", "localhost", "me", "geheim" };
            // enterMessageCheckBox is left out, since checking it turns the notification off.
            string[] checks = { "clipboardCheckBox", "showNotificationCheckBox",
                "authenticationCheckBox", "sslCheckBox", "startWhenWindowsStartsCheckBox" };
            Open(form =>
            {
                // Reset settings open on language index 0, with four actions and two areas to
                // choose.
                Assert.AreEqual(0, Control<ComboBox>(form, "languageComboBox").SelectedIndex);
                Assert.AreEqual(4, Control<ComboBox>(form, "prntScrnActionComboBox").Items.Count);
                Assert.AreEqual(2, Control<ComboBox>(form, "prntScrnAreaComboBox").Items.Count);
                // Changing the language must warn that a restart is needed; answered OK, the
                // change stays.
                Ui.AnsweringBox(box =>
                {
                    Assert.AreEqual(Resources.RestartRequired, Ui.Get<string>(box, "msgbox_text"));
                    box.DialogResult = DialogResult.OK;
                },
                    () => Control<ComboBox>(form, "languageComboBox").SelectedIndex = 2);
                for (int i = 0; i < combos.Length; i++) Control<ComboBox>(form, combos[i]).SelectedIndex = values[i];
                for (int i = 0; i < texts.Length; i++) Control<TextBox>(form, texts[i]).Text = entered[i];
                foreach (string check in checks) Control<CheckBox>(form, check).Checked = true;
                Ui.Click(form, "okButton");
            });
            // Reload reads the stored settings back, so the asserts check what OK saved, not the
            // values in memory.
            Settings.Default.Reload();
            Settings s = Settings.Default;
            // Language index 2 is stored as nl-NL.
            Assert.AreEqual("nl-NL", s.Culture);
            Assert.AreEqual(values, new int[] { s.PrntScreenArea, s.PrntScreenAction, s.AltPrntScreenArea,
                s.AltPrntScreenAction, s.ShiftPrntScreenArea, s.ShiftPrntScreenAction,
                s.CtrlPrntScreenArea, s.CtrlPrntScreenAction });
            Assert.AreEqual(new string[] { "you@example.org", "me@example.org", "localhost", "me" },
                new string[] { s.ToEmailAddress, s.FromEmailAddress, s.MailServer, s.UserName });
            // The password is stored in another form than the text entered.
            Assert.AreNotEqual("geheim", s.Password);
            Assert.IsTrue(s.CopyToClipboard && s.ShowNotification && s.UseAuthentication && s.UseSSL);
            // Still off, as it was never checked.
            Assert.IsFalse(s.EnterMessage);
            Assert.IsTrue(StartupApp.IsStartupApp());
            // The second open must show every saved value again, the password as entered; its
            // changes are then cancelled.
            Open(form =>
            {
                Assert.AreEqual(2, Control<ComboBox>(form, "languageComboBox").SelectedIndex);
                for (int i = 0; i < combos.Length; i++) Assert.AreEqual(values[i], Control<ComboBox>(form, combos[i]).SelectedIndex, combos[i]);
                for (int i = 0; i < texts.Length; i++) Assert.AreEqual(entered[i], Control<TextBox>(form, texts[i]).Text, texts[i]);
                foreach (string check in checks) Assert.IsTrue(Control<CheckBox>(form, check).Checked, check);
                Control<CheckBox>(form, "startWhenWindowsStartsCheckBox").Checked = false;
                Control<TextBox>(form, "toEmailAddressTextBox").Text = "changed@example.org";
                Ui.Click(form, "cancelButton");
            });
            // Cancel leaves the stored recipient and the start entry as they were.
            Assert.AreEqual("you@example.org", Settings.Default.ToEmailAddress);
            Assert.IsTrue(StartupApp.IsStartupApp());
            Open(form =>
            {
                Control<CheckBox>(form, "startWhenWindowsStartsCheckBox").Checked = false;
                Ui.Click(form, "okButton");
            });
            Assert.IsFalse(StartupApp.IsStartupApp());
        }

        [Test]
        public void EnterMessageTurnsOffTheNotificationAndLoginTurnsOnItsGroup()
        {
            Settings.Default.ShowNotification = true;
            Open(form =>
            {
                CheckBox enter = Control<CheckBox>(form, "enterMessageCheckBox");
                CheckBox notify = Control<CheckBox>(form, "showNotificationCheckBox");
                // Checking EnterMessage unchecks and disables the notification; unchecking it must
                // bring back the earlier checked state.
                Assert.IsTrue(notify.Checked && notify.Enabled);
                enter.Checked = true;
                Assert.IsFalse(notify.Checked || notify.Enabled);
                enter.Checked = false;
                Assert.IsTrue(notify.Checked && notify.Enabled);
                GroupBox login = Control<GroupBox>(form, "authenticationGroupBox");
                // The login fields stay disabled until authentication is checked.
                Assert.IsFalse(login.Enabled);
                Control<CheckBox>(form, "authenticationCheckBox").Checked = true;
                Assert.IsTrue(login.Enabled);
                Ui.Click(form, "cancelButton");
            });
            // A stored EnterMessage must disable the notification as soon as the form opens.
            Settings.Default.EnterMessage = true;
            Open(form =>
            {
                Assert.IsFalse(Control<CheckBox>(form, "showNotificationCheckBox").Enabled);
                Ui.Click(form, "cancelButton");
            });
        }
    }
}
