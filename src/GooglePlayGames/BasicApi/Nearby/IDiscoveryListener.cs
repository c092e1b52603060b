/*
 * Receives discovery notices: full endpoint details when one is found, only its id when it is
 * lost.
 */
namespace GooglePlayGames.BasicApi.Nearby
{
	public interface IDiscoveryListener
	{
		void OnEndpointFound(EndpointDetails discoveredEndpoint);

		void OnEndpointLost(string lostEndpointId);
	}
}
