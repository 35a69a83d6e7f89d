/*
 * Modal list picker that DTP_mlfb_sz_select opens when more than one "MLFB > version > state"
 * entry is left after filtering. The caller passes its list in, and Load copies it into the list
 * box with the first entry preselected. OK or a double-click stores the chosen text and index and
 * closes with OK. The caller then uses iSelectIndex as an index into its own list, so the order
 * shown here must match that list.
 */
using MetroFramework.Forms;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DtpCS
{
    public class FrmSelectMlfb : MetroForm
    {
        #region Variables
        /// <summary>
        /// Holds a reference to the caller's list, not a copy; it must come from the list
        /// constructor because Load iterates it.
        /// </summary>
        private List<string> lstSelectItem;
        public string sSelectItem { get; set; }
        /// <summary>
        /// Equals the position in lstSelectItem because Load adds the items in order and never
        /// sorts them.
        /// </summary>
        public int iSelectIndex { get; set; }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ListBox lstBoxSelectMLFB;
        private MetroFramework.Controls.MetroButton metroBtnCancel;
        private MetroFramework.Controls.MetroButton metroBtnOK;
        #endregion

        #region Constructors
        public FrmSelectMlfb()
        {
            InitializeComponent();
        }

        public FrmSelectMlfb(List<string> lstSelectItem)
        {
            InitializeComponent();
            this.lstSelectItem = lstSelectItem;
        }
        #endregion

        #region Events
        private void FrmSelectMlfb_Load(object sender, EventArgs e)
        {
            foreach (string item in lstSelectItem)
            {
                lstBoxSelectMLFB.Items.Add(item);
            }
            // Needs at least one item, and the caller opens the form only with two or more.
            // Preselecting index 0 means OK always has an item to read.
            lstBoxSelectMLFB.SelectedIndex = 0;
        }

        private void metroBtnOK_Click(object sender, EventArgs e)
        {
            sSelectItem = lstBoxSelectMLFB.SelectedItem.ToString();
            iSelectIndex = lstBoxSelectMLFB.SelectedIndex;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
  
        private void metroBtnCancel_Click(object sender, EventArgs e)
        {
            // The caller treats any result other than OK, including this No, as return code 180.
            this.DialogResult = DialogResult.No;
            this.Close();
        }

        private void lstBoxSelectMLFB_DoubleClick(object sender, EventArgs e)
        {
            sSelectItem = lstBoxSelectMLFB.SelectedItem.ToString();
            iSelectIndex = lstBoxSelectMLFB.SelectedIndex;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
        #endregion

        #region Move Form
        [DllImport("user32", EntryPoint = "FindWindow")]
        private extern static IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32", EntryPoint = "SetParent")]
        private extern static IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);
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
            this.lstBoxSelectMLFB = new System.Windows.Forms.ListBox();
            this.metroBtnCancel = new MetroFramework.Controls.MetroButton();
            this.metroBtnOK = new MetroFramework.Controls.MetroButton();
            this.SuspendLayout();
            // 
            // lstBoxSelectMLFB
            // 
            this.lstBoxSelectMLFB.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lstBoxSelectMLFB.FormattingEnabled = true;
            this.lstBoxSelectMLFB.HorizontalScrollbar = true;
            this.lstBoxSelectMLFB.ItemHeight = 22;
            this.lstBoxSelectMLFB.Location = new System.Drawing.Point(23, 63);
            this.lstBoxSelectMLFB.Name = "lstBoxSelectMLFB";
            this.lstBoxSelectMLFB.Size = new System.Drawing.Size(500, 180);
            this.lstBoxSelectMLFB.TabIndex = 0;
            this.lstBoxSelectMLFB.DoubleClick += new System.EventHandler(this.lstBoxSelectMLFB_DoubleClick);
            // 
            // metroBtnCancel
            // 
            this.metroBtnCancel.FontSize = MetroFramework.MetroButtonSize.Medium;
            this.metroBtnCancel.Highlight = true;
            this.metroBtnCancel.Location = new System.Drawing.Point(427, 249);
            this.metroBtnCancel.Name = "metroBtnCancel";
            this.metroBtnCancel.Size = new System.Drawing.Size(96, 34);
            this.metroBtnCancel.Style = MetroFramework.MetroColorStyle.Yellow;
            this.metroBtnCancel.TabIndex = 1;
            this.metroBtnCancel.Text = "Cancel";
            this.metroBtnCancel.UseSelectable = true;
            this.metroBtnCancel.Click += new System.EventHandler(this.metroBtnCancel_Click);
            // 
            // metroBtnOK
            // 
            this.metroBtnOK.FontSize = MetroFramework.MetroButtonSize.Medium;
            this.metroBtnOK.Highlight = true;
            this.metroBtnOK.Location = new System.Drawing.Point(325, 249);
            this.metroBtnOK.Name = "metroBtnOK";
            this.metroBtnOK.Size = new System.Drawing.Size(96, 34);
            this.metroBtnOK.Style = MetroFramework.MetroColorStyle.Yellow;
            this.metroBtnOK.TabIndex = 1;
            this.metroBtnOK.Text = "OK";
            this.metroBtnOK.UseSelectable = true;
            this.metroBtnOK.Click += new System.EventHandler(this.metroBtnOK_Click);
            // 
            // FrmSelectMlfb
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(546, 297);
            this.Controls.Add(this.metroBtnOK);
            this.Controls.Add(this.metroBtnCancel);
            this.Controls.Add(this.lstBoxSelectMLFB);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MaximizeBox = false;
            this.Name = "FrmSelectMlfb";
            this.Resizable = false;
            this.Style = MetroFramework.MetroColorStyle.Yellow;
            this.Text = "Please Select MLFB";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FrmSelectMlfb_Load);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
