/*
 * Fills a fixed About dialog from the executing assembly's metadata. The constructor first lets
 * InitializeComponent load the resource texts. It then uses the caption and version label as
 * format strings and fills the other labels with attribute values read through GetAttribute.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace Sydavex.Snaptop
{
    /// <summary>
    ///  Shows the assembly's title, version, copyright, company and description.
    /// </summary>
    public class AboutBox : Form
    {
        public AboutBox()
        {
            InitializeComponent();
            Assembly assembly = Assembly.GetExecutingAssembly();
            string title = GetAttribute<AssemblyTitleAttribute>(assembly).Title;
            // This must run after InitializeComponent, because the resource caption is the format
            // string; with the title Snaptop, a caption of About {0} would become About Snaptop.
            this.Text = String.Format(this.Text, title);
            this.titleLabel.Text = title;
            this.versionLabel.Text = String.Format(this.versionLabel.Text, assembly.GetName().Version);
            this.copyrightLabel.Text = GetAttribute<AssemblyCopyrightAttribute>(assembly).Copyright;
            this.companyLabel.Text = GetAttribute<AssemblyCompanyAttribute>(assembly).Company;
            this.descriptionTextBox.Text = GetAttribute<AssemblyDescriptionAttribute>(assembly).Description;
        }

        private static T GetAttribute<T>(Assembly assembly) where T : Attribute
        {
            // Returns null when the assembly lacks the attribute, so each attribute read in the
            // constructor must be present or its property access throws.
            return (T)Attribute.GetCustomAttribute(assembly, typeof(T));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutBox));
            this.titleLabel = new System.Windows.Forms.Label();
            this.versionLabel = new System.Windows.Forms.Label();
            this.copyrightLabel = new System.Windows.Forms.Label();
            this.companyLabel = new System.Windows.Forms.Label();
            this.descriptionTextBox = new System.Windows.Forms.TextBox();
            this.okButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // titleLabel
            // 
            resources.ApplyResources(this.titleLabel, "titleLabel");
            this.titleLabel.Name = "titleLabel";
            // 
            // versionLabel
            // 
            resources.ApplyResources(this.versionLabel, "versionLabel");
            this.versionLabel.Name = "versionLabel";
            // 
            // copyrightLabel
            // 
            resources.ApplyResources(this.copyrightLabel, "copyrightLabel");
            this.copyrightLabel.Name = "copyrightLabel";
            // 
            // companyLabel
            // 
            resources.ApplyResources(this.companyLabel, "companyLabel");
            this.companyLabel.Name = "companyLabel";
            // 
            // descriptionTextBox
            // 
            this.descriptionTextBox.Multiline = true;
            this.descriptionTextBox.ReadOnly = true;
            resources.ApplyResources(this.descriptionTextBox, "descriptionTextBox");
            this.descriptionTextBox.Name = "descriptionTextBox";
            this.descriptionTextBox.TabStop = false;
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // AboutBox
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.okButton;
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.versionLabel);
            this.Controls.Add(this.copyrightLabel);
            this.Controls.Add(this.companyLabel);
            this.Controls.Add(this.descriptionTextBox);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutBox";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label titleLabel;
        private System.Windows.Forms.Label versionLabel;
        private System.Windows.Forms.Label copyrightLabel;
        private System.Windows.Forms.Label companyLabel;
        private System.Windows.Forms.TextBox descriptionTextBox;
        private System.Windows.Forms.Button okButton;
    }
}
