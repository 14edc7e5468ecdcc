/*
 * Modal four-way choice whose buttons map to standard DialogResult values that the caller must
 * decode as Yes, No, Ignore and Cancel. Enter picks the save button (No), while Esc or closing the
 * window yields Cancel.
 */
using System;
using System.Windows.Forms;

namespace Sydavex.Snaptop
{
    /// <summary>
    ///  Asks what to do with a screenshot: e-mail (Yes), save (No),
    ///  view (Ignore) or nothing (Cancel).
    /// </summary>
    public class ChoiceForm : Form
    {
        public ChoiceForm()
        {
            InitializeComponent();
        }

        /// <param name="topMost">show above every other window</param>
        public DialogResult ShowDialog(bool topMost)
        {
            // Set before showing so the dialog opens on top; the value stays for later plain
            // ShowDialog calls.
            TopMost = topMost;
            return ShowDialog();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChoiceForm));
            this.questionLabel = new System.Windows.Forms.Label();
            this.emailButton = new System.Windows.Forms.Button();
            this.saveButton = new System.Windows.Forms.Button();
            this.viewButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // questionLabel
            // 
            resources.ApplyResources(this.questionLabel, "questionLabel");
            this.questionLabel.Name = "questionLabel";
            // 
            // emailButton
            // 
            this.emailButton.DialogResult = System.Windows.Forms.DialogResult.Yes;
            resources.ApplyResources(this.emailButton, "emailButton");
            this.emailButton.Name = "emailButton";
            this.emailButton.UseVisualStyleBackColor = true;
            // 
            // saveButton
            // 
            this.saveButton.DialogResult = System.Windows.Forms.DialogResult.No;
            resources.ApplyResources(this.saveButton, "saveButton");
            this.saveButton.Name = "saveButton";
            this.saveButton.UseVisualStyleBackColor = true;
            // 
            // viewButton
            // 
            this.viewButton.DialogResult = System.Windows.Forms.DialogResult.Ignore;
            resources.ApplyResources(this.viewButton, "viewButton");
            this.viewButton.Name = "viewButton";
            this.viewButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // ChoiceForm
            // 
            this.AcceptButton = this.saveButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.questionLabel);
            this.Controls.Add(this.emailButton);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.viewButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChoiceForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label questionLabel;
        private System.Windows.Forms.Button emailButton;
        private System.Windows.Forms.Button saveButton;
        private System.Windows.Forms.Button viewButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
