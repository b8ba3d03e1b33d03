using System;
using System.IO;
using System.Windows.Forms;

namespace Belrilin
{
    /// <summary>
    /// A small modal prompt for one line of text, with an OK and a Cancel button whose captions the
    /// caller chooses. After ShowDialog, UserString holds the text entered ("" when cancelled) and
    /// DialogResult is OK or Cancel.
    /// </summary>
    public partial class GetUserString : Form
    {
        /// <summary>
        /// When true, OK is refused (and the dialog stays open) for text that cannot be used as a
        /// file name, e.g. a View name.
        /// </summary>
        public bool bCheckForLegalFileName = false;

        /// <summary>
        /// The text entered, or "" when the dialog was cancelled.
        /// </summary>
        public string UserString = "";

        /// <summary>
        /// strUnused is always "" in this program; it is kept for the callers' signature.
        /// </summary>
        public GetUserString(string strPrompt, string strOKText, string strCancelText, string strUnused, string strDefaultText)
        {
            InitializeComponent();
            lblPrompt.Text = strPrompt;
            btnOK.Text = strOKText;
            btnCancel.Text = strCancelText;
            tbxUserString.Text = strDefaultText;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string strText = tbxUserString.Text.Trim();
            if (bCheckForLegalFileName && (strText == "" || strText.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || strText.IndexOfAny(new char[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' }) >= 0 || strText.EndsWith(".")))
            {
                Util.error("\"" + strText + "\" cannot be used as a name.  Names must not be empty, end with a period, or contain any of these characters: \\ / : * ? \" < > |");
                return;
            }
            UserString = strText;
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            UserString = "";
            DialogResult = DialogResult.Cancel;
        }
    }
}
