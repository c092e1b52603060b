/*
 * Two hooks an implementer receives when it becomes selected or unselected.
 */
using UnityEngine;

public interface ISelectable {
    void IsSelected();
    void IsUnselected();
}
