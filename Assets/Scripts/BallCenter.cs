/*
 * Every frame resets this object's world rotation to zero, so it stays upright however its parent
 * turns.
 */
using UnityEngine;

[System.Serializable]
public class BallCenter : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		transform.eulerAngles = new Vector3(0, 0, 0);
	}
}
