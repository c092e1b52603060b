/*
 * An empty component marked to run in edit mode; it has no behaviour.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Test : MonoBehaviour
{
    public Test()
    {
    }
}
