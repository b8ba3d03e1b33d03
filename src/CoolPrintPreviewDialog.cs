using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.Globalization;
using System.Windows.Forms;

namespace Belrilin
{
    /// <summary>
    /// The program's print preview, built by Util.getCoolPrintPreviewDialog: Print, Zoom, page
    /// navigation and Close over the pages of one report. The pages are drawn by the report's
    /// PrintPage handler onto letter-size page images (850 x 1100 hundredths of an inch, the page
    /// the handlers lay out), so the preview needs no installed printer; Print sends the document
    /// to the printer chosen. The zoom chosen is kept in Program.zCoolPrintPreviewZoomMode and
    /// Program.fCoolPrintPreviewZoomLevel for the next preview.
    /// </summary>
    public partial class CoolPrintPreviewDialog : Form
    {
        private const int PAGE_WIDTH = 850;
        private const int PAGE_HEIGHT = 1100;
        private const int PAGE_MARGIN = 100;
        private const int PAGE_GAP = 10;

        private PrintDocument pdDocument = null;
        private PrintPageEventHandler hPrintPage = null;
        private readonly List<Bitmap> lstPages = new List<Bitmap>();
        private int iCurrentPage = 1;
        private float fRenderedScale = 0;
        private Bitmap bmpShown = null;

        public CoolPrintPreviewDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The document printed by Print, and the handler that draws its pages (the document's
        /// PrintPage handler).
        /// </summary>
        public void setDocument(PrintDocument pd, PrintPageEventHandler handler)
        {
            pdDocument = pd;
            hPrintPage = handler;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            renderPages();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            disposePages();
            base.OnFormClosed(e);
        }

        /// <summary>
        /// Scale of the page images (pixels per hundredth of an inch) for the zoom kept in
        /// Program: whole page, page width, or a fixed factor.
        /// </summary>
        private float zoomScale()
        {
            float fWidth = pnlPreview.ClientSize.Width - 2 * PAGE_GAP;
            switch (Program.zCoolPrintPreviewZoomMode)
            {
                case ZoomMode.FullPage:
                    return Math.Max(0.1f, Math.Min(fWidth / PAGE_WIDTH, (pnlPreview.ClientSize.Height - 2f * PAGE_GAP) / PAGE_HEIGHT));
                case ZoomMode.PageWidth:
                    return Math.Max(0.1f, (fWidth - SystemInformation.VerticalScrollBarWidth) / PAGE_WIDTH);
                default:
                    return (float)Program.fCoolPrintPreviewZoomLevel;
            }
        }

        /// <summary>
        /// Runs the handler over the whole document, one page image per page, at the current zoom.
        /// The handlers keep their place between pages and reset after the last one, so every
        /// pass runs to the end.
        /// </summary>
        private void renderPages()
        {
            if (hPrintPage == null)
            {
                return;
            }
            Cursor cOld = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            disposePages();
            float fScale = zoomScale();
            try
            {
                PrintPageEventArgs ev;
                do
                {
                    Bitmap bmp = new Bitmap((int)(PAGE_WIDTH * fScale), (int)(PAGE_HEIGHT * fScale), PixelFormat.Format24bppRgb);
                    bmp.SetResolution(100, 100);
                    lstPages.Add(bmp);
                    using (Graphics g = Graphics.FromImage(bmp))
                    {
                        g.Clear(Color.White);
                        g.ScaleTransform(fScale, fScale);
                        g.SmoothingMode = SmoothingMode.AntiAlias;
                        g.TextRenderingHint = TextRenderingHint.AntiAlias;
                        ev = new PrintPageEventArgs(g, new Rectangle(PAGE_MARGIN, PAGE_MARGIN, PAGE_WIDTH - 2 * PAGE_MARGIN, PAGE_HEIGHT - 2 * PAGE_MARGIN),
                            new Rectangle(0, 0, PAGE_WIDTH, PAGE_HEIGHT), pdDocument.DefaultPageSettings);
                        hPrintPage(pdDocument, ev);
                    }
                }
                while (ev.HasMorePages && !ev.Cancel);
            }
            catch (Exception e)
            {
                Log.log("Print preview failed: " + e.ToString());
                Util.error("Unable to show the print preview: " + e.Message);
            }
            fRenderedScale = fScale;
            Cursor.Current = cOld;
            goToPage(Math.Min(iCurrentPage, lstPages.Count));
        }

        private void disposePages()
        {
            bmpShown = null;
            foreach (Bitmap bmp in lstPages)
            {
                bmp.Dispose();
            }
            lstPages.Clear();
        }

        private void goToPage(int iPage)
        {
            if (lstPages.Count == 0)
            {
                lblPage.Text = "No pages";
                return;
            }
            iCurrentPage = Math.Max(1, Math.Min(lstPages.Count, iPage));
            bmpShown = lstPages[iCurrentPage - 1];
            pnlPreview.AutoScrollPosition = new Point(0, 0);
            pnlPage.Size = bmpShown.Size;
            pnlPage.Invalidate();
            centerPage();
            lblPage.Text = "Page " + iCurrentPage + " of " + lstPages.Count;
        }

        private void centerPage()
        {
            pnlPage.Location = new Point(Math.Max(PAGE_GAP, (pnlPreview.ClientSize.Width - pnlPage.Width) / 2) + pnlPreview.AutoScrollPosition.X,
                PAGE_GAP + pnlPreview.AutoScrollPosition.Y);
        }

        private void pnlPage_Paint(object sender, PaintEventArgs e)
        {
            if (bmpShown != null)
            {
                e.Graphics.DrawImageUnscaled(bmpShown, 0, 0);
            }
        }

        private void mnuZoom_Click(object sender, EventArgs e)
        {
            if (sender == mnuZoomFullPage)
            {
                Program.zCoolPrintPreviewZoomMode = ZoomMode.FullPage;
            }
            else if (sender == mnuZoomPageWidth)
            {
                Program.zCoolPrintPreviewZoomMode = ZoomMode.PageWidth;
            }
            else
            {
                Program.zCoolPrintPreviewZoomMode = ZoomMode.Custom;
                Program.fCoolPrintPreviewZoomLevel = double.Parse((string)((ToolStripMenuItem)sender).Tag, CultureInfo.InvariantCulture);
            }
            renderPages();
        }

        /// <summary>
        /// Keeps the page centred; the fitted zooms are redrawn when the window size changes them.
        /// </summary>
        private void CoolPrintPreviewDialog_Resize(object sender, EventArgs e)
        {
            if (lstPages.Count > 0 && Program.zCoolPrintPreviewZoomMode != ZoomMode.Custom && Math.Abs(zoomScale() - fRenderedScale) > 0.02f)
            {
                renderPages();
            }
            centerPage();
        }

        /// <summary>
        /// Asks for a printer and prints the document there.
        /// </summary>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            try
            {
                using (PrintDialog dlg = new PrintDialog())
                {
                    dlg.Document = pdDocument;
                    dlg.UseEXDialog = true;
                    if (dlg.ShowDialog(this) != DialogResult.OK)
                    {
                        return;
                    }
                }
                Log.log("Printing " + pdDocument.DocumentName + " on " + pdDocument.PrinterSettings.PrinterName);
                pdDocument.Print();
            }
            catch (Exception ex)
            {
                Log.log("Print failed: " + ex.ToString());
                Util.error("Unable to print: " + ex.Message);
            }
        }

        private void btnFirst_Click(object sender, EventArgs e)
        {
            goToPage(1);
        }

        private void btnPrevious_Click(object sender, EventArgs e)
        {
            goToPage(iCurrentPage - 1);
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            goToPage(iCurrentPage + 1);
        }

        private void btnLast_Click(object sender, EventArgs e)
        {
            goToPage(lstPages.Count);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void CoolPrintPreviewDialog_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.PageUp:
                    goToPage(iCurrentPage - 1);
                    break;
                case Keys.PageDown:
                    goToPage(iCurrentPage + 1);
                    break;
                case Keys.Home:
                    goToPage(1);
                    break;
                case Keys.End:
                    goToPage(lstPages.Count);
                    break;
                case Keys.Escape:
                    Close();
                    break;
                default:
                    return;
            }
            e.Handled = true;
        }
    }
}
