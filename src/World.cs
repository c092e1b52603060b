/*
 * Holds one level's settings and its saved statistics, stored in PlayerPrefs under keys ending in
 * worldNumber. Awake reads the z of the Begin and End children, and progress maps the white
 * ninja's z onto that span. BeginLevel counts an attempt and starts the music. RecordProgress
 * saves last and best results and reports scores and unlocks, and the Get methods read these back.
 * OnDrawGizmos sketches a predicted path from switchPos by raycasting against roadMask.
 */
using UnityEngine;
using System.Collections.Generic;

public class World : MonoBehaviour
{
    public int worldNumber = 0;
    public string worldName;
    public string difficulty;
    public string leaderboardcode;
    public AudioSource music;
    public Color gizmoColor = Color.cyan;
    public LayerMask roadMask;
    protected float startingPoint;
    protected float endPoint;
    public Material material;
    public Texture texture;
    public bool recordMoves = false;
    public List<int> switchPos;
    public bool isPremium;
    public List<Transform> checkpoints;

    void Awake()
    {
        // GetProgress divides by endPoint minus startingPoint, so the End child must sit at a
        // greater z than Begin.
        startingPoint = transform.FindChild("Begin").transform.position.z;
        endPoint = transform.FindChild("End").transform.position.z;
    }

    /// <summary>
    /// Scratch state shared by DrawNinjaPath and both AutoPath overloads. goCenter picks the
    /// sideways direction, and end carries the last segment's endpoint from call to call.
    /// </summary>
    bool goCenter = true;
    Vector3 actualB;
    Vector3 actualW;
    Vector3 end;
    RaycastHit hit;

    public float EndPointZ()
    {
        return endPoint;
    }

    public void PrepareWorld()
    {
        material.mainTexture = texture;
    }

    public int GetInARowAttempts()
    {
        // BeginLevel increments this count, and RecordProgress resets it to 0 only when a run
        // reaches full progress.
        return PlayerPrefs.GetInt("Attempts_" + worldNumber, 0);
    }

    public int GetTotalAttempts()
    {
        return PlayerPrefs.GetInt("Total_Attempts_" + worldNumber, 0);
    }

    public float GetBestProgress()
    {
        return PlayerPrefs.GetFloat("Score_Best_" + worldNumber, 0);
    }

    public float GetBestProgressPos()
    {
        return PlayerPrefs.GetFloat("Score_BestPos_" + worldNumber, 0);
    }


    public float GetLastProgress()
    {
        return PlayerPrefs.GetFloat("Score_Last_" + worldNumber, 0);
    }

    public float GetActualCheckpoint()
    {
        // Returns the z of the furthest checkpoint strictly behind the ninjas, or 0 if none. For
        // example, checkpoints at 10, 40 and 80 with the ninjas at 55 give 40. Checkpoints at or
        // below z 0 never win, because the result starts at 0.
        float lastCheckpoint = 0;
        if (checkpoints != null)
        {
            foreach (Transform checkpoint in checkpoints)
            {
                if (checkpoint.position.z < NinjasManager.Instance.theTransform.position.z)
                {
                    if (lastCheckpoint < checkpoint.position.z) lastCheckpoint = checkpoint.position.z;
                }
            }
        }
        return lastCheckpoint;
    }

    public bool RecordProgress()
    {
        // Practice runs save and report nothing and never count as a new best.
        if (((PlayerManager)AppManagers.Player()).practiceMode) return false;
        bool newBest = false;
        float progress = Mathf.Clamp01(GetProgress());

        // Submitted in ten-thousandths, so progress 0.4567 becomes 4567.
        AppManagers.Score().SubmitScore("w"+worldNumber, Mathf.RoundToInt(progress * 10000));

        // The thresholds are checked separately, so one run can trigger several. For example, 0.97
        // unlocks both no-luck and the 50 percent unlock.
        if (progress <= 0.05f)
        {
            AppManagers.Score().Unlock("short-run", 1);
        }
        if (progress >= 0.95f && progress < 1)
        {
            AppManagers.Score().Unlock("no-luck", 1);
        }
        if (progress >= 0.5f)
        {
            AppManagers.Score().Unlock("w" + worldNumber + "-50", 1);
        }

        if (progress >= 1f)
        {
            PlayerPrefs.SetInt("Attempts_" + worldNumber, 0);
            PlayerPrefs.Save();
            AppManagers.Score().Unlock("w" + worldNumber + "-100", 1);
        }


        // Best stores both the fraction and the ninjas' z, which WorldCanvas uses to place its
        // best marker. Progress equal to the best does not replace it.
        if (GetBestProgress() < progress)
        {
            PlayerPrefs.SetFloat("Score_Best_" + worldNumber, progress);
            PlayerPrefs.SetFloat("Score_BestPos_" + worldNumber, NinjasManager.Instance.theTransform.position.z);
            newBest = true;
        }
        PlayerPrefs.SetFloat("Score_Last_" + worldNumber, progress);
        PlayerPrefs.SetFloat("Score_LastPos_" + worldNumber, NinjasManager.Instance.theTransform.position.z);
        PlayerPrefs.Save();
        return newBest;
    }

    public float GetProgress()
    {
        // For example, Begin at z 0, End at 200 and the white ninja at 50 give 0.25. Positions
        // before Begin give 0, and positions past End give 1.
        return Mathf.Clamp01((NinjasManager.Instance.ninjaWhite.theTransform.position.z - startingPoint) / (endPoint - startingPoint));
    }

    public void CheckLevelAtStart()
    {
        if (!isActiveAndEnabled)
        {
            Destroy(gameObject);
        }
    }

    public void BeginLevel()
    {
        if (isActiveAndEnabled)
        {
            // Saved at once, so the attempt is counted even if RecordProgress never runs for this
            // attempt.
            PlayerPrefs.SetInt("Attempts_" + worldNumber, GetInARowAttempts() + 1);
            PlayerPrefs.SetInt("Total_Attempts_" + worldNumber, GetTotalAttempts() + 1);
            PlayerPrefs.Save();
            ZALVIRA.SingletonPersist<AudioManagerBase>.Instance.PlayMusic(music);
            if (recordMoves)
            {
                switchPos = new List<int>();
            }
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void NewBest()
    {
        if (isActiveAndEnabled)
        {
            music.Stop();
        }
    }

    void Update()
    {

    }

    void OnDrawGizmos()
    {
        if (isActiveAndEnabled)
        {
            DrawNinjaPath();
            Gizmos.color = Color.red;
        }
    }

    void DrawNinjaPath()
    {
        // Each switchPos entry is a z where a switch happens. The black path starts at x 2 with
        // factor 1 and the white path at x -2 with factor -1, so their sideways moves mirror each
        // other. A path returned as Vector3.zero is no longer extended.
        if (switchPos != null && switchPos.Count > 0)
        {
            Gizmos.color = gizmoColor;
            actualB = new Vector3(2f, 1, 0);
            actualW = new Vector3(-2f, 1, 0);
            int actual = 0;
            goCenter = false;
            foreach (int p in switchPos)
            {
                Gizmos.DrawSphere(new Vector3(0, 2, p), 1f);
                if (actualB != Vector3.zero)
                {
                    actualB = AutoPath(actualB, (p - actual), 1);
                }
                goCenter = !goCenter;
                if (actualW != Vector3.zero)
                {
                    actualW = AutoPath(actualW, (p - actual), -1);
                }
                // Segment lengths are the differences between consecutive switch positions,
                // starting from z 0.
                actual = p;
            }
        }


    }

    Vector3 AutoPath(Vector3 start, int nextSwich, int factor)
    {
        return AutoPath(start, nextSwich, factor, true);
    }

    Vector3 AutoPath(Vector3 start, int nextSwich, int factor, bool swich)
    {
        if (swich)
        {
            Gizmos.DrawSphere(end, 0.5f);
            goCenter = !goCenter;
        }

        if (goCenter)
        {
            // A diagonal of nextSwich units forward and nextSwich sideways, with the direction set
            // by goCenter and mirrored by factor. For example, nextSwich 10, factor 1 and goCenter
            // false give (10, 0, 10).
            end = Vector3.left * nextSwich * factor + (Vector3.forward * nextSwich) * 1;
        }
        else
        {
            end = Vector3.right * 1 * nextSwich * factor + (Vector3.forward * nextSwich) * 1;
        }



        // end serves as the direction and its own length as the range, so only this segment is
        // tested against roadMask.
        if (nextSwich > 0 && Physics.Raycast(start, end, out hit, end.magnitude, roadMask))
        {
            // A hit facing straight back along -z returns zero, which DrawNinjaPath treats as a
            // path that stops.
            if (hit.normal == -Vector3.forward)
            {
                return Vector3.zero;
            }
            end = (hit.point + (hit.normal - Vector3.forward));
            Gizmos.DrawLine(start, end);
            // The remaining distance shrinks by the whole units of z already covered, and the rest
            // is drawn by recursing without flipping goCenter.
            nextSwich -= (int)end.z - (int)start.z;
            if (nextSwich > 0)
            {

                start = end + Vector3.forward;
            }
            if (nextSwich > 1)
            {
                Gizmos.DrawLine(end, start);
                end = AutoPath(start, nextSwich - 1, factor, false);
            }
            else
            {
                end = start;
            }
        }
        else
        {
            end = start + end;
            Gizmos.DrawLine(start, end);
        }

        return end;
    }
}
