// Stand-in for Google Play Games, written for this project; not Google Play Games' code.

// The types the package files in src/ name; nothing in the game uses them.
namespace GooglePlayGames.BasicApi
{
	public enum ResponseStatus { Success, InternalError }
}

namespace GooglePlayGames.BasicApi.Events
{
	public interface IEvent
	{
	}
}

namespace GooglePlayGames.BasicApi.Nearby
{
	public struct EndpointDetails
	{
	}
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class TurnBasedMatch
	{
	}
}
