using System;
using System.Windows.Forms;

namespace Belrilin
{
    /// <summary>
    /// Borderless window shown while the program starts (Program.Main). It stays up until the main
    /// window is first shown; DownloadingAnUpdate is made visible by the update code.
    /// </summary>
    public partial class SplashScreen : Form
    {
        /// <summary>
        /// Set before Show: the WQStat Plus build shows its own name.
        /// </summary>
        public bool bIsWQStat = false;

        public SplashScreen()
        {
            InitializeComponent();
        }

        private void SplashScreen_Load(object sender, EventArgs e)
        {
            lblProduct.Text = bIsWQStat ? "WQStat Plus" : "Belrilin";
            lblVersion.Text = Program.VERSION;
            lblCopyright.Text = Program.COPYRIGHT;
        }
    }
}
