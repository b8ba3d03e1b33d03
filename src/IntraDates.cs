using System;
using System.Windows.Forms;

namespace Belrilin
{
    /// <summary>
    /// Asks how each intrawell test splits a point's values into background and compliance: by
    /// a last background date, by "the first N values are background, the rest compliance", or
    /// by "the most recent N values are compliance, the N before them background".
    /// lastBackgroundDate tells the choice: MinValue when cancelled, MaxValue for the fixed
    /// counts, otherwise the cutoff date.
    /// </summary>
    public partial class IntraDates : Form
    {
        public DateTime lastBackgroundDate = DateTime.MinValue;

        public IntraDates()
        {
            InitializeComponent();
            if (Program.dtLastBackgroundDate != DateTime.MinValue && Program.dtLastBackgroundDate != DateTime.MaxValue)
            {
                dtpLastBackgroundDate.Value = Program.dtLastBackgroundDate;
            }
            Text = "Intra" + Program.strMP.ToLower() + " Background";
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            lastBackgroundDate = rbtnDate.Checked ? dtpLastBackgroundDate.Value.Date : DateTime.MaxValue;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            lastBackgroundDate = DateTime.MinValue;
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
