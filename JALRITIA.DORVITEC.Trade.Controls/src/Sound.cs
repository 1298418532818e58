/*
 * Plays one sound file through the WMPLib player, resolved relative to UserConfig.HOME. Play
 * starts playback on a thread-pool thread and marks the sound as playing. PlayStateChange raises
 * Playing on the transitioning state; on stop it closes the player and raises Played, and the
 * cleared IsPlaying lets Play start again.
 */
using System;
using System.IO;
using WMPLib;
using JALRITIA.DORVITEC.Trade.Data;

namespace JALRITIA.DORVITEC.Trade.Controls
{
    public partial class Sound
    {
        public string FileLocation { get; private set; }

        public bool Mute { get; set; }

        public bool IsPlaying { get; private set; }

        public event EventHandler Playing;

        public event EventHandler Played;

        private WindowsMediaPlayer Player;

        public Sound(string relativeFileName, bool mute)
        {
            // FileLocation keeps the relative name as given, and when the file is missing no
            // player is created, so Play returns false.
            FileInfo file = new FileInfo(UserConfig.HOME + (this.FileLocation = relativeFileName));
            if (file.Exists) CreatePlayer(file);
            this.Mute = mute;
        }

        public bool Play()
        {
            lock (this)
            {
                // A muted sound, one already playing, or one without a player is not started.
                if (this.Mute || this.IsPlaying || this.Player == null) return false;
                this.IsPlaying = true;
                // The delegate's BeginInvoke starts playback without making the caller wait on the
                // player. Any error there is swallowed, and IsPlaying stays true until Close runs.
                new EventHandler((object s, EventArgs e) =>
                {
                    try
                    {
                        this.Player.controls.playItem(this.Player.currentPlaylist[0]);
                    }
                    catch { }
                }).BeginInvoke(this, new EventArgs(), null, null);
            }
            return true;
        }

        public void Close()
        {
            lock (this)
            {
                if (this.Player != null) this.Player.close();
                this.IsPlaying = false;
            }
        }

        private void PlayStateChange(int NewState)
        {
            try
            {
                switch ((WMPPlayState)NewState)
                {
                    case WMPPlayState.wmppsTransitioning:
                        if (this.Playing != null) this.Playing(this, new EventArgs());
                        break;
                    case WMPPlayState.wmppsStopped:
                        // Close takes the same lock again, which works because Monitor locks are
                        // reentrant on one thread.
                        lock (this) 
                        { 
                            this.Close(); 
                        }
                        if (this.Played != null) this.Played(this, new EventArgs());
                        break;
                }
            }
            catch { }
        }
    }
}
