/*
 * A PlayGamesUserProfile built from a display name, id and avatar URL, constructible only inside
 * this assembly.
 */
namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Player : PlayGamesUserProfile
    {
        // Constructs a new Player object.
        internal Player(string displayName, string playerId, string avatarUrl) : base(displayName, playerId, avatarUrl)
        {
        }
    }
}
