// Stand-in for Windows Media Player's COM interop (WMPLib), a host program that these machines
// lack. It holds only the members that Program.PlayAudioFile uses and plays nothing: play()
// leaves the player in the ready state, so a blocking caller never waits.
namespace WMPLib
{
    public enum WMPPlayState
    {
        wmppsUndefined,
        wmppsStopped,
        wmppsPaused,
        wmppsPlaying,
        wmppsScanForward,
        wmppsScanReverse,
        wmppsBuffering,
        wmppsWaiting,
        wmppsMediaEnded,
        wmppsTransitioning,
        wmppsReady,
        wmppsReconnecting,
        wmppsLast
    }

    public class WindowsMediaPlayer
    {
        public string URL { get; set; }

        public WMPPlayState playState { get; private set; } = WMPPlayState.wmppsUndefined;

        public IWMPControls controls { get; }

        public WindowsMediaPlayer ()
        {
            controls = new IWMPControls (this);
        }

        public class IWMPControls
        {
            private readonly WindowsMediaPlayer player;

            internal IWMPControls (WindowsMediaPlayer player)
            {
                this.player = player;
            }

            /// <summary>No sound device here: the track is taken and nothing starts.</summary>
            public void play ()
            {
                player.playState = WMPPlayState.wmppsReady;
            }
        }
    }
}
