using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Belrilin
{
    /// <summary>
    /// Options > Power Curves: for a background size, the counts of compliance wells, constituents
    /// and evaluations a year, and a retest plan, the false-positive rate per test that keeps the
    /// site-wide rate at 10% a year, and the power of a prediction-limit test with that plan to
    /// detect a rise of 1 to 5 standard deviations. One curve, or several compared, go to the
    /// print preview. The starting values are those of Configure (Program.optionsInUse).
    /// </summary>
    public partial class powerCurve : Form
    {
        /// <summary>
        /// One configuration and its computed curve.
        /// </summary>
        internal class Curve
        {
            public int iBackgroundN;
            public int iComplianceWells;
            public int iConstituents;
            public int iEvaluationsPerYear;
            public string strRetestPlan;
            /// <summary>False-positive rate per test (one well, one constituent, one evaluation).</summary>
            public double dAlphaPerTest;
            /// <summary>The prediction limit is the background mean plus dK background standard deviations.</summary>
            public double dK;
            /// <summary>Power at each of adDeltas (rises in standard deviations).</summary>
            public double[] adPower;

            public string description
            {
                get
                {
                    return "n = " + iBackgroundN + ", " + iComplianceWells + " wells, " + iConstituents + " constituents, " + iEvaluationsPerYear + " a year, retest " + strRetestPlan;
                }
            }
        }

        /// <summary>
        /// Rises in standard deviations at which power is computed: 0 to 5 by 0.25.
        /// </summary>
        internal static readonly double[] adDeltas = deltas();

        /// <summary>
        /// Retest plans offered; "None" means the first sample decides.
        /// </summary>
        internal static readonly string[] astrRetestPlans = { "None", "1 of 2", "1 of 3", "2 of 3", "1 of 4", "2 of 4" };

        private const int SIMULATIONS = 4000;
        private const int SEED = 1;

        private readonly List<Curve> alstComparison = new List<Curve>();
        internal List<Curve> alstCurvesToPrint;
        internal Curve curveCurrent;

        public powerCurve()
        {
            InitializeComponent();
            Options o = Program.optionsInUse;
            tbxBackgroundN.Text = o.pl_mtbxBackgroundN.Text;
            tbxComplianceWells.Text = o.pl_mtbxNComplianceWells.Text;
            tbxConstituents.Text = o.pl_mtbxNConstituents.Text;
            tbxEvaluationsPerYear.Text = o.pl_mtbxEvaluationsPerYear.Text;
            cmbxRetestPlan.Items.AddRange(astrRetestPlans);
            cmbxRetestPlan.SelectedIndex = Math.Max(0, Array.IndexOf(astrRetestPlans, o.RetestPlan));
            // Comparing several curves needs colour to tell them apart.
            bool bBlackAndWhite = o.cbxBlackAndWhiteOutput.Checked;
            btnAddToComparison.Enabled = !bBlackAndWhite;
            btnCompare.Enabled = !bBlackAndWhite;
            lblBlackAndWhite.Visible = bBlackAndWhite;
            inputs_Changed(null, null);
        }

        private static double[] deltas()
        {
            double[] ad = new double[21];
            for (int i = 0; i < ad.Length; i++)
            {
                ad[i] = i * 0.25;
            }
            return ad;
        }

        /// <summary>
        /// Probability that a test fails under the retest plan when each sample exceeds the limit
        /// with probability p, following the program's resample handling: "1 of m" fails when all
        /// m samples exceed; "2 of 3" keeps the higher of two resamples; "2 of 4" keeps the median
        /// of three resamples.
        /// </summary>
        internal static double failProbability(double p, string plan)
        {
            switch (plan)
            {
                case "1 of 2":
                    return p * p;
                case "1 of 3":
                    return p * p * p;
                case "2 of 3":
                    return p * (1 - (1 - p) * (1 - p));
                case "1 of 4":
                    return p * p * p * p;
                case "2 of 4":
                    return p * (3 * p * p - 2 * p * p * p);
                default:
                    return p;
            }
        }

        /// <summary>
        /// Computes the curve: background means and standard deviations of n standard normal
        /// values are simulated with a fixed seed; for each, the chance that a test fails follows
        /// from the normal tail beyond the limit and the retest plan. The multiplier is found so
        /// that the average chance with no rise equals the per-test rate of Options.perTestAlpha;
        /// the power at each rise is the average chance with the rise added.
        /// </summary>
        internal static Curve compute(int backgroundN, int complianceWells, int constituents, int evaluationsPerYear, string plan)
        {
            Curve c = new Curve { iBackgroundN = backgroundN, iComplianceWells = complianceWells, iConstituents = constituents, iEvaluationsPerYear = evaluationsPerYear, strRetestPlan = plan };
            c.dAlphaPerTest = Options.perTestAlpha(complianceWells, constituents, evaluationsPerYear);
            Random r = new Random(SEED);
            double[] adMean = new double[SIMULATIONS];
            double[] adSD = new double[SIMULATIONS];
            for (int i = 0; i < SIMULATIONS; i++)
            {
                adMean[i] = normal(r) / Math.Sqrt(backgroundN);
                double dSumOfSquares = 0;
                for (int j = 0; j < backgroundN - 1; j++)
                {
                    double z = normal(r);
                    dSumOfSquares += z * z;
                }
                adSD[i] = Math.Sqrt(dSumOfSquares / (backgroundN - 1));
            }
            double dLow = 0;
            double dHigh = 100;
            for (int i = 0; i < 100; i++)
            {
                double dMid = (dLow + dHigh) / 2;
                if (failRate(adMean, adSD, dMid, 0, plan) > c.dAlphaPerTest)
                {
                    dLow = dMid;
                }
                else
                {
                    dHigh = dMid;
                }
            }
            c.dK = (dLow + dHigh) / 2;
            c.adPower = new double[adDeltas.Length];
            for (int i = 0; i < adDeltas.Length; i++)
            {
                c.adPower[i] = failRate(adMean, adSD, c.dK, adDeltas[i], plan);
            }
            return c;
        }

        private static double failRate(double[] adMean, double[] adSD, double k, double delta, string plan)
        {
            double dSum = 0;
            for (int i = 0; i < adMean.Length; i++)
            {
                dSum += failProbability(upperTail(adMean[i] + k * adSD[i] - delta), plan);
            }
            return dSum / adMean.Length;
        }

        /// <summary>
        /// A standard normal value (Box-Muller).
        /// </summary>
        private static double normal(Random r)
        {
            return Math.Sqrt(-2 * Math.Log(1 - r.NextDouble())) * Math.Cos(2 * Math.PI * r.NextDouble());
        }

        /// <summary>
        /// P(Z &gt; x) for a standard normal Z, through a complementary error function with
        /// fractional error below 1.2e-7.
        /// </summary>
        internal static double upperTail(double x)
        {
            double z = Math.Abs(x) / Math.Sqrt(2);
            double t = 1 / (1 + 0.5 * z);
            double erfc = t * Math.Exp(-z * z - 1.26551223 + t * (1.00002368 + t * (0.37409196 + t * (0.09678418 + t * (-0.18628806 + t * (0.27886807 + t * (-1.13520398 + t * (1.48851587 + t * (-0.82215223 + t * 0.17087277)))))))));
            return x >= 0 ? erfc / 2 : 1 - erfc / 2;
        }

        /// <summary>
        /// Recomputes the curve for the values entered and shows the rates and powers; the
        /// buttons wait until every count is valid.
        /// </summary>
        private void inputs_Changed(object sender, EventArgs e)
        {
            int iBackgroundN = Util.safeIntParse(tbxBackgroundN.Text, "", 0);
            int iComplianceWells = Util.safeIntParse(tbxComplianceWells.Text, "", 0);
            int iConstituents = Util.safeIntParse(tbxConstituents.Text, "", 0);
            int iEvaluationsPerYear = Util.safeIntParse(tbxEvaluationsPerYear.Text, "", 0);
            if (iBackgroundN < 2 || iComplianceWells < 1 || iConstituents < 1 || iEvaluationsPerYear < 1)
            {
                curveCurrent = null;
                lblResult.Text = "Enter at least 2 background samples and at least 1 compliance well, constituent and evaluation a year.";
            }
            else
            {
                curveCurrent = compute(iBackgroundN, iComplianceWells, iConstituents, iEvaluationsPerYear, cmbxRetestPlan.Text);
                lblResult.Text = "Tests a year: " + (iComplianceWells * iConstituents * iEvaluationsPerYear) + "\n" +
                    "Site-wide false-positive rate: 10% a year\n" +
                    "False-positive rate per test: " + Options.formatAlpha(curveCurrent.dAlphaPerTest) + "\n" +
                    "Prediction limit: background mean + " + curveCurrent.dK.ToString("0.000") + " background SD\n" +
                    "Power at a rise of 1, 2, 3, 4, 5 SD: " + powersAtWholeSDs(curveCurrent);
            }
            btnShowCurve.Enabled = curveCurrent != null;
            btnAddToComparison.Enabled = curveCurrent != null && !Program.optionsInUse.cbxBlackAndWhiteOutput.Checked;
        }

        private static string powersAtWholeSDs(Curve c)
        {
            string s = "";
            for (int sd = 1; sd <= 5; sd++)
            {
                s += (sd > 1 ? ", " : "") + (100 * c.adPower[sd * 4]).ToString("0") + "%";
            }
            return s;
        }

        private void btnShowCurve_Click(object sender, EventArgs e)
        {
            Log.log("Power curve: " + curveCurrent.description);
            showCurves(new List<Curve> { curveCurrent });
        }

        private void btnAddToComparison_Click(object sender, EventArgs e)
        {
            alstComparison.Add(curveCurrent);
            lbxComparison.Items.Add(curveCurrent.description);
        }

        private void btnCompare_Click(object sender, EventArgs e)
        {
            if (alstComparison.Count == 0)
            {
                Util.error("Add curves to the comparison first.");
                return;
            }
            Log.log("Power curves compared: " + alstComparison.Count);
            showCurves(alstComparison);
        }

        private void btnClearComparison_Click(object sender, EventArgs e)
        {
            alstComparison.Clear();
            lbxComparison.Items.Clear();
        }

        private void showCurves(List<Curve> curves)
        {
            alstCurvesToPrint = curves;
            Util.getCoolPrintPreviewDialog(curves.Count == 1 ? "Power Curve" : "Power Curves Compared", printPowerCurvesEventHandler, false, false, false, false).ShowDialog();
        }

        /// <summary>
        /// Draws the curves in alstCurvesToPrint on one page: power (%) against the rise in
        /// standard deviations, a legend and the powers at 1 to 5 SD. Black and white output
        /// draws a single curve in black.
        /// </summary>
        internal void printPowerCurvesEventHandler(object sender, PrintPageEventArgs ev)
        {
            Graphics g = ev.Graphics;
            float fScale = Program.optionsInUse.fFontScale2;
            g.FillRectangle(Brushes.White, g.VisibleClipBounds);
            g.DrawString(Program.finePrint, new Font(ini.fontFamText, 4, FontStyle.Regular), Brushes.Black, new PointF(1, 1));
            if (Program.strDraft != null && Program.strDraft != "")
            {
                g.DrawString(Program.strDraft, new Font(FontFamily.GenericSerif, 40, FontStyle.Bold | FontStyle.Italic), Brushes.Gray, new Point((int)(g.VisibleClipBounds.Width * 0.5 - Program.strDraft.Length * 12), (int)(g.VisibleClipBounds.Height * 0.5)));
            }
            if (Program.optionsInUse.cbxBorderAroundDataPage.Checked)
            {
                g.DrawRectangle(Pens.Black, new Rectangle(0, 0, (int)(g.VisibleClipBounds.Width * 0.999), (int)(g.VisibleClipBounds.Height * 0.999)));
            }
            StringFormat sfCenter = new StringFormat { Alignment = StringAlignment.Center };
            Font fTitle = new Font("Times New Roman", 14 * fScale, FontStyle.Bold);
            Font fText = new Font(ini.fontFamText, 8 * fScale, FontStyle.Regular);
            g.DrawString(alstCurvesToPrint.Count == 1 ? "Power Curve" : "Power Curves Compared", fTitle, Brushes.Black, new Rectangle(0, 30, 850, 40), sfCenter);
            g.DrawString("Prediction limits with retests; site-wide false-positive rate 10% a year", fText, Brushes.Black, new Rectangle(0, 60, 850, 20), sfCenter);

            Rectangle rGraph = new Rectangle(130, 110, 620, 420);
            g.DrawRectangle(Pens.Black, rGraph);
            StringFormat sfRight = new StringFormat { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Center };
            for (int pct = 0; pct <= 100; pct += 20)
            {
                float y = rGraph.Bottom - rGraph.Height * pct / 100f;
                g.DrawLine(Pens.LightGray, rGraph.Left, y, rGraph.Right, y);
                g.DrawString(pct.ToString(), fText, Brushes.Black, new RectangleF(rGraph.Left - 40, y - 10, 35, 20), sfRight);
            }
            for (int sd = 0; sd <= 5; sd++)
            {
                float x = rGraph.Left + rGraph.Width * sd / 5f;
                g.DrawLine(Pens.LightGray, x, rGraph.Top, x, rGraph.Bottom);
                g.DrawString(sd.ToString(), fText, Brushes.Black, new RectangleF(x - 20, rGraph.Bottom + 4, 40, 20), sfCenter);
            }
            g.DrawRectangle(Pens.Black, rGraph);
            g.DrawString("Rise above the background mean (standard deviations)", fText, Brushes.Black, new RectangleF(rGraph.Left, rGraph.Bottom + 22, rGraph.Width, 20), sfCenter);
            g.TranslateTransform(rGraph.Left - 75, rGraph.Top + rGraph.Height / 2);
            g.RotateTransform(-90);
            g.DrawString("Power (%)", fText, Brushes.Black, new RectangleF(-100, 0, 200, 20), sfCenter);
            g.ResetTransform();

            Color[] acol = { Color.Blue, Color.Red, Color.Green, Color.DarkOrange, Color.Purple, Color.Brown, Color.Teal, Color.Magenta };
            float fRow = rGraph.Bottom + 50;
            for (int i = 0; i < alstCurvesToPrint.Count; i++)
            {
                Curve c = alstCurvesToPrint[i];
                Color col = Program.optionsInUse.cbxBlackAndWhiteOutput.Checked ? Color.Black : acol[i % acol.Length];
                PointF[] apt = new PointF[adDeltas.Length];
                for (int j = 0; j < adDeltas.Length; j++)
                {
                    apt[j] = new PointF(rGraph.Left + (float)(rGraph.Width * adDeltas[j] / 5), rGraph.Bottom - (float)(rGraph.Height * c.adPower[j]));
                }
                using (Pen pen = new Pen(col, 2))
                {
                    g.DrawLines(pen, apt);
                    fRow += 20 * fScale;
                    g.DrawLine(pen, 60, fRow + 7, 90, fRow + 7);
                }
                g.DrawString(c.description + ", alpha per test " + Options.formatAlpha(c.dAlphaPerTest) + ", limit = mean + " + c.dK.ToString("0.000") + " SD", fText, Brushes.Black, new PointF(95, fRow));
                fRow += 14 * fScale;
                g.DrawString("Power at a rise of 1, 2, 3, 4, 5 SD: " + powersAtWholeSDs(c), fText, Brushes.Black, new PointF(95, fRow));
            }
            ev.HasMorePages = false;
        }
    }
}
