using WpfApp1;

namespace Extra.InternetRadio
{
    /// <summary>
    /// Add-on module that plays an internet radio stream.
    /// </summary>
    public class InternetRadioMain : IExtraBase
    {
        /// <summary>
        /// Plays the stream at the address given.
        /// </summary>
        public bool Process(string param)
        {
            Globals.wplayer.URL = param;
            Globals.wplayer.controls.play();
            return true;
        }
    }
}
