using System;
using System.Windows.Forms;

namespace Belrilin
{
    /// <summary>
    /// Shown before Options > ASTM switches to the ASTM settings: it tells what the switch
    /// replaces, and Cancel stops the switch. Built once at start (Program.astmCurrentASTM).
    /// </summary>
    public partial class ASTM : Form
    {
        public ASTM()
        {
            InitializeComponent();
        }
    }
}
