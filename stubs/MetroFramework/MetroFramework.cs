// Stand-in for the MetroFramework UI library, which no registry here serves.
// It holds only the members that src/ uses, on plain Windows Forms controls.
using System.Drawing;
using System.Windows.Forms;

namespace MetroFramework
{
    public enum MetroColorStyle { Blue, Yellow }
    public enum MetroThemeStyle { Light }
    public enum MetroTextBoxSize { Tall }
    public enum MetroTextBoxWeight { Bold }
    public enum MetroButtonSize { Medium }

    public static class MetroMessageBox
    {
        /// <summary>
        /// Shows the standard Windows Forms message box; the real MetroMessageBox draws its own
        /// styled box over the owner.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(owner, text, caption, buttons, icon);
        }
    }
}

namespace MetroFramework.Forms
{
    public class MetroForm : Form
    {
        /// <summary>
        /// Style is only stored and never drawn here, unlike MetroFramework.
        /// </summary>
        public MetroColorStyle Style { get; set; }

        public bool Resizable
        {
            get { return FormBorderStyle == FormBorderStyle.Sizable; }
            set { FormBorderStyle = value ? FormBorderStyle.Sizable : FormBorderStyle.FixedSingle; }
        }
    }
}

namespace MetroFramework.Controls
{
    public class MetroButton : Button
    {
        public MetroColorStyle Style { get; set; }
        public MetroThemeStyle Theme { get; set; }
        public MetroButtonSize FontSize { get; set; }
        public bool Highlight { get; set; }
        public bool UseSelectable { get; set; }
    }

    public class MetroTextBox : TextBox
    {
        private readonly MetroButton customButton = new MetroButton();

        public MetroButton CustomButton
        {
            get { return customButton; }
        }

        public MetroColorStyle Style { get; set; }
        public MetroTextBoxSize FontSize { get; set; }
        public MetroTextBoxWeight FontWeight { get; set; }
        public bool UseSelectable { get; set; }
        public Color WaterMarkColor { get; set; }
        public Font WaterMarkFont { get; set; }
    }
}
