/*
 * At level start, puts the end marker at the world's end z and the best marker at the z saved for
 * the best run, then shows the in-a-row attempt count.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldCanvas : MonoBehaviour
{
    public Transform bestTransf;
    public Transform endTransf;
    float bestScore;
    public Text attempts;

    public void BeginLevel()
    {
        bestScore = ((PlayerManager)AppManagers.Player()).world.GetBestProgressPos();
        endTransf.position = new Vector3(bestTransf.transform.position.x, bestTransf.transform.position.y, ((PlayerManager)AppManagers.Player()).world.EndPointZ());
        // The best marker is hidden when no position is saved or the best is already at least 98
        // percent. Nothing here shows it again on a later BeginLevel.
        if (bestScore > 0 && ((PlayerManager)AppManagers.Player()).world.GetBestProgress() < 0.98)
        {
            bestTransf.transform.position = new Vector3(bestTransf.transform.position.x, bestTransf.transform.position.y, bestScore);
        }
        else
        {
            bestTransf.gameObject.SetActive(false);
        }

        attempts.text = "Attempts " + ((PlayerManager)AppManagers.Player()).world.GetInARowAttempts();
    }
}
