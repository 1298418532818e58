// Stand-in for WMPLib, the Windows Media Player COM interop library (wmp.dll), which is Windows-only.
// It has only the members the trade client's Sound class calls. A .wav file is played with
// System.Media.SoundPlayer; other files, or a machine without a sound device, are reported as played.
using System;
using System.Media;

namespace WMPLib
{
    public enum WMPPlayState
    {
        wmppsStopped = 1,
        wmppsTransitioning = 9,
    }

    public delegate void _WMPOCXEvents_PlayStateChangeEventHandler(int NewState);

    public class IWMPMedia
    {
        public string sourceURL { get; internal set; }
    }

    public class IWMPPlaylist
    {
        internal IWMPMedia Media;

        public IWMPMedia this[int index]
        {
            get { if (index != 0 || Media == null) throw new ArgumentOutOfRangeException("index"); return Media; }
        }
    }

    public class IWMPSettings
    {
        public bool autoStart { get; set; }
    }

    public class IWMPControls
    {
        private readonly WindowsMediaPlayer player;

        internal IWMPControls(WindowsMediaPlayer player)
        {
            this.player = player;
        }

        /// <summary>
        /// Plays the item to its end on the calling thread, raising Transitioning first and Stopped last.
        /// </summary>
        public void playItem(IWMPMedia item)
        {
            player.Raise(WMPPlayState.wmppsTransitioning);
            try
            {
                if (item.sourceURL.EndsWith(".wav", StringComparison.OrdinalIgnoreCase))
                    using (var sp = new SoundPlayer(item.sourceURL))
                    {
                        player.SoundPlayer = sp;
                        sp.PlaySync();
                    }
            }
            catch (Exception) { }
            finally
            {
                player.SoundPlayer = null;
            }
            player.Raise(WMPPlayState.wmppsStopped);
        }
    }

    public class WindowsMediaPlayer
    {
        internal volatile SoundPlayer SoundPlayer;

        public WindowsMediaPlayer()
        {
            settings = new IWMPSettings { autoStart = true };
            controls = new IWMPControls(this);
            currentPlaylist = new IWMPPlaylist();
        }

        public event _WMPOCXEvents_PlayStateChangeEventHandler PlayStateChange;

        public IWMPSettings settings { get; private set; }

        public IWMPControls controls { get; private set; }

        public IWMPPlaylist currentPlaylist { get; private set; }

        /// <summary>
        /// Setting a file makes it the single item of the playlist; it plays at once only with autoStart.
        /// </summary>
        public string URL
        {
            get { return currentPlaylist.Media == null ? string.Empty : currentPlaylist.Media.sourceURL; }
            set
            {
                currentPlaylist.Media = new IWMPMedia { sourceURL = value };
                if (settings.autoStart) controls.playItem(currentPlaylist.Media);
            }
        }

        /// <summary>
        /// Stops what is playing; the playlist stays, so the item can be played again.
        /// </summary>
        public void close()
        {
            var sp = SoundPlayer;
            if (sp != null) sp.Stop();
        }

        internal void Raise(WMPPlayState state)
        {
            var h = PlayStateChange;
            if (h != null) h((int)state);
        }
    }
}
