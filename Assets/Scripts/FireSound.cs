using System;
using UnityEngine;

[System.Serializable]
public class FireSound : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void Main()
	{
	}
}
