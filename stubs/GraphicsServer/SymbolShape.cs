// Stand-in for the GSNet charting library's SymbolShape (GraphicsServer.GSNet.Charting), a renderer that is
// not rebuilt here: only the symbol values the program names. The numbers stay stable, since
// MonitoringPoint.ssSymbol is serialized into locatns.bin.
namespace GraphicsServer.GSNet.Charting
{
    /// <summary>
    /// The plot symbols the program assigns to monitoring points.
    /// </summary>
    public enum SymbolShape
    {
        Asterisk = 0,
        OpenTriangleDown = 1,
        FilledSquare = 2,
        FilledDiamond = 3,
        FilledCircle = 4,
        smsCircle = 5
    }
}
