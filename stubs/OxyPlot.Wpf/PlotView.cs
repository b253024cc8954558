// Stand-in for the OxyPlot.Wpf package, which NuGet does not serve here: a plain control under the
// "http://oxyplot.org/wpf" XAML namespace that holds the Model the program sets. It draws nothing;
// the chart renderer is not rebuilt.
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://oxyplot.org/wpf", "OxyPlot.Wpf")]

namespace OxyPlot.Wpf;

public class PlotView : FrameworkElement
{
    public PlotModel Model { get; set; }
}
