/*
 * Each frame moves this object toward a point height units above the target and distance units
 * along the target's local forward axis, easing in by damping. It then turns to face the target,
 * either smoothly or at once. Because the goal point is computed in the target's own space, the
 * camera keeps the same relative offset as the target turns. setTarget swaps which transform is
 * followed.
 */
using UnityEngine;

[System.Serializable]
public class FollowBall : MonoBehaviour
{
    public Transform target;
    public float distance;
    public float height;
    public float damping;
    public bool smoothRotation;
    public float rotationDamping;

    public FollowBall ()
    {
        distance = 5f;
        height = 3f;
        damping = 10f;
        smoothRotation = true;
    }

    public virtual void Awake()
    {
    }

    public virtual void Update()
    {
        Vector3 wantedPosition = target.TransformPoint(0, height, distance);
        // The Lerp factor is deltaTime*damping: at 60 fps with damping 10 it closes about 17% of
        // the remaining gap each frame, and a factor of 1 or more snaps straight to the goal.
        transform.position = Vector3.Lerp(transform.position, wantedPosition, Time.deltaTime * damping);
        if (smoothRotation)
        {
            Quaternion wantedRotation = Quaternion.LookRotation(target.position - transform.position, target.up);
            // Slerp by deltaTime*rotationDamping eases the rotation toward facing the target, with
            // the target's up axis as the roll reference.
            transform.rotation = Quaternion.Slerp(transform.rotation, wantedRotation, Time.deltaTime * rotationDamping);
        }
        else
        {
            transform.LookAt(target, target.up);
        }
    }

    /// <summary>
    /// Replaces the followed transform; the new target is used from the next Update.
    /// </summary>
    public virtual void setTarget(Transform target)
    {
        this.target = target;
    }
}
