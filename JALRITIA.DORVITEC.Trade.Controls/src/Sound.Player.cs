using System.IO;
using WMPLib;

namespace JALRITIA.DORVITEC.Trade.Controls
{
    public partial class Sound
    {
        /// <summary>
        /// The player only loads the file; Play starts it, and PlayStateChange follows its state.
        /// </summary>
        private void CreatePlayer(FileInfo file)
        {
            this.Player = new WindowsMediaPlayer();
            this.Player.settings.autoStart = false;
            this.Player.URL = file.FullName;
            this.Player.PlayStateChange += new _WMPOCXEvents_PlayStateChangeEventHandler(PlayStateChange);
        }
    }
}
