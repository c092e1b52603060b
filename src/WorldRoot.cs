/*
 * BeginLevel spawns a copy of deadMesh at each death position stored by the player manager and
 * parents it under deadRoot.
 */
using UnityEngine;

public class WorldRoot : MonoBehaviour {

    public GameObject deadMesh;
    public Transform deadRoot;

    void BeginLevel()
    {
        foreach (Vector3 pos in ((PlayerManager)AppManagers.Player()).deadPos)
        {
            GameObject go = Instantiate(deadMesh);
            go.transform.position = pos;
            go.transform.SetParent(deadRoot);
        }
    }
}
