namespace Belrilin
{
    /// <summary>
    /// Zoom of the print preview: a fixed factor (Program.fCoolPrintPreviewZoomLevel), the whole
    /// page, or the page width.
    /// </summary>
    public enum ZoomMode
    {
        Custom,
        FullPage,
        PageWidth
    }
}
