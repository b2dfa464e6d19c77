/*
 * Empty component: Start does nothing, and the class holds no state and handles no events.
 */
using UnityEngine;

[System.Serializable]
public class FireSound : MonoBehaviour
{
	public virtual void Start()
	{
	}
}
