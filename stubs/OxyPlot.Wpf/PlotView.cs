// Stand-in for the OxyPlot.Wpf package, which NuGet does not serve here. It holds only what the
// program uses: a PlotView under the "http://oxyplot.org/wpf" XAML namespace with a Model
// property, drawn by OxyPlot.Core through a plain WPF render context.
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://oxyplot.org/wpf", "OxyPlot.Wpf")]

namespace OxyPlot.Wpf;

public class PlotView : FrameworkElement
{
    public static readonly DependencyProperty ModelProperty = DependencyProperty.Register(
        nameof(Model), typeof(PlotModel), typeof(PlotView),
        new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

    public PlotModel Model
    {
        get => (PlotModel)GetValue(ModelProperty);
        set => SetValue(ModelProperty, value);
    }

    protected override void OnRender(System.Windows.Media.DrawingContext drawingContext)
    {
        if (Model is not IPlotModel model || ActualWidth <= 0 || ActualHeight <= 0)
            return;
        model.Update(true);
        model.Render(new WpfRenderContext(drawingContext), new OxyRect(0, 0, ActualWidth, ActualHeight));
    }
}
