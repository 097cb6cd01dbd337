// Stand-in for the Google Play Games plugin's client types that the game's copy of IClientImpl names: empty
// declarations, since nothing here uses them. Not Google's code; written for this project.
namespace GooglePlayGames.Native.PInvoke
{
    public class PlatformConfiguration
    {
    }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
    }

    public enum CommonStatusCodes
    {
    }

    public class PlayerStats
    {
    }

    public enum Gravity
    {
    }
}
