/*
 * Output is a report window that charts monitoring values by date and prints two kinds of page.
 * timeSeries filters Program.gValues into a private DataStore and resolves the axis bounds, then
 * repaints. The paint handler and the chart print handler both call drawChart, which reads the
 * fields timeSeries set; until timeSeries has run, dsPlotted is null and both handlers skip
 * drawing. printPlainTextReportEventHandler is called once per page and keeps its position in
 * iRowNo and iPageNo. On the first page it parses Program.genericObject with reportLines, and
 * after the last page it resets both counters.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;

namespace Belrilin
{
    /// <summary>
    /// Report window. timeSeries draws Program.gValues against date in the window, drawn with
    /// GDI+, and Print Preview prints it; printPlainTextReportEventHandler prints the
    /// constituent/well text report held in Program.genericObject.
    /// </summary>
    public partial class Output : Form
    {
        /// <summary>The monitoring points (names, colours, gradients) as they were when this output was made.</summary>
        public MonitoringPoint[] ampMPsCurrent;

        /// <summary>
        /// Points actually charted, cloned from Program.gValues by timeSeries; null until the first
        /// call, which the paint and preview handlers check.
        /// </summary>
        private DataStore dsPlotted;
        private string strTitle = "";
        private string strConstituent = "";
        /// <summary>
        /// Axis bounds after timeSeries has replaced the MinValue/MaxValue sentinels with the
        /// data's own extent; drawChart pads and rounds them further.
        /// </summary>
        private double dYMin;
        private double dYMax;
        private DateTime dtFrom;
        private DateTime dtTo;

        /// <summary>
        /// Parsed report lines, built on a job's first page and consumed across its later pages.
        /// </summary>
        private List<(string strText, bool bBold)> alstReportLines;
        private string strReportTitle = "";
        /// <summary>
        /// Index of the next report line to print; 0 means a new print job is starting, so the
        /// first page re-reads the title and text.
        /// </summary>
        private int iRowNo = 0;
        private int iPageNo = 0;

        public Output()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Draws Program.gValues as a time series under Program.header. MinValue/MaxValue bounds
        /// mean "fit the data"; values outside the given dates or values are left out. With no
        /// value to draw it tells the user and sets Program.header to "". The last argument is
        /// not used (every caller passes false).
        /// </summary>
        public void timeSeries(double yMin, double yMax, DateTime from, DateTime to, bool bUnused)
        {
            strTitle = Program.header;
            strConstituent = Program.strCurrentConstituent ?? "";
            // Array.Clone copies only the array, so later reassignment of entries in
            // MonitoringPoint.ampMPs does not change which point an index refers to in this chart.
            ampMPsCurrent = (MonitoringPoint[])MonitoringPoint.ampMPs.Clone();
            dsPlotted = new DataStore();
            if (Program.gValues != null)
            {
                foreach (DataPoint dp in Program.gValues)
                {
                    // Bounds are inclusive, and with the MinValue/MaxValue defaults every non-null
                    // point passes; each is cloned, so later edits to gValues do not move a drawn
                    // point.
                    if (dp != null && dp.date >= from && dp.date <= to && dp.ToDouble() >= yMin && dp.ToDouble() <= yMax)
                    {
                        dsPlotted.Add(dp.clone());
                    }
                }
            }
            // This early return leaves the bounds and title from any earlier call in place.
            if (dsPlotted.Count == 0)
            {
                Util.request("There are no values to plot.");
                Program.header = "";
                return;
            }
            // Orders the store by monitoring point before drawChart reads one series per point
            // from it.
            dsPlotted.sort(DataPointComparer.SortOrder.MP);
            // Sentinels are replaced by the data range: with yMin = double.MinValue and plotted
            // values 3, 7 and 5, dYMin becomes 3.
            dYMin = yMin != double.MinValue ? yMin : dsPlotted.toDoubleArray(false).Min();
            dYMax = yMax != double.MaxValue ? yMax : dsPlotted.toDoubleArray(false).Max();
            dtFrom = from != DateTime.MinValue ? from : dsPlotted.Cast<DataPoint>().Min(dp => dp.date);
            dtTo = to != DateTime.MaxValue ? to : dsPlotted.Cast<DataPoint>().Max(dp => dp.date);
            Text = strTitle + " - " + strConstituent;
            pbxChart.Invalidate();
        }

        private void pbxChart_Paint(object sender, PaintEventArgs e)
        {
            if (dsPlotted != null)
            {
                e.Graphics.Clear(Color.White);
                drawChart(e.Graphics, new RectangleF(0, 0, pbxChart.ClientSize.Width, pbxChart.ClientSize.Height));
            }
        }

        /// <summary>
        /// Repainting on resize makes drawChart recompute the layout from the new client size.
        /// </summary>
        private void pbxChart_Resize(object sender, EventArgs e)
        {
            pbxChart.Invalidate();
        }

        private void mnuPrintPreview_Click(object sender, EventArgs e)
        {
            if (dsPlotted != null)
            {
                Util.getCoolPrintPreviewDialog(strTitle, new PrintPageEventHandler(printChartEventHandler), false, false, false, false).Show();
            }
        }

        /// <summary>Prints the chart on one page, with the fine print and, in demo, the watermark.</summary>
        private void printChartEventHandler(object obj, PrintPageEventArgs ev)
        {
            Graphics g = ev.Graphics;
            g.FillRectangle(Brushes.White, g.VisibleClipBounds);
            drawPageDecorations(g);
            // The chart gets the full margin width but only the top three quarters of the margin
            // height.
            drawChart(g, new RectangleF(ev.MarginBounds.Left, ev.MarginBounds.Top, ev.MarginBounds.Width, ev.MarginBounds.Height * 0.75f));
            ev.HasMorePages = false;
        }

        /// <summary>
        /// Shared by both print paths. The watermark's x position subtracts 12 units per character
        /// to roughly centre the text. The border uses 99.9% of the visible bounds so its right and
        /// bottom edges fall inside the clip.
        /// </summary>
        private static void drawPageDecorations(Graphics g)
        {
            g.DrawString(Program.finePrint, new Font(ini.fontFamText, 4f, FontStyle.Regular), Brushes.Black, new PointF(1f, 1f));
            if (Program.strDraft != null && Program.strDraft != "")
            {
                g.DrawString(Program.strDraft, new Font(FontFamily.GenericSerif, 40f, FontStyle.Bold | FontStyle.Italic), Brushes.Gray, new Point((int)(g.VisibleClipBounds.Width * 0.50 - Program.strDraft.Length * 12), (int)(g.VisibleClipBounds.Height * 0.50)));
            }
            if (Program.optionsInUse.cbxBorderAroundDataPage.Checked)
            {
                g.DrawRectangle(new Pen(Color.Black), new Rectangle(0, 0, (int)(g.VisibleClipBounds.Width * 0.999), (int)(g.VisibleClipBounds.Height * 0.999)));
            }
        }

        /// <summary>
        /// Draws title, axes, one coloured line per monitoring point and a legend inside r.
        /// Detects are filled markers, non-detects and traces hollow ones.
        /// </summary>
        private void drawChart(Graphics g, RectangleF r)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;
            Font fntTitle = new Font("Times New Roman", 14f * Program.optionsInUse.fFontScale2, FontStyle.Bold);
            Font fnt = new Font(ini.fontFamText, 8f * Program.optionsInUse.fFontScale2, FontStyle.Regular);
            StringFormat sfCenter = new StringFormat { Alignment = StringAlignment.Center };
            g.DrawString(strTitle, fntTitle, Brushes.Black, new RectangleF(r.Left, r.Top + 4, r.Width, 30), sfCenter);
            g.DrawString(strConstituent + "     " + Program.strFName + "     Data: " + Program.currentDataFileTruncated, fnt, Brushes.Black, new RectangleF(r.Left, r.Top + 30, r.Width, 20), sfCenter);

            List<int> lstMPs = dsPlotted.selectedMPIndices();
            // Legend column width is the widest point name plus 20 for the line sample and the
            // gap.
            float fLegendWidth = 20 + lstMPs.Max(i => g.MeasureString(mpName(i), fnt).Width);
            // Leaves 70 at the left for value labels, 60 at the top for the titles, 110 at the
            // bottom for dates and notes, and 30 plus the legend at the right.
            RectangleF rPlot = new RectangleF(r.Left + 70, r.Top + 60, r.Width - 100 - fLegendWidth, r.Height - 110);
            // In an area this small only the two title lines are drawn.
            if (rPlot.Width < 50 || rPlot.Height < 50)
            {
                return;
            }

            double dLow = dYMin, dHigh = dYMax;
            // A flat range, as with a single value, is widened: dYMin = dYMax = 5 gives 3.5 to
            // 6.5. This also keeps the range positive, as niceStep's logarithm needs.
            if (dHigh - dLow <= 0)
            {
                dLow -= Math.Abs(dLow) * 0.1 + 1;
                dHigh += Math.Abs(dHigh) * 0.1 + 1;
            }
            // Aims at about five intervals and snaps the ends to multiples of the step: 3.5 to 6.5
            // gives a rough step of 0.6, which becomes 1, so the axis runs 3 to 7.
            double dStep = niceStep((dHigh - dLow) / 5);
            dLow = Math.Floor(dLow / dStep) * dStep;
            dHigh = Math.Ceiling(dHigh / dStep) * dStep;
            // Pads the dates by 3% on each side so end markers are not clipped; a single date gets
            // 30 days either side instead.
            double dDays = (dtTo - dtFrom).TotalDays;
            DateTime dtLeft = dDays > 0 ? dtFrom.AddDays(-dDays * 0.03) : dtFrom.AddDays(-30);
            DateTime dtRight = dDays > 0 ? dtTo.AddDays(dDays * 0.03) : dtTo.AddDays(30);
            // Linear maps from data to device coordinates; fY subtracts from Bottom because screen
            // y grows downward.
            Func<DateTime, float> fX = d => rPlot.Left + (float)((d - dtLeft).TotalDays / (dtRight - dtLeft).TotalDays) * rPlot.Width;
            Func<double, float> fY = v => rPlot.Bottom - (float)((v - dLow) / (dHigh - dLow)) * rPlot.Height;

            // axes, grid and labels
            Pen penGrid = new Pen(Color.LightGray, 0.5f);
            StringFormat sfRight = new StringFormat { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Center };
            // Running to dHigh plus half a step keeps floating-point drift from dropping the top
            // gridline, and rounding to 10 places hides residue such as 0.30000000000000004.
            for (double v = dLow; v <= dHigh + dStep / 2; v += dStep)
            {
                g.DrawLine(penGrid, rPlot.Left, fY(v), rPlot.Right, fY(v));
                g.DrawString(Math.Round(v, 10).ToString(), fnt, Brushes.Black, new RectangleF(r.Left, fY(v) - 8, 66, 16), sfRight);
            }
            // Six date gridlines at equal fractions of the padded span, not at sample dates.
            for (int i = 0; i <= 5; i++)
            {
                DateTime d = dtLeft.AddDays((dtRight - dtLeft).TotalDays * i / 5);
                g.DrawLine(penGrid, fX(d), rPlot.Top, fX(d), rPlot.Bottom);
                g.DrawString(d.ToShortDateString(), fnt, Brushes.Black, new RectangleF(fX(d) - 50, rPlot.Bottom + 4, 100, 16), sfCenter);
            }
            g.DrawRectangle(Pens.Black, rPlot.Left, rPlot.Top, rPlot.Width, rPlot.Height);
            string strUnits = Util.getUnits(strConstituent);
            g.DrawString(strUnits, fnt, Brushes.Black, new RectangleF(r.Left, rPlot.Top - 20, 150, 16));
            g.DrawString("Sample Date", fnt, Brushes.Black, new RectangleF(rPlot.Left, rPlot.Bottom + 22, rPlot.Width, 16), sfCenter);

            // one series per monitoring point, with its legend entry
            float fLegendY = rPlot.Top;
            foreach (int iMP in lstMPs)
            {
                MonitoringPoint mp = ampMPsCurrent[iMP];
                Color clr = mp.color;
                // Each series uses its point's colour, with a line width of at least 1.
                Pen pen = new Pen(clr, Math.Max(1, mp.iLineThickness));
                // No previous point yet, so the first sample of each series gets a marker but no
                // connecting segment.
                PointF? ptLast = null;
                foreach (DataPoint dp in dsPlotted.getThisMPSharedMemory(iMP))
                {
                    PointF pt = new PointF(fX(dp.date), fY(dp.ToDouble()));
                    if (ptLast != null)
                    {
                        g.DrawLine(pen, ptLast.Value, pt);
                    }
                    RectangleF rMark = new RectangleF(pt.X - 3.5f, pt.Y - 3.5f, 7, 7);
                    // Points whose runtime type is NonDetect or derives from it get a white fill
                    // and a coloured outline; all others get a solid marker.
                    if (dp is NonDetect)
                    {
                        g.FillEllipse(Brushes.White, rMark);
                        g.DrawEllipse(pen, rMark);
                    }
                    else
                    {
                        g.FillEllipse(new SolidBrush(clr), rMark);
                    }
                    ptLast = pt;
                }
                // Legend entries stack 16 units apart down the right of the plot, in the same
                // order as the series.
                g.DrawLine(pen, rPlot.Right + 10, fLegendY + 7, rPlot.Right + 24, fLegendY + 7);
                g.DrawString(mpName(iMP), fnt, Brushes.Black, new PointF(rPlot.Right + 28, fLegendY));
                fLegendY += 16;
            }
            g.DrawString("Hollow symbols: non-detects and trace values", fnt, Brushes.Black, new PointF(rPlot.Left, rPlot.Bottom + 40));
        }

        /// <summary>
        /// Reads names from the snapshot, so legend names match the colours used in drawChart.
        /// </summary>
        private string mpName(int i)
        {
            return ampMPsCurrent[i].strName;
        }

        /// <summary>The step of 1, 2 or 5 times a power of ten nearest above rough.</summary>
        private static double niceStep(double rough)
        {
            // Example: rough 0.6 gives power 0.1 and d = 6, which rounds up to 10, so the step is
            // 1; rough 230 gives power 100, d = 2.3 and a step of 500.
            double dPower = Math.Pow(10, Math.Floor(Math.Log10(rough)));
            double d = rough / dPower;
            return (d <= 1 ? 1 : d <= 2 ? 2 : d <= 5 ? 5 : 10) * dPower;
        }

        /// <summary>
        /// Prints the text report in Program.genericObject (a string) under Program.header. In the
        /// text "~~" starts a constituent and "~" its list of wells; text before the first "~~"
        /// (after a "~") is a note printed on its own. Pages continue where the last one stopped.
        /// </summary>
        public void printPlainTextReportEventHandler(object obj, PrintPageEventArgs ev)
        {
            // Only the first page of a job reads Program.header and genericObject; later pages
            // reuse the parsed lines.
            if (iRowNo == 0)
            {
                strReportTitle = Program.header;
                alstReportLines = reportLines((string)Program.genericObject ?? "");
            }
            float fLineHeight = ini.TEXT_REPORT__LINE_HEIGHT;
            // Layout values come from the INI TEXT_REPORT section, with the given defaults when a
            // key is absent.
            float fTopMargin = Program.getFloatFromINI("TEXT_REPORT", "TOP_MARGIN", 0);
            float fTopMarginBody = Program.getFloatFromINI("TEXT_REPORT", "TOP_MARGIN_BODY", 70);
            float fLeftMarginBody = Program.getFloatFromINI("TEXT_REPORT", "LEFT_MARGIN_BODY", 70);
            int cLines = Program.getIntFromINI("TEXT_REPORT", "LINES", 70);
            Graphics g = ev.Graphics;
            g.FillRectangle(Brushes.White, g.VisibleClipBounds);
            drawPageDecorations(g);
            Font fnt = new Font(ini.fontFamText, Program.getFloatFromINI("TEXT_REPORT", "BODY_FONT_SIZE", 7f) * Program.optionsInUse.fFontScale2, FontStyle.Regular);
            Font fntBold = new Font(fnt, FontStyle.Bold);

            StringFormat sf = new StringFormat { Alignment = StringAlignment.Center };
            // Header lines are centred in a fixed 850-unit width rather than in the printer's
            // margin bounds.
            g.DrawString(strReportTitle, new Font("Times New Roman", Program.getFloatFromINI("TEXT_REPORT", "TITLE_FONT_SIZE", 14f) * Program.optionsInUse.fFontScale2, FontStyle.Bold), Brushes.Black, new Rectangle(0, (int)fTopMargin, 850, 80), sf);
            g.DrawString("Analysis Run " + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + (Program.currentViewName == Program.DEFAULT_VIEW_NAME ? "" : "    View: " + Program.currentViewName), fnt, Brushes.Black, new Rectangle(0, 30 + (int)fTopMargin, 850, 40), sf);
            g.DrawString(Program.strFName + (Program.strCName == "" ? "" : "     Client: " + Program.strCName) + "     Data: " + Program.currentDataFileTruncated, fnt, Brushes.Black, new Rectangle(0, 45 + (int)fTopMargin, 850, 40), sf);
            // Pre-increment numbers the first page 1.
            g.DrawString("Page " + ++iPageNo, fnt, Brushes.Black, new PointF(700, fTopMargin));
            g.DrawLine(new Pen(Color.Black, 0.5f), 0, fTopMarginBody - 8, 850, fTopMarginBody - 8);

            // Body lines start one line height below fTopMarginBody, and a page holds cLines − 1
            // of them: 69 with the default of 70.
            int cLine = 1;
            while (iRowNo < alstReportLines.Count && cLine < cLines)
            {
                var line = alstReportLines[iRowNo++];
                g.DrawString(line.strText, line.bBold ? fntBold : fnt, Brushes.Black, new PointF(fLeftMarginBody, cLine++ * fLineHeight + fTopMarginBody));
            }
            // When true, the print system calls this handler again, and printing resumes at
            // iRowNo.
            ev.HasMorePages = iRowNo < alstReportLines.Count;
            if (!ev.HasMorePages)
            {
                // Resetting both counters lets the next job, such as a print after a preview,
                // start again from page 1 with freshly read text.
                iRowNo = iPageNo = 0;
            }
        }

        /// <summary>
        /// Splits "~note~~Const A~w1, w2~~Const B~w3" into the lines "note", "Const A" (bold),
        /// "    w1, w2", "Const B" (bold), "    w3"; long well lists wrap after about 100 characters.
        /// </summary>
        private static List<(string strText, bool bBold)> reportLines(string strReport)
        {
            List<(string, bool)> lst = new List<(string, bool)>();
            // Section 0 is anything before the first "~~"; each later section holds one
            // constituent.
            string[] astrSections = strReport.Split(new string[] { "~~" }, StringSplitOptions.None);
            if (astrSections[0] != "")
            {
                // The note's leading "~" marker is stripped before it is printed.
                lst.Add((astrSections[0].TrimStart('~'), false));
            }
            for (int i = 1; i < astrSections.Length; i++)
            {
                // The constituent name runs up to the section's first "~", and the rest is its
                // well list separated by ", "; a section without a "~" yields only the bold name.
                int iTilde = astrSections[i].IndexOf('~');
                lst.Add((iTilde < 0 ? astrSections[i] : astrSections[i].Substring(0, iTilde), true));
                if (iTilde < 0)
                {
                    continue;
                }
                string strLine = "";
                foreach (string strWell in astrSections[i].Substring(iTilde + 1).Split(new string[] { ", " }, StringSplitOptions.None))
                {
                    // A line is flushed before adding a well that would take it past 100
                    // characters, and flushed lines end with a comma; a single well longer than
                    // 100 still stays whole because an empty line is never flushed.
                    if (strLine.Length > 0 && strLine.Length + strWell.Length > 100)
                    {
                        lst.Add(("    " + strLine + ",", false));
                        strLine = "";
                    }
                    strLine += (strLine == "" ? "" : ", ") + strWell;
                }
                // The last well line is always added, even when empty: the section "Const~" yields
                // "Const" and a line of four spaces.
                lst.Add(("    " + strLine, false));
            }
            return lst;
        }
    }
}
