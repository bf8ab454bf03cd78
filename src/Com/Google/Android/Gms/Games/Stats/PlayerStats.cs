/*
 * Declares the player statistics the Play Games service provides, such as session, churn and spend
 * figures. It also declares a call that loads them for a client, taking a boolean argument and
 * returning a pending result whose payload holds the stats.
 */
using Com.Google.Android.Gms.Common.Api;

namespace Com.Google.Android.Gms.Games.Stats
{
    public interface PlayerStats
    {
         float getAverageSessionLength();

         float getChurnProbability();

         int getDaysSinceLastPlayed();

         int getNumberOfPurchases();

         int getNumberOfSessions();

         float getSessionPercentile();

         float getSpendPercentile();

         float getSpendProbability();

         float getHighSpenderProbability();

         float getTotalSpendNext28Days();
    }

    public interface Stats
    {
         Com.Google.Android.Gms.Common.Api.PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(Com.Google.Android.Gms.Common.Api.GoogleApiClient arg_GoogleApiClient_1, bool arg_bool_2);
    }

    public interface Stats_LoadPlayerStatsResult : Com.Google.Android.Gms.Common.Api.Result
    {
         PlayerStats getPlayerStats();
    }
}
