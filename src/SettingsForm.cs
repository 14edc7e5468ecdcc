/*
 * A tabbed settings dialog that loads saved user settings into its controls when it loads and
 * writes them back only when OK is clicked. The load handler raises a flag while it fills the
 * controls, removes window commands from the system menu, builds the combo-box lists from
 * semicolon-separated resource strings, then selects the stored indexes. It also maps the stored
 * culture name to a language index and decrypts the stored password. OK reverses each mapping,
 * updates the startup registration, encrypts the password, saves and hides the form. Cancel hides
 * the form without writing anything.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Sydavex.Snaptop.Properties;

namespace Sydavex.Snaptop
{
    /// <summary>
    /// Both buttons hide the form instead of closing it. WinForms raises Load only the first time a
    /// form instance is shown, so showing the same instance again keeps whatever its controls hold
    /// and does not reload the settings.
    /// </summary>
    public class SettingsForm : Form
    {
        /// <summary>
        /// These system-menu command IDs are removed in the load handler. This matches the fixed
        /// dialog border and the disabled minimize and maximize boxes set in InitializeComponent.
        /// </summary>
        private const int SC_SIZE = 0xF000;
        private const int SC_MINIMIZE = 0xF020;
        private const int SC_MAXIMIZE = 0xF030;
        private const int SC_RESTORE = 0xF120;
        /// <summary>
        /// Tells DeleteMenu to find each entry by its command ID rather than by its position, so
        /// the order of the four deletions does not matter.
        /// </summary>
        private const int MF_BYCOMMAND = 0x0000;

        public SettingsForm()
        {
            InitializeComponent();

        }
        /// <summary>
        /// The flag is read only in the load handler, so it takes effect the first time the form is
        /// shown; it then selects the e-mail tab instead of the first tab.
        /// </summary>
        public SettingsForm(bool openEmailTab)
        {
            InitializeComponent();
            _openEmailTab = openEmailTab;
        }
        private void SettingsForm_Load(object sender, EventArgs e)
        {
            // Setting languageComboBox.SelectedIndex below raises SelectedIndexChanged, and this
            // flag keeps that handler from showing the restart prompt during loading.
            _initializing = true;
            // Removes the size, minimize, maximize and restore entries from this window's system
            // menu.
            IntPtr menuHandle = Win32.GetSystemMenu(this.Handle, false);
            Win32.DeleteMenu(menuHandle, SC_SIZE, MF_BYCOMMAND);
            Win32.DeleteMenu(menuHandle, SC_MINIMIZE, MF_BYCOMMAND);
            Win32.DeleteMenu(menuHandle, SC_MAXIMIZE, MF_BYCOMMAND);
            Win32.DeleteMenu(menuHandle, SC_RESTORE, MF_BYCOMMAND);

            // The checkbox reflects whether the startup registration exists right now, not a
            // stored setting.
            if (StartupApp.IsStartupApp())
            {
                startWhenWindowsStartsCheckBox.Checked = true;
            }
            else
            {
                startWhenWindowsStartsCheckBox.Checked = false;
            }

            // The same instance decrypts the password here and encrypts it again in
            // okButton_Click. It is created only in this handler, so OK depends on Load having
            // run.
            _crypto = new SymmetricCryptography<TripleDESCryptoServiceProvider>(
                Program.CryptoKey, Program.CryptoIV);

            // The lists must be filled before the stored SelectedIndex values are assigned below,
            // because an index past the item count throws. Saved values are positions in this
            // list: with "A;B;C" a stored 2 selects C, so reordering the resource string changes
            // what existing settings mean.
            string[] actions = Resources.Actions.Split(';');
            foreach (string action in actions)
            {
                prntScrnActionComboBox.Items.Add(action);
                altPrntScrnActionComboBox.Items.Add(action);
                ctrlPrntScrnActionComboBox.Items.Add(action);
                shiftPrntScrnActionComboBox.Items.Add(action);
            }

            // The four area combo boxes share one list, with the same index rule as the actions.
            string[] areas = Resources.Areas.Split(';');
            foreach (string area in areas)
            {
                prntScrnAreaComboBox.Items.Add(area);
                altPrntScrnAreaComboBox.Items.Add(area);
                shiftPrntScrnAreaComboBox.Items.Add(area);
                ctrlPrntScrnAreaComboBox.Items.Add(area);
            }

            // Index 0 covers every unrecognized value, including the "(Default)" that
            // okButton_Click writes. This mapping and the switch in okButton_Click must stay in
            // step with the four language items added in InitializeComponent.
            string culture = Settings.Default.Culture;
            switch (culture)
            {
                case "en-US":
                    languageComboBox.SelectedIndex = 1;
                    break;
                case "nl-NL":
                    languageComboBox.SelectedIndex = 2;
                    break;
                case "de-DE":
                    languageComboBox.SelectedIndex = 3;
                    break;
                default :
                    languageComboBox.SelectedIndex = 0;
                    break;

            }

            // When EnterMessage is on, the stored ShowNotification is not loaded: the box is
            // forced off and disabled. Setting Checked here can also raise
            // enterMessageCheckBox_CheckedChanged, which applies the same rule.
            enterMessageCheckBox.Checked = Settings.Default.EnterMessage;
            if (enterMessageCheckBox.Checked)
            {
                showNotificationCheckBox.Checked = false;
                showNotificationCheckBox.Enabled = false;
            }
            else
            {
                showNotificationCheckBox.Checked = Settings.Default.ShowNotification;
            }

            // shortcut and email settings
            prntScrnAreaComboBox.SelectedIndex = Settings.Default.PrntScreenArea;
            prntScrnActionComboBox.SelectedIndex = Settings.Default.PrntScreenAction;
            altPrntScrnAreaComboBox.SelectedIndex = Settings.Default.AltPrntScreenArea;
            altPrntScrnActionComboBox.SelectedIndex = Settings.Default.AltPrntScreenAction;
            shiftPrntScrnAreaComboBox.SelectedIndex = Settings.Default.ShiftPrntScreenArea;
            shiftPrntScrnActionComboBox.SelectedIndex = Settings.Default.ShiftPrntScreenAction;
            ctrlPrntScrnAreaComboBox.SelectedIndex = Settings.Default.CtrlPrntScreenArea;
            ctrlPrntScrnActionComboBox.SelectedIndex = Settings.Default.CtrlPrntScreenAction;
            clipboardCheckBox.Checked = Settings.Default.CopyToClipboard;
            toEmailAddressTextBox.Text = Settings.Default.ToEmailAddress;
            fromEmailAddressTextBox.Text = Settings.Default.FromEmailAddress;
            mailServerTextBox.Text = Settings.Default.MailServer;
            authenticationCheckBox.Checked = Settings.Default.UseAuthentication;
            sslCheckBox.Checked = Settings.Default.UseSSL;
            userNameTextBox.Text = Settings.Default.UserName;
            // An empty stored string is treated as "no password", and the box is left blank
            // instead of being decrypted.
            if (Settings.Default.Password.Length > 0)
            {
                passwordTextBox.Text = _crypto.Decrypt(Settings.Default.Password);
            }

            if (_openEmailTab)
            {
                tabControl1.SelectedTab = tabPage2;
            }

            // From here on, a language change by the user shows the restart prompt.
            _initializing = false;
        }
        /// <summary>
        /// Runs whenever Checked changes, including when the load handler assigns a stored value
        /// that differs from the current one.
        /// </summary>
        private void authenticationCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            //enable/disable the authentication group box if authentication checkbox is selected
            if (authenticationCheckBox.Checked)
            {
                authenticationGroupBox.Enabled = true;
            }
            else
            {
                authenticationGroupBox.Enabled = false;
            }
        }
        /// <summary>
        /// Unchecking restores the saved ShowNotification value, not what the box showed before it
        /// was forced off.
        /// </summary>
        private void enterMessageCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (enterMessageCheckBox.Checked)
            {
                showNotificationCheckBox.Enabled = false;
                showNotificationCheckBox.Checked = false;
            }
            else
            {
                showNotificationCheckBox.Enabled = true;
                showNotificationCheckBox.Checked = Settings.Default.ShowNotification;
            }
        }
        /// <summary>
        /// The prompt appears on every change after loading, before anything is saved. The new
        /// culture is written only when OK is clicked.
        /// </summary>
        private void languageComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_initializing)
            {
                MessageBox.Show(Resources.RestartRequired, "Snaptop", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        /// <summary>
        /// If the startup registration fails, an error is shown, but the remaining settings are
        /// still saved below.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            //Run at startup yes? Create key
            if (startWhenWindowsStartsCheckBox.Checked)
            {
                if (!StartupApp.SetStartupApp())
                {
                    MessageBox.Show(Resources.RegSaveError, "Snaptop", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            //Run at startup no? Delete key
            else
            {
                StartupApp.RemoveStartupApp();
            }

            // The inverse of the load mapping. Index 0 is stored as "(Default)", which the load
            // handler's default branch maps back to 0.
            switch (languageComboBox.SelectedIndex)
            {
                case 1:
                    Settings.Default.Culture = "en-US";
                    break;
                case 2:
                    Settings.Default.Culture = "nl-NL";
                    break;
                case 3:
                    Settings.Default.Culture = "de-DE";
                    break;
                default:
                    Settings.Default.Culture = "(Default)";
                    break;
            }

            // While EnterMessage is checked, the notification box is forced off, so false is saved
            // for ShowNotification.
            Settings.Default.EnterMessage = enterMessageCheckBox.Checked;
            Settings.Default.ShowNotification = showNotificationCheckBox.Checked;

            //Save all settings to config file
            Settings.Default.PrntScreenArea = prntScrnAreaComboBox.SelectedIndex;
            // Each combo box is saved as a position in its resource list, not as its text.
            Settings.Default.PrntScreenAction = prntScrnActionComboBox.SelectedIndex;
            Settings.Default.AltPrntScreenArea = altPrntScrnAreaComboBox.SelectedIndex;
            Settings.Default.AltPrntScreenAction = altPrntScrnActionComboBox.SelectedIndex;
            Settings.Default.ShiftPrntScreenArea = shiftPrntScrnAreaComboBox.SelectedIndex;
            Settings.Default.ShiftPrntScreenAction = shiftPrntScrnActionComboBox.SelectedIndex;
            Settings.Default.CtrlPrntScreenArea = ctrlPrntScrnAreaComboBox.SelectedIndex;
            Settings.Default.CtrlPrntScreenAction = ctrlPrntScrnActionComboBox.SelectedIndex;
            Settings.Default.CopyToClipboard = clipboardCheckBox.Checked;
            Settings.Default.ToEmailAddress = toEmailAddressTextBox.Text;
            Settings.Default.FromEmailAddress = fromEmailAddressTextBox.Text;
            Settings.Default.MailServer = mailServerTextBox.Text;
            Settings.Default.UseAuthentication = authenticationCheckBox.Checked;
            Settings.Default.UseSSL = sslCheckBox.Checked;
            Settings.Default.UserName = userNameTextBox.Text;
            // Encrypted with the same key and IV that the load handler used to decrypt it.
            Settings.Default.Password = _crypto.Encrypt(passwordTextBox.Text);
            // Writes all assigned values to the user configuration before the form is hidden.
            Settings.Default.Save();

            this.Hide();
        }
        /// <summary>
        /// Nothing is written to the settings, but the hidden form keeps the user's edits in its
        /// controls.
        /// </summary>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.Hide();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls and applies their text, size and position from the form's resource
        /// file, suspending layout until all child controls are added. It also attaches the event
        /// handlers, including Load, so every constructor must call it before the form is shown.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForm));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.shortcutsGroupBox = new System.Windows.Forms.GroupBox();
            this.clipboardCheckBox = new System.Windows.Forms.CheckBox();
            this.ctrlPrntScrnActionComboBox = new System.Windows.Forms.ComboBox();
            this.shiftPrntScrnActionComboBox = new System.Windows.Forms.ComboBox();
            this.altPrntScrnActionComboBox = new System.Windows.Forms.ComboBox();
            this.prntScrnActionComboBox = new System.Windows.Forms.ComboBox();
            this.ctrlPrntScrnAreaComboBox = new System.Windows.Forms.ComboBox();
            this.shiftPrntScrnAreaComboBox = new System.Windows.Forms.ComboBox();
            this.actionLabel = new System.Windows.Forms.Label();
            this.areaLabel = new System.Windows.Forms.Label();
            this.altPrntScrnAreaComboBox = new System.Windows.Forms.ComboBox();
            this.prntScrnAreaComboBox = new System.Windows.Forms.ComboBox();
            this.ctrlPrintScreenLabel = new System.Windows.Forms.Label();
            this.shiftPrintScreenLabel = new System.Windows.Forms.Label();
            this.altPrintScreenLabel = new System.Windows.Forms.Label();
            this.printScreenLabel = new System.Windows.Forms.Label();
            this.generalGroupBox = new System.Windows.Forms.GroupBox();
            this.languageComboBox = new System.Windows.Forms.ComboBox();
            this.languageLabel = new System.Windows.Forms.Label();
            this.startWhenWindowsStartsCheckBox = new System.Windows.Forms.CheckBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.enterMessageCheckBox = new System.Windows.Forms.CheckBox();
            this.showNotificationCheckBox = new System.Windows.Forms.CheckBox();
            this.emailGroupBox = new System.Windows.Forms.GroupBox();
            this.fromEmailAddressTextBox = new System.Windows.Forms.TextBox();
            this.fromLabel = new System.Windows.Forms.Label();
            this.toEmailAddressTextBox = new System.Windows.Forms.TextBox();
            this.toLabel = new System.Windows.Forms.Label();
            this.serverGroupBox = new System.Windows.Forms.GroupBox();
            this.sslCheckBox = new System.Windows.Forms.CheckBox();
            this.authenticationCheckBox = new System.Windows.Forms.CheckBox();
            this.authenticationGroupBox = new System.Windows.Forms.GroupBox();
            this.passwordTextBox = new System.Windows.Forms.TextBox();
            this.passwordLabel = new System.Windows.Forms.Label();
            this.userNameTextBox = new System.Windows.Forms.TextBox();
            this.userLabel = new System.Windows.Forms.Label();
            this.mailServerTextBox = new System.Windows.Forms.TextBox();
            this.smtpLabel = new System.Windows.Forms.Label();
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.shortcutsGroupBox.SuspendLayout();
            this.generalGroupBox.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.emailGroupBox.SuspendLayout();
            this.serverGroupBox.SuspendLayout();
            this.authenticationGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.shortcutsGroupBox);
            this.tabPage1.Controls.Add(this.generalGroupBox);
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // shortcutsGroupBox
            // 
            this.shortcutsGroupBox.Controls.Add(this.clipboardCheckBox);
            this.shortcutsGroupBox.Controls.Add(this.ctrlPrntScrnActionComboBox);
            this.shortcutsGroupBox.Controls.Add(this.shiftPrntScrnActionComboBox);
            this.shortcutsGroupBox.Controls.Add(this.altPrntScrnActionComboBox);
            this.shortcutsGroupBox.Controls.Add(this.prntScrnActionComboBox);
            this.shortcutsGroupBox.Controls.Add(this.ctrlPrntScrnAreaComboBox);
            this.shortcutsGroupBox.Controls.Add(this.shiftPrntScrnAreaComboBox);
            this.shortcutsGroupBox.Controls.Add(this.actionLabel);
            this.shortcutsGroupBox.Controls.Add(this.areaLabel);
            this.shortcutsGroupBox.Controls.Add(this.altPrntScrnAreaComboBox);
            this.shortcutsGroupBox.Controls.Add(this.prntScrnAreaComboBox);
            this.shortcutsGroupBox.Controls.Add(this.ctrlPrintScreenLabel);
            this.shortcutsGroupBox.Controls.Add(this.shiftPrintScreenLabel);
            this.shortcutsGroupBox.Controls.Add(this.altPrintScreenLabel);
            this.shortcutsGroupBox.Controls.Add(this.printScreenLabel);
            resources.ApplyResources(this.shortcutsGroupBox, "shortcutsGroupBox");
            this.shortcutsGroupBox.Name = "shortcutsGroupBox";
            this.shortcutsGroupBox.TabStop = false;
            // 
            // clipboardCheckBox
            // 
            resources.ApplyResources(this.clipboardCheckBox, "clipboardCheckBox");
            this.clipboardCheckBox.Name = "clipboardCheckBox";
            this.clipboardCheckBox.UseVisualStyleBackColor = true;
            // 
            // ctrlPrntScrnActionComboBox
            // 
            this.ctrlPrntScrnActionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ctrlPrntScrnActionComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.ctrlPrntScrnActionComboBox, "ctrlPrntScrnActionComboBox");
            this.ctrlPrntScrnActionComboBox.Name = "ctrlPrntScrnActionComboBox";
            // 
            // shiftPrntScrnActionComboBox
            // 
            this.shiftPrntScrnActionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.shiftPrntScrnActionComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.shiftPrntScrnActionComboBox, "shiftPrntScrnActionComboBox");
            this.shiftPrntScrnActionComboBox.Name = "shiftPrntScrnActionComboBox";
            // 
            // altPrntScrnActionComboBox
            // 
            this.altPrntScrnActionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.altPrntScrnActionComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.altPrntScrnActionComboBox, "altPrntScrnActionComboBox");
            this.altPrntScrnActionComboBox.Name = "altPrntScrnActionComboBox";
            // 
            // prntScrnActionComboBox
            // 
            this.prntScrnActionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.prntScrnActionComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.prntScrnActionComboBox, "prntScrnActionComboBox");
            this.prntScrnActionComboBox.Name = "prntScrnActionComboBox";
            // 
            // ctrlPrntScrnAreaComboBox
            // 
            this.ctrlPrntScrnAreaComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ctrlPrntScrnAreaComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.ctrlPrntScrnAreaComboBox, "ctrlPrntScrnAreaComboBox");
            this.ctrlPrntScrnAreaComboBox.Name = "ctrlPrntScrnAreaComboBox";
            // 
            // shiftPrntScrnAreaComboBox
            // 
            this.shiftPrntScrnAreaComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.shiftPrntScrnAreaComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.shiftPrntScrnAreaComboBox, "shiftPrntScrnAreaComboBox");
            this.shiftPrntScrnAreaComboBox.Name = "shiftPrntScrnAreaComboBox";
            // 
            // actionLabel
            // 
            resources.ApplyResources(this.actionLabel, "actionLabel");
            this.actionLabel.Name = "actionLabel";
            // 
            // areaLabel
            // 
            resources.ApplyResources(this.areaLabel, "areaLabel");
            this.areaLabel.Name = "areaLabel";
            // 
            // altPrntScrnAreaComboBox
            // 
            this.altPrntScrnAreaComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.altPrntScrnAreaComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.altPrntScrnAreaComboBox, "altPrntScrnAreaComboBox");
            this.altPrntScrnAreaComboBox.Name = "altPrntScrnAreaComboBox";
            // 
            // prntScrnAreaComboBox
            // 
            this.prntScrnAreaComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.prntScrnAreaComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.prntScrnAreaComboBox, "prntScrnAreaComboBox");
            this.prntScrnAreaComboBox.Name = "prntScrnAreaComboBox";
            // 
            // ctrlPrintScreenLabel
            // 
            resources.ApplyResources(this.ctrlPrintScreenLabel, "ctrlPrintScreenLabel");
            this.ctrlPrintScreenLabel.Name = "ctrlPrintScreenLabel";
            // 
            // shiftPrintScreenLabel
            // 
            resources.ApplyResources(this.shiftPrintScreenLabel, "shiftPrintScreenLabel");
            this.shiftPrintScreenLabel.Name = "shiftPrintScreenLabel";
            // 
            // altPrintScreenLabel
            // 
            resources.ApplyResources(this.altPrintScreenLabel, "altPrintScreenLabel");
            this.altPrintScreenLabel.Name = "altPrintScreenLabel";
            // 
            // printScreenLabel
            // 
            resources.ApplyResources(this.printScreenLabel, "printScreenLabel");
            this.printScreenLabel.Name = "printScreenLabel";
            // 
            // generalGroupBox
            // 
            this.generalGroupBox.Controls.Add(this.languageComboBox);
            this.generalGroupBox.Controls.Add(this.languageLabel);
            this.generalGroupBox.Controls.Add(this.startWhenWindowsStartsCheckBox);
            resources.ApplyResources(this.generalGroupBox, "generalGroupBox");
            this.generalGroupBox.Name = "generalGroupBox";
            this.generalGroupBox.TabStop = false;
            // 
            // languageComboBox
            // 
            this.languageComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.languageComboBox.FormattingEnabled = true;
            this.languageComboBox.Items.AddRange(new object[] {
            resources.GetString("languageComboBox.Items"),
            resources.GetString("languageComboBox.Items1"),
            resources.GetString("languageComboBox.Items2"),
            resources.GetString("languageComboBox.Items3")});
            resources.ApplyResources(this.languageComboBox, "languageComboBox");
            this.languageComboBox.Name = "languageComboBox";
            this.languageComboBox.SelectedIndexChanged += new System.EventHandler(this.languageComboBox_SelectedIndexChanged);
            // 
            // languageLabel
            // 
            resources.ApplyResources(this.languageLabel, "languageLabel");
            this.languageLabel.Name = "languageLabel";
            // 
            // startWhenWindowsStartsCheckBox
            // 
            resources.ApplyResources(this.startWhenWindowsStartsCheckBox, "startWhenWindowsStartsCheckBox");
            this.startWhenWindowsStartsCheckBox.Name = "startWhenWindowsStartsCheckBox";
            this.startWhenWindowsStartsCheckBox.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.groupBox1);
            this.tabPage2.Controls.Add(this.emailGroupBox);
            this.tabPage2.Controls.Add(this.serverGroupBox);
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.enterMessageCheckBox);
            this.groupBox1.Controls.Add(this.showNotificationCheckBox);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // enterMessageCheckBox
            // 
            resources.ApplyResources(this.enterMessageCheckBox, "enterMessageCheckBox");
            this.enterMessageCheckBox.Name = "enterMessageCheckBox";
            this.enterMessageCheckBox.UseVisualStyleBackColor = true;
            this.enterMessageCheckBox.CheckedChanged += new System.EventHandler(this.enterMessageCheckBox_CheckedChanged);
            // 
            // showNotificationCheckBox
            // 
            resources.ApplyResources(this.showNotificationCheckBox, "showNotificationCheckBox");
            this.showNotificationCheckBox.Name = "showNotificationCheckBox";
            this.showNotificationCheckBox.UseVisualStyleBackColor = true;
            // 
            // emailGroupBox
            // 
            this.emailGroupBox.Controls.Add(this.fromEmailAddressTextBox);
            this.emailGroupBox.Controls.Add(this.fromLabel);
            this.emailGroupBox.Controls.Add(this.toEmailAddressTextBox);
            this.emailGroupBox.Controls.Add(this.toLabel);
            resources.ApplyResources(this.emailGroupBox, "emailGroupBox");
            this.emailGroupBox.Name = "emailGroupBox";
            this.emailGroupBox.TabStop = false;
            // 
            // fromEmailAddressTextBox
            // 
            resources.ApplyResources(this.fromEmailAddressTextBox, "fromEmailAddressTextBox");
            this.fromEmailAddressTextBox.Name = "fromEmailAddressTextBox";
            // 
            // fromLabel
            // 
            resources.ApplyResources(this.fromLabel, "fromLabel");
            this.fromLabel.Name = "fromLabel";
            // 
            // toEmailAddressTextBox
            // 
            resources.ApplyResources(this.toEmailAddressTextBox, "toEmailAddressTextBox");
            this.toEmailAddressTextBox.Name = "toEmailAddressTextBox";
            // 
            // toLabel
            // 
            resources.ApplyResources(this.toLabel, "toLabel");
            this.toLabel.Name = "toLabel";
            // 
            // serverGroupBox
            // 
            this.serverGroupBox.Controls.Add(this.sslCheckBox);
            this.serverGroupBox.Controls.Add(this.authenticationCheckBox);
            this.serverGroupBox.Controls.Add(this.authenticationGroupBox);
            this.serverGroupBox.Controls.Add(this.mailServerTextBox);
            this.serverGroupBox.Controls.Add(this.smtpLabel);
            resources.ApplyResources(this.serverGroupBox, "serverGroupBox");
            this.serverGroupBox.Name = "serverGroupBox";
            this.serverGroupBox.TabStop = false;
            // 
            // sslCheckBox
            // 
            resources.ApplyResources(this.sslCheckBox, "sslCheckBox");
            this.sslCheckBox.Name = "sslCheckBox";
            this.sslCheckBox.UseVisualStyleBackColor = true;
            // 
            // authenticationCheckBox
            // 
            resources.ApplyResources(this.authenticationCheckBox, "authenticationCheckBox");
            this.authenticationCheckBox.Name = "authenticationCheckBox";
            this.authenticationCheckBox.UseVisualStyleBackColor = true;
            this.authenticationCheckBox.CheckedChanged += new System.EventHandler(this.authenticationCheckBox_CheckedChanged);
            // 
            // authenticationGroupBox
            // 
            this.authenticationGroupBox.Controls.Add(this.passwordTextBox);
            this.authenticationGroupBox.Controls.Add(this.passwordLabel);
            this.authenticationGroupBox.Controls.Add(this.userNameTextBox);
            this.authenticationGroupBox.Controls.Add(this.userLabel);
            resources.ApplyResources(this.authenticationGroupBox, "authenticationGroupBox");
            this.authenticationGroupBox.Name = "authenticationGroupBox";
            this.authenticationGroupBox.TabStop = false;
            // 
            // passwordTextBox
            // 
            resources.ApplyResources(this.passwordTextBox, "passwordTextBox");
            this.passwordTextBox.Name = "passwordTextBox";
            // 
            // passwordLabel
            // 
            resources.ApplyResources(this.passwordLabel, "passwordLabel");
            this.passwordLabel.Name = "passwordLabel";
            // 
            // userNameTextBox
            // 
            resources.ApplyResources(this.userNameTextBox, "userNameTextBox");
            this.userNameTextBox.Name = "userNameTextBox";
            // 
            // userLabel
            // 
            resources.ApplyResources(this.userLabel, "userLabel");
            this.userLabel.Name = "userLabel";
            // 
            // mailServerTextBox
            // 
            resources.ApplyResources(this.mailServerTextBox, "mailServerTextBox");
            this.mailServerTextBox.Name = "mailServerTextBox";
            // 
            // smtpLabel
            // 
            resources.ApplyResources(this.smtpLabel, "smtpLabel");
            this.smtpLabel.Name = "smtpLabel";
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // checkBox1
            // 
            resources.ApplyResources(this.checkBox1, "checkBox1");
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // checkBox2
            // 
            resources.ApplyResources(this.checkBox2, "checkBox2");
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.UseVisualStyleBackColor = true;
            // 
            // SettingsForm
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsForm";
            this.Load += new System.EventHandler(this.SettingsForm_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.shortcutsGroupBox.ResumeLayout(false);
            this.shortcutsGroupBox.PerformLayout();
            this.generalGroupBox.ResumeLayout(false);
            this.generalGroupBox.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.emailGroupBox.ResumeLayout(false);
            this.emailGroupBox.PerformLayout();
            this.serverGroupBox.ResumeLayout(false);
            this.serverGroupBox.PerformLayout();
            this.authenticationGroupBox.ResumeLayout(false);
            this.authenticationGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Static, so it is shared by every instance of this form; it starts true and is cleared at
        /// the end of the load handler.
        /// </summary>
        private static bool _initializing = true;
        /// <summary>
        /// Set only by the one-argument constructor and read once in the load handler.
        /// </summary>
        private bool _openEmailTab;
        /// <summary>
        /// Holds the cipher object used for the stored password between Load and OK.
        /// </summary>
        private SymmetricCryptography<TripleDESCryptoServiceProvider> _crypto;

        /// <summary>
        /// Disposed in Dispose when not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.GroupBox shortcutsGroupBox;
        private System.Windows.Forms.ComboBox altPrntScrnAreaComboBox;
        private System.Windows.Forms.ComboBox prntScrnAreaComboBox;
        private System.Windows.Forms.Label ctrlPrintScreenLabel;
        private System.Windows.Forms.Label shiftPrintScreenLabel;
        private System.Windows.Forms.Label altPrintScreenLabel;
        private System.Windows.Forms.Label printScreenLabel;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.GroupBox generalGroupBox;
        private System.Windows.Forms.CheckBox startWhenWindowsStartsCheckBox;
        private System.Windows.Forms.GroupBox emailGroupBox;
        private System.Windows.Forms.TextBox fromEmailAddressTextBox;
        private System.Windows.Forms.Label fromLabel;
        private System.Windows.Forms.TextBox toEmailAddressTextBox;
        private System.Windows.Forms.Label toLabel;
        private System.Windows.Forms.GroupBox serverGroupBox;
        private System.Windows.Forms.CheckBox authenticationCheckBox;
        private System.Windows.Forms.GroupBox authenticationGroupBox;
        private System.Windows.Forms.TextBox passwordTextBox;
        private System.Windows.Forms.Label passwordLabel;
        private System.Windows.Forms.TextBox userNameTextBox;
        private System.Windows.Forms.Label userLabel;
        private System.Windows.Forms.TextBox mailServerTextBox;
        private System.Windows.Forms.Label smtpLabel;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.Label actionLabel;
        private System.Windows.Forms.Label areaLabel;
        private System.Windows.Forms.ComboBox ctrlPrntScrnAreaComboBox;
        private System.Windows.Forms.ComboBox shiftPrntScrnAreaComboBox;
        private System.Windows.Forms.ComboBox ctrlPrntScrnActionComboBox;
        private System.Windows.Forms.ComboBox shiftPrntScrnActionComboBox;
        private System.Windows.Forms.ComboBox altPrntScrnActionComboBox;
        private System.Windows.Forms.ComboBox prntScrnActionComboBox;
        private System.Windows.Forms.ComboBox languageComboBox;
        private System.Windows.Forms.Label languageLabel;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox enterMessageCheckBox;
        private System.Windows.Forms.CheckBox showNotificationCheckBox;
        private System.Windows.Forms.CheckBox clipboardCheckBox;
        private System.Windows.Forms.CheckBox sslCheckBox;
    }
}
