/*
 * Contract for handlers that take one string parameter and return a bool.
 */
using System.Windows.Controls;
using WpfApp1;

namespace Extra
{
    public interface IExtraBase
    {
        bool Process(string param);
    }
}
