using UnityEngine;


/// <summary>
/// Manager to handle the player
/// </summary>
public class PlayerManagerBase : ZALVIRA.SingletonPersist<PlayerManagerBase> {
    	       
}
