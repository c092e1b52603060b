/*
 * Serializable description of one track item: its type, position, Euler rotation, scale, colour
 * flag, a door end delta, and an optional linked description. Everything is kept in plain floats.
 * Build clones the matching template found under /Templates and applies the stored transform. It
 * can mirror the clone across x, then recursively builds the linked description as a child and
 * wires it into a Switcher or Teleporter.
 */
using UnityEngine;

[System.Serializable]
public class ItemDescriber{

    public enum ItemType{ cube, pan, Bumper, Door, Switcher, Teleporter, Spikes, StaticCube}

    public ItemType type;
    private float x;
    private float y;
    private float z;
    private float sx;
    private float sy;
    private float sz;
    private float rx;
    private float ry;
    private float rz;

    /// <summary>
    /// Used only by doors, as the Door's deltaEndPos; the other constructors leave it zero.
    /// </summary>
    private float dx;
    private float dy;
    private float dz;

    private bool useMainColor;

    /// <summary>
    /// Linked item that is built as a child of this one.
    /// </summary>
    public ItemDescriber target;

    public ItemDescriber(ItemType _type, Vector3 pos, Vector3 rot, Vector3 scale, bool _useMainColor)
    {
        type = _type;
        x = pos.x;
        y = pos.y;
        z = pos.z;
        rx = rot.x;
        ry = rot.y;
        rz = rot.z;
        sx = scale.x;
        sy = scale.y;
        sz = scale.z;
        useMainColor = _useMainColor;
    }
    public ItemDescriber(ItemType _type, Vector3 pos, Vector3 rot, Vector3 scale, bool _useMainColor, Vector3 delta):this(_type,pos,rot,scale,_useMainColor)
    {
        dx = delta.x;
        dy = delta.y;
        dz = delta.z;
    }
    public ItemDescriber(ItemType _type, Vector3 pos, Vector3 rot, Vector3 scale, bool _useMainColor, ItemDescriber target) : this(_type, pos, rot, scale, _useMainColor)
    {
        this.target = target;
    }

    public GameObject Build(Vector3 startingPos, Transform parent,bool mirror = false)
    {
        GameObject item = MonoBehaviour.Instantiate(GetTemplate(), startingPos + new Vector3(x, y, z), Quaternion.Euler(new Vector3(rx, ry, rz))) as GameObject;
        item.transform.localScale = new Vector3(sx, sy, sz);
        if (mirror) {
            item.transform.position = new Vector3 (item.transform.position.x * -1, item.transform.position.y, item.transform.position.z);
            // Mirroring flips the colour once, and a non-main-colour flag flips it again. A
            // mirrored main-colour item ends in the other colour, while a mirrored non-main item
            // returns to its original colour.
            item.GetComponent<Item> ().SwitchColor ();
        }
        // Every call here passes a zero start, so worldPositionStays is false. The position just
        // set becomes local to the parent, which is why a target's stored offset is relative to
        // its owner.
        item.transform.SetParent(parent, startingPos != Vector3.zero);
        item.gameObject.SetActive(true);
        if (!useMainColor)
        {
            item.GetComponent<Item>().SwitchColor();
        }
        if (type == ItemType.Door)
        {
            item.GetComponent<Door>().deltaEndPos = new Vector3(dx, dy, dz);
        }
        if (target!=null)
        {
            // The target gets the same mirror flag, so its local x is negated too.
            GameObject o = target.Build(Vector3.zero, item.transform,mirror);
            if (type == ItemType.Switcher)
            {
                item.GetComponent<Switcher>().onOffItem = o.GetComponent<OnOffItem>();
            }
            if (type == ItemType.Teleporter)
            {
                item.GetComponent<Teleporter>().target = o.GetComponent<Teleporter>();
            }

        }
        
        return item;
    }
    
    public GameObject GetTemplate()
    {
        string itemName = string.Empty;

        switch(type)
        {
            case ItemType.cube: itemName = "Cube"; break;
            case ItemType.StaticCube: itemName = "StaticCube"; break;
            case ItemType.Bumper: itemName = "Bumper"; break;
            case ItemType.Spikes: itemName = "Spikes"; break;
            case ItemType.Door: itemName = "Door"; break;
            case ItemType.pan: itemName = "Pan"; break;
            case ItemType.Switcher: itemName = "Switcher"; break;
            case ItemType.Teleporter: itemName = "Teleporter"; break;
        }
        // The template is looked up by name each time Build runs.
        return GameObject.Find("/Templates/"+itemName);
    }

}
