using Com.Google.Android.Gms.Common.Api;

namespace GooglePlayGames.Native {
}
