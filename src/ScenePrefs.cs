using UnityEngine;

/// <summary>
/// Settings a level gives to the managers.
/// </summary>
public class ScenePrefs : MonoBehaviour
{
}
