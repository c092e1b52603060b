/*
 * Gathers the road blocks that register themselves and hides them, then turns them into one flat
 * list of item descriptions that can be built or replaced by a loaded list. MakeARoad shuffles the
 * blocks and lays them end to end twice, starting at z = 250. BuildRoad then builds every
 * description twice, the second copy mirrored across x. It finishes by moving the scene's End
 * marker past the last item.
 */
using UnityEngine;
using System.Collections.Generic;

public class BlockManager : ZALVIRA.Singleton<BlockManager> {

    private List<MultiPlayerBlock> blocks;

    List<ItemDescriber> track;

    /// <summary>
    /// Creates the list on first use and hides each registered block.
    /// </summary>
    public void Subscribe(MultiPlayerBlock block)
    {
        if (blocks == null)
            blocks = new List<MultiPlayerBlock>();
        blocks.Add(block);
        block.gameObject.SetActive(false);
    }

	void Start () {
	}

    public void MakeARoad()
    {
        List<MultiPlayerBlock> shuffle = new List<MultiPlayerBlock>();
        foreach (MultiPlayerBlock item in blocks)
        {
            shuffle.Add(item);
        }
        ZALVIRA.Tools.ShuffleIList<MultiPlayerBlock>(shuffle);

        track = new List<ItemDescriber>();

        Vector3 startingPos = new Vector3(0, 0, 250f);

        foreach (MultiPlayerBlock item in shuffle)
        {
            track.AddRange(item.GetItems(startingPos));

            startingPos += item.GetEnd();
        }

        // The second pass continues from where the first ended. With two blocks whose ends are 50
        // and 30 along z, starts run 250, 300, 330, 380.
        foreach (MultiPlayerBlock item in shuffle)
        {
            track.AddRange(item.GetItems(startingPos));

            startingPos += item.GetEnd();
        }


        BuildRoad();



    }

    public List<ItemDescriber> GetTrack()
    {
        return track;
    }

    public void LoadRoad(List<ItemDescriber> _track)
    {
        track = _track;
        BuildRoad();
    }

    public void BuildRoad()
    {
        GameObject last = null;
        foreach (ItemDescriber describedItem in track)
        {
            last = describedItem.Build(Vector3.zero, transform);
            describedItem.Build(Vector3.zero, transform, true);
        }

        if (last != null)
        {
            // With the last unmirrored item at z = 400, End goes to z = 415.
            GameObject.Find("Worlds/MultiplayerWorld/End").transform.position = new Vector3(0, 0, last.transform.position.z+15);
        }
    }
}
