namespace GooglePlayGames
{
}
