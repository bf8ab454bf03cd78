using GooglePlayGames.Native;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Nearby;

namespace GooglePlayGames {
}
