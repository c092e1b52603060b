/*
 * A block prefab section. It registers with the BlockManager singleton on Awake and records its
 * End child's local position as the offset to the next block. GetItems turns each direct child
 * Item into an ItemDescriber, shifting its local position by the given start. The type is chosen
 * by matching substrings in the object's name. Teleporter and Switcher children also describe
 * their linked item recursively at zero offset and attach it as the target, so Build recreates the
 * pair as parent and child.
 */
using UnityEngine;
using System.Collections.Generic;

public class MultiPlayerBlock : MonoBehaviour {
    public int blockDifficulty;
    Item[] items;

    private Vector3 end;

    void Awake()
    {
        ZALVIRA.Singleton<BlockManager>.Instance.Subscribe(this);
        // BlockManager adds this vector to its running start. An End at (0, 0, 60) means the next
        // block begins 60 units further along z.
        end = transform.FindChild("End").transform.localPosition;
    }

    public Vector3 GetEnd()
    {
        return end;
    }

    public List<ItemDescriber> GetItems(Vector3 startingpos)
    {
        // The true flag includes inactive children, which matters because Subscribe deactivates
        // the block before its items are read.
        Item[] items = GetComponentsInChildren<Item>(true);

        List<ItemDescriber> result = new List<ItemDescriber>();
        foreach (Item item in items)
        {
            // Only direct children become entries. Nested items, such as linked targets, are
            // described through their owner instead.
            if (item.transform.parent == transform)
            {
                result.Add(GenerateItem(item,startingpos));
            }
        }
        return result;
    }

    private ItemDescriber GenerateItem(Item item, Vector3 startingpos)
    {
        ItemDescriber itemResult = null;

        // Checks run in order and the first match wins. "StaticCube (1)" becomes StaticCube, while
        // a plain "Cube" falls through to the final cube case.
        if (item.name.Contains("Spikes"))
        {
            itemResult = new ItemDescriber(
                            ItemDescriber.ItemType.Spikes,
                            startingpos + item.transform.localPosition,
                             item.transform.localRotation.eulerAngles,
                            item.transform.localScale, item.IsMainColor());
        }
         else if (item.name.Contains("Bumper"))
        {
            itemResult = new ItemDescriber(
                            ItemDescriber.ItemType.Bumper,
                            startingpos + item.transform.localPosition,
                            item.transform.localRotation.eulerAngles,
                            item.transform.localScale,
                            item.IsMainColor());
        }
        else if (item.name.Contains("Door"))
        {
            // The Door's deltaEndPos is copied so Build can restore it.
            itemResult = new ItemDescriber(
                            ItemDescriber.ItemType.Door,
                            startingpos + item.transform.localPosition,
                            item.transform.localRotation.eulerAngles,
                            item.transform.localScale,
                            item.IsMainColor(),
                            (item as Door).deltaEndPos);
        }
        else if (item.name.Contains("Pan"))
        {
            itemResult = new ItemDescriber(
                            ItemDescriber.ItemType.pan,
                            startingpos + item.transform.localPosition,
                            item.transform.localRotation.eulerAngles,
                            item.transform.localScale,
                            item.IsMainColor() );
        } else if (item.name.Contains("StaticCube"))
        {
            itemResult = new ItemDescriber(
                            ItemDescriber.ItemType.StaticCube,
                            startingpos + item.transform.localPosition,
                            item.transform.localRotation.eulerAngles,
                            item.transform.localScale,
                            item.IsMainColor() );
        }
        else if (item.name.Contains("Teleporter"))
        {
            itemResult = new ItemDescriber(  ItemDescriber.ItemType.Teleporter,
                                                startingpos + item.transform.localPosition,
                                                item.transform.localRotation.eulerAngles,
                                                item.transform.localScale,
                                                item.IsMainColor() );
            if ((item as Teleporter).target != null)
            {
                // The target keeps only its own local transform, without the block offset, because
                // Build places it under the built teleporter.
                itemResult.target = GenerateItem((item as Teleporter).target, Vector3.zero);
            }
        }
        else if (item.name.Contains("Switcher"))
        {
            itemResult = new ItemDescriber(ItemDescriber.ItemType.Switcher,
                startingpos + item.transform.localPosition,
                item.transform.localRotation.eulerAngles,
                item.transform.localScale,
                item.IsMainColor());
                // The switched object is described the same way and is wired back as onOffItem
                // when built.
                itemResult.target = GenerateItem((item as Switcher).onOffItem, Vector3.zero);
        }
        else
        {
            // Any name matching none of the checks becomes a plain cube.
            itemResult = new ItemDescriber( ItemDescriber.ItemType.cube,
                                                startingpos + item.transform.localPosition,
                                                item.transform.localRotation.eulerAngles,
                                                item.transform.localScale,
                                                 item.IsMainColor() );
        }

        return itemResult;
    }

}
