using System.Collections.Generic;
using System.Windows.Controls;

namespace WpfApp1
{
    /// <summary>
    /// Plays the songs of the music page through Globals.wplayer.
    /// </summary>
    public class music
    {
        public static class songs
        {
            /// <summary>
            /// The playlist.
            /// </summary>
            public static List<string> zoznam = new List<string>();

            /// <summary>
            /// Index of the song in zoznam that plays.
            /// </summary>
            public static int aktualna = 0;

            public static Button AutomaticBtn;
        }

        /// <summary>
        /// Set by AutomatickyRezim.start, cleared by a manual prev or next.
        /// </summary>
        private static bool automaticky = false;

        static music()
        {
            // In automatic mode each song that ends starts the next one.
            Globals.wplayer.MediaEnded += (s, e) =>
            {
                if (automaticky)
                    play(songs.aktualna + 1);
            };
        }

        public void play_prev()
        {
            automaticky = false;
            play(songs.aktualna - 1);
        }

        public void play_next()
        {
            automaticky = false;
            play(songs.aktualna + 1);
        }

        /// <summary>
        /// Plays song index of the playlist, going round at either end.
        /// </summary>
        private static void play(int index)
        {
            if (songs.zoznam.Count == 0)
                return;
            songs.aktualna = (index % songs.zoznam.Count + songs.zoznam.Count) % songs.zoznam.Count;
            Globals.wplayer.URL = songs.zoznam[songs.aktualna];
            Globals.wplayer.controls.play();
        }

        public class AutomatickyRezim
        {
            public void start()
            {
                automaticky = true;
                play(songs.aktualna);
            }
        }
    }
}
