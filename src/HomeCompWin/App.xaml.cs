using System.Windows;

namespace HomeCompWin
{
    /// <summary>
    /// The start: opens MainWindow.xaml.
    /// </summary>
    public partial class App : Application
    {
    }
}
