/*
 * Callback signature that hands over a turn-based match and a flag saying whether it should launch
 * automatically.
 */
namespace GooglePlayGames.BasicApi.Multiplayer
{
	public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}
