using System.Windows.Forms;

namespace Belrilin
{
    /// <summary>
    /// Declared for the type of a Program field only; nothing in the program creates one.
    /// </summary>
    public partial class SummaryTablePrint : Form
    {
    }
}
