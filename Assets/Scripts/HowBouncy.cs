/*
 * At startup, sets the bounciness of this object's collider physics material to the configured
 * value.
 */
using UnityEngine;

[System.Serializable]
public class HowBouncy : MonoBehaviour
{
	public float bounciness;

	public virtual void Start()
	{
		if (rigidbody != null)
		{
			rigidbody.collider.material.bounciness = bounciness;
		}
		else
		{
			collider.material.bounciness = bounciness;
		}
	}
}
