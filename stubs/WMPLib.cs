// Stand-in for Windows Media Player's COM library (WMPLib): hands the playing on to WPF's
// MediaPlayer, which is created only when something is first played.
using System;
using System.Windows.Media;

namespace WMPLib
{
    public class WindowsMediaPlayer
    {
        public string URL;
        public PlayerControls controls;

        /// <summary>
        /// Raised when the played file ends.
        /// </summary>
        public event EventHandler MediaEnded;

        public WindowsMediaPlayer()
        {
            controls = new PlayerControls(this);
        }

        public class PlayerControls
        {
            private readonly WindowsMediaPlayer owner;
            private MediaPlayer player;

            public PlayerControls(WindowsMediaPlayer owner)
            {
                this.owner = owner;
            }

            public void play()
            {
                if (player == null)
                {
                    player = new MediaPlayer();
                    player.MediaEnded += (s, e) => owner.MediaEnded?.Invoke(owner, EventArgs.Empty);
                }
                player.Open(new Uri(owner.URL, UriKind.RelativeOrAbsolute));
                player.Play();
            }

            public void stop()
            {
                player?.Stop();
            }
        }
    }
}
