// Stand-in for the LiveCharts.Wpf chart library (a chart renderer, not rebuilt): a plain control
// that holds the series and axes the window gives it and draws nothing. Only the members that
// MainWindow.xaml and MainWindow.xaml.cs use.
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace LiveCharts
{
    public class SeriesCollection : List<LiveCharts.Wpf.LineSeries>
    {
    }

    public class ChartValues<T> : List<T>
    {
        public ChartValues(IEnumerable<T> values) : base(values)
        {
        }
    }
}

namespace LiveCharts.Wpf
{
    public class CartesianChart : Control
    {
        public SeriesCollection Series { get; set; }
        public List<Axis> AxisX { get; } = new List<Axis>();
        public List<Axis> AxisY { get; } = new List<Axis>();
    }

    public class Axis : FrameworkElement
    {
        public IList<string> Labels { get; set; }
    }

    public class LineSeries
    {
        public string Title { get; set; }
        public IList Values { get; set; }
    }
}
