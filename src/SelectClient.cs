using System;
using System.Windows.Forms;

namespace Belrilin
{
    /// <summary>
    /// Lets the user pick the licensed facility for the open data file from the lines of
    /// Program.astrFacilities ("facility/client"). After OK, userChoice holds the chosen line;
    /// Cancel leaves it "".
    /// </summary>
    public partial class SelectClient : Form
    {
        /// <summary>
        /// The chosen "facility/client" line, or "" when none was chosen.
        /// </summary>
        public string userChoice = "";

        public SelectClient()
        {
            InitializeComponent();
            if (Program.astrFacilities != null)
            {
                foreach (string strFacility in Program.astrFacilities)
                {
                    if (strFacility.Trim() != "")
                    {
                        lbxFacilities.Items.Add(strFacility.Trim());
                    }
                }
            }
            if (lbxFacilities.Items.Count > 0)
            {
                lbxFacilities.SelectedIndex = 0;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (lbxFacilities.SelectedItem == null)
            {
                return;
            }
            userChoice = (string)lbxFacilities.SelectedItem;
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
    }
}
