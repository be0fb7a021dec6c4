using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace WpfApp1
{
    public static class But
    {
        /// <summary>
        /// Puts the texts on the first buttons of gUserButtons and hides the rest.
        /// </summary>
        public static void SetUserButtons(bool potvrdenie, params string[] texty)
        {
            // potvrdenie is true for the ANO/NE confirmations, whose buttons are shown in bold.
            var buttons = HomeCompWin.Aplikace.app.gUserButtons.Children.OfType<Button>().ToList();
            for (int i = 0; i < buttons.Count; i++)
            {
                if (i < texty.Length)
                {
                    buttons[i].Content = texty[i];
                    buttons[i].FontWeight = potvrdenie ? FontWeights.Bold : FontWeights.Normal;
                }
                buttons[i].Visibility = (i < texty.Length) ? Visibility.Visible : Visibility.Collapsed;
            }
        }
    }
}
