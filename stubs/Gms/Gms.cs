// Stand-in for the Android Google Play services (Gms) Java types that the game's copies of the Gms interfaces name:
// empty declarations, since nothing here uses them. Not Google's code; written for this project.
namespace Com.Google.Android.Gms.Common.Api
{
    public class Status
    {
    }

    public interface PendingResult<R>
    {
    }

    public class GoogleApiClient
    {
    }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public class Stats_LoadPlayerStatsResultObject
    {
    }
}
