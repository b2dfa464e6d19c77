/*
 * Plays the rim clip at full volume on every collision with this object; its Start and Update do
 * nothing.
 */
using UnityEngine;

[System.Serializable]
public class HoopAnim : MonoBehaviour
{
    public bool goOtherDirection;
    public float speed;
    public AudioClip rim;

    public HoopAnim ()
    {
        speed = 2;
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnCollisionEnter()
    {
        audio.volume = 1;
        audio.PlayOneShot(rim);
    }
}
