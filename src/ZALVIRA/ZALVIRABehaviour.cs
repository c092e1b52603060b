using UnityEngine;

namespace ZALVIRA
{
	/// <summary>
	/// Common base of the framework's components.
	/// </summary>
	public class ZALVIRABehaviour : MonoBehaviour
	{
	}
}
