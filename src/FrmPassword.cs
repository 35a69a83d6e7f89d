/*
 * Modal prompt that returns OK only after the typed text matches a given string. _GetDataPath
 * passes in the password column of a READY_TO_CHECK state line, shows the form, and treats any
 * result other than OK as a wrong password. Pressing Enter compares the trimmed input; on a
 * mismatch the user can retry (OK) or abort (Cancel).
 */
using MetroFramework;
using MetroFramework.Forms;
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DtpCS
{
    public class FrmPassword : MetroForm
    {
        /// <summary>
        /// The expected value. With the parameterless constructor it stays null, and no entered
        /// text equals null, so only Cancel can close the prompt.
        /// </summary>
        private string password;

        private System.ComponentModel.IContainer components = null;
        private MetroFramework.Controls.MetroTextBox metroTxtPassWord;
        
        [DllImport("user32", EntryPoint = "FindWindow")]
        private extern static IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32", EntryPoint = "SetParent")]
        private extern static IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

        #region Constructors
        public FrmPassword()
        {
            InitializeComponent();
            metroTxtPassWord.Focus();
        }

        public FrmPassword(string password)
        {
            InitializeComponent();
            metroTxtPassWord.Focus();
            this.password = password;
        }
        #endregion

        #region Events
        private void metroTxtPassWord_KeyPress(object sender, KeyPressEventArgs e)
        {
            // (char)13 is carriage return, so only Enter starts a check; other keys are typed into
            // the box as usual.
            if (e.KeyChar == (char)13)
            {
                string compare = metroTxtPassWord.Text.Trim();
                // Uses ordinal string inequality, so case and inner spaces must match exactly.
                if (compare != this.password)
                {
                    DialogResult dialogResult = MetroMessageBox.Show(this, "Wrong password, please enter the correct password!", "Error", 
                                                 MessageBoxButtons.OKCancel, MessageBoxIcon.Error);
                    if (dialogResult == DialogResult.OK)
                    {
                        metroTxtPassWord.Focus();
                        metroTxtPassWord.SelectAll();
                        return;
                    }
                    else if (dialogResult == DialogResult.Cancel)
                    {
                        // Closes with No rather than Cancel; the caller checks only for OK, so any
                        // other result counts as a failed entry.
                        this.DialogResult = DialogResult.No;
                        this.Close();
                        return;
                    }
                }
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }
        #endregion

        #region Windows Form Designer generated code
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
            this.metroTxtPassWord = new MetroFramework.Controls.MetroTextBox();
            this.SuspendLayout();
            // 
            // metroTxtPassWord
            // 
            this.metroTxtPassWord.CustomButton.Image = null;
            this.metroTxtPassWord.CustomButton.Location = new System.Drawing.Point(207, 2);
            this.metroTxtPassWord.CustomButton.Name = "";
            this.metroTxtPassWord.CustomButton.Size = new System.Drawing.Size(27, 27);
            this.metroTxtPassWord.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.metroTxtPassWord.CustomButton.TabIndex = 1;
            this.metroTxtPassWord.CustomButton.Theme = MetroFramework.MetroThemeStyle.Light;
            this.metroTxtPassWord.CustomButton.UseSelectable = true;
            this.metroTxtPassWord.CustomButton.Visible = false;
            this.metroTxtPassWord.FontSize = MetroFramework.MetroTextBoxSize.Tall;
            this.metroTxtPassWord.FontWeight = MetroFramework.MetroTextBoxWeight.Bold;
            this.metroTxtPassWord.Lines = new string[] {
        "123456"};
            this.metroTxtPassWord.Location = new System.Drawing.Point(87, 87);
            this.metroTxtPassWord.MaxLength = 32767;
            this.metroTxtPassWord.Name = "metroTxtPassWord";
            this.metroTxtPassWord.PasswordChar = '●';
            this.metroTxtPassWord.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.metroTxtPassWord.SelectedText = "";
            this.metroTxtPassWord.SelectionLength = 0;
            this.metroTxtPassWord.SelectionStart = 0;
            this.metroTxtPassWord.ShortcutsEnabled = true;
            this.metroTxtPassWord.Size = new System.Drawing.Size(237, 32);
            this.metroTxtPassWord.Style = MetroFramework.MetroColorStyle.Yellow;
            this.metroTxtPassWord.TabIndex = 0;
            this.metroTxtPassWord.Text = "123456";
            this.metroTxtPassWord.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.metroTxtPassWord.UseSelectable = true;
            this.metroTxtPassWord.UseSystemPasswordChar = true;
            this.metroTxtPassWord.WaterMarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
            this.metroTxtPassWord.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            this.metroTxtPassWord.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.metroTxtPassWord_KeyPress);
            // 
            // FrmPassword
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(440, 177);
            this.Controls.Add(this.metroTxtPassWord);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MaximizeBox = false;
            this.Name = "FrmPassword";
            this.Resizable = false;
            this.Style = MetroFramework.MetroColorStyle.Yellow;
            this.Text = "Please input the Password";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
        #endregion
    }
}
