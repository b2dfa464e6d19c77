/*
 * Plays a bounce sound on every collision, louder for harder hits, and a whistle once when the
 * game ends. In the ArcadeMode scene it also counts misses. A collision after a new shot that
 * leaves Score.score unchanged 0.3 seconds later adds a miss and lowers Score.ballsLeft. NewBall
 * sets the static shot flag on each release, and this class clears it once the shot has been
 * judged.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class BallDropSound : MonoBehaviour
{
    /// <summary>
    /// Set true by NewBall when a ball is released and cleared here after the check, so later
    /// bounces of the same shot are not judged again.
    /// </summary>
    [System.NonSerialized]
    public static bool isNewBallShoot;
    public AudioClip dropSound;
    public AudioClip whistleSound;
    public bool isWhistled;
    /// <summary>
    /// Score seen at the last judged collision; an unchanged score after a new shot means the shot
    /// missed.
    /// </summary>
    int lastScore;
    int missedBalls;
    int totalBalls;

    public BallDropSound ()
    {
        totalBalls = 5;
    }

    public virtual void Start()
    {
        isWhistled = false;
        missedBalls = 0;
        lastScore = 0;
        Score.ballsLeft = totalBalls;
    }

    public virtual void Update()
    {
        if (Score.isGameOver && !isWhistled)
        {
            audio.volume = 1f;
            audio.PlayOneShot(whistleSound);
            isWhistled = true;
        }
    }

    public virtual IEnumerator OnCollisionEnter(Collision collision)
    {
        // Volume grows with impact speed: a 5 units/s hit plays at 0.5, and the AudioSource clamps
        // anything above 1.
        audio.volume = collision.relativeVelocity.magnitude / 10;
        audio.PlayOneShot(dropSound);
        Debug.Log(Score.score + "==" + lastScore);
        if (Application.loadedLevelName.Equals("ArcadeMode"))
        {
            // The wait lets Score.score change if the shot scored before it is compared with
            // lastScore.
            yield return new WaitForSeconds(0.3f);
            if (Score.score == lastScore && isNewBallShoot)
            {
                isNewBallShoot = false;
                missedBalls++;
                // Example: with 5 balls and 2 misses, 3 balls remain.
                Score.ballsLeft = totalBalls - missedBalls;
                lastScore = Score.score;
            }
            else
            {
                lastScore = Score.score;
                isNewBallShoot = false;
            }
        }
    }
}
