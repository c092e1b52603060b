/*
 * A pointer press on this zone switches the ninjas in single player, or calls the multiplayer
 * switch with -1.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TapZone : MonoBehaviour, IPointerDownHandler {

    public void OnPointerDown(PointerEventData eventData)
    {
        if (!((PlayerManager)AppManagers.Player()).isMultiplayer)
        {
            NinjasManager.Instance.Switch();
        }else
        {
            MultiPlayer.Instance.Switch(-1);
        }
        
    }
}
