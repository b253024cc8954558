using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace OxyPlot.Wpf;

/// <summary>
/// Draws what OxyPlot.Core asks for (lines, polygons, text, clips) on a WPF DrawingContext.
/// </summary>
class WpfRenderContext(DrawingContext dc) : RenderContextBase
{
    int clipCount;

    public override int ClipCount => clipCount;

    public override void DrawLine(IList<ScreenPoint> points, OxyColor stroke, double thickness, EdgeRenderingMode edgeRenderingMode, double[] dashArray, LineJoin lineJoin)
    {
        Pen pen = GetPen(stroke, thickness, dashArray, lineJoin);
        if (pen != null && points.Count > 1)
            dc.DrawGeometry(null, pen, GetGeometry(points, false));
    }

    public override void DrawPolygon(IList<ScreenPoint> points, OxyColor fill, OxyColor stroke, double thickness, EdgeRenderingMode edgeRenderingMode, double[] dashArray, LineJoin lineJoin)
    {
        if (points.Count > 1)
            dc.DrawGeometry(GetBrush(fill), GetPen(stroke, thickness, dashArray, lineJoin), GetGeometry(points, true));
    }

    public override void DrawText(ScreenPoint p, string text, OxyColor fill, string fontFamily, double fontSize, double fontWeight, double rotate, HorizontalAlignment halign, VerticalAlignment valign, OxySize? maxSize)
    {
        Brush brush = GetBrush(fill);
        if (brush == null || string.IsNullOrEmpty(text))
            return;
        FormattedText formatted = GetText(text, fontFamily, fontSize, fontWeight, brush);
        double dx = halign == HorizontalAlignment.Center ? -formatted.Width / 2 : halign == HorizontalAlignment.Right ? -formatted.Width : 0;
        double dy = valign == VerticalAlignment.Middle ? -formatted.Height / 2 : valign == VerticalAlignment.Bottom ? -formatted.Height : 0;
        dc.PushTransform(new RotateTransform(rotate, p.X, p.Y));
        dc.DrawText(formatted, new Point(p.X + dx, p.Y + dy));
        dc.Pop();
    }

    public override OxySize MeasureText(string text, string fontFamily, double fontSize, double fontWeight)
    {
        if (string.IsNullOrEmpty(text))
            return OxySize.Empty;
        FormattedText formatted = GetText(text, fontFamily, fontSize, fontWeight, Brushes.Black);
        return new OxySize(formatted.Width, formatted.Height);
    }

    public override void PushClip(OxyRect clippingRectangle)
    {
        dc.PushClip(new RectangleGeometry(new Rect(clippingRectangle.Left, clippingRectangle.Top, clippingRectangle.Width, clippingRectangle.Height)));
        clipCount++;
    }

    public override void PopClip()
    {
        dc.Pop();
        clipCount--;
    }

    static FormattedText GetText(string text, string fontFamily, double fontSize, double fontWeight, Brush brush)
    {
        FontWeight weight = FontWeight.FromOpenTypeWeight(Math.Clamp((int)fontWeight, 1, 999));
        Typeface typeface = new(new FontFamily(fontFamily ?? "Segoe UI"), FontStyles.Normal, weight, FontStretches.Normal);
        return new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typeface, fontSize > 0 ? fontSize : 12, brush, 1.0);
    }

    static StreamGeometry GetGeometry(IList<ScreenPoint> points, bool closed)
    {
        StreamGeometry geometry = new();
        using (StreamGeometryContext context = geometry.Open())
        {
            context.BeginFigure(new Point(points[0].X, points[0].Y), closed, closed);
            context.PolyLineTo(points.Skip(1).Select(o => new Point(o.X, o.Y)).ToList(), true, false);
        }
        geometry.Freeze();
        return geometry;
    }

    static Brush GetBrush(OxyColor color) =>
        color.IsInvisible() ? null : new SolidColorBrush(Color.FromArgb(color.A, color.R, color.G, color.B));

    static Pen GetPen(OxyColor stroke, double thickness, double[] dashArray, LineJoin lineJoin)
    {
        Brush brush = GetBrush(stroke);
        if (brush == null || thickness <= 0)
            return null;
        Pen pen = new(brush, thickness)
        {
            LineJoin = lineJoin == LineJoin.Round ? PenLineJoin.Round : lineJoin == LineJoin.Bevel ? PenLineJoin.Bevel : PenLineJoin.Miter,
        };
        if (dashArray != null && dashArray.Length > 0)
            pen.DashStyle = new DashStyle(dashArray.Select(o => o / thickness), 0);
        return pen;
    }
}
