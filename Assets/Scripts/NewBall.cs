/*
 * Handles shooting for up to five shooter positions. In the ArcadeMode and PlayMode scenes,
 * UpdatePlayerPos picks one position at random, shows only that player, and clones the static
 * tempBasketBall at that position's launch point. A fast, long touch swipe queues the aim
 * animation, and lifting the finger calls the matching ShootBall method. That method releases the
 * ball with a velocity built from yVel, zVel and the static speedFactor and swipeFactore,
 * schedules its destruction and flags BallDropSound. The Player1 to Player5 buttons give the same
 * aim and shoot. In the editor each shot respawns a shooter at once; on a device, the next
 * qualifying swipe after the first shot does.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class NewBall : MonoBehaviour
{
    /// <summary>
    /// Prefab cloned for each new ball; it is static, so code must assign it before Start calls
    /// UpdatePlayerPos, because Instantiate needs a non-null original.
    /// </summary>
    [System.NonSerialized]
    public static GameObject tempBasketBall;
    public GameObject tempFollowBall;
    public GameObject followBall;
    public GameObject turnIndicator;
    /// <summary>
    /// Spawn points indexed by shooter number minus one (shooter 3 uses launchPos[2]), so five
    /// entries are needed.
    /// </summary>
    public Transform[] launchPos;
    /// <summary>
    /// X positions for the vs-mode turn indicator, filled in Start; the shoot methods read only
    /// entry 1.
    /// </summary>
    public float[] indicatorPos;
    public GameObject ball1;
    public GameObject ball2;
    public GameObject ball3;
    public GameObject ball4;
    public GameObject ball5;
    /// <summary>
    /// Per-shooter gates, checked only by the keyboard path: each is cleared when that ball is
    /// shot, and all five are reset to true on respawn.
    /// </summary>
    public bool canControl1;
    public bool canControl2;
    public bool canControl3;
    public bool canControl4;
    public bool canControl5;
    /// <summary>
    /// Seconds a released ball lives before DestroyBall removes it.
    /// </summary>
    public float destroyTime;
    public GameObject player1;
    public GameObject player2;
    public GameObject player3;
    public GameObject player4;
    public GameObject player5;
    /// <summary>
    /// Objects a fresh ball is parented to, so it moves with them until it is released.
    /// </summary>
    public Transform b1Parent;
    public Transform b2Parent;
    public Transform b3Parent;
    public Transform b4Parent;
    public Transform b5Parent;
    /// <summary>
    /// Base upward and forward launch speeds in this object's local axes, before speedFactor is
    /// applied.
    /// </summary>
    public float yVel;
    public float zVel;
    /// <summary>
    /// Added to y and subtracted from z in every launch velocity.
    /// </summary>
    [System.NonSerialized]
    public static float speedFactor;
    /// <summary>
    /// Sideways adjustment added to every launch x; each shot resets it to 0.
    /// </summary>
    [System.NonSerialized]
    public static float swipeFactore;
    public GameObject gameCamera;
    /// <summary>
    /// Current shooter, 1 to 5; it stays 0 until a shooter is set, and while it is 0 touch aim and
    /// touch shoot match no branch.
    /// </summary>
    int shootBall;
    float fingerStartTime;
    Vector2 fingerStartPos;
    /// <summary>
    /// False until the first touch shot; before then, swipes do not respawn the shooter.
    /// </summary>
    bool isBallShootedFirst;
    /// <summary>
    /// Set by a qualifying swipe and cleared on release, so one swipe gives at most one shot.
    /// </summary>
    bool isPlayerAimed;
    bool isSwipe;
    /// <summary>
    /// Swipe thresholds: the finger must move more than 50 pixels within 0.5 seconds of touching
    /// down.
    /// </summary>
    float minSwipeDist;
    float maxSwipeTime;
    /// <summary>
    /// Corner zones in GUI coordinates, with y measured from the top, where a swipe does not
    /// trigger a respawn.
    /// </summary>
    Rect leftRect;
    Rect rightRect;

    public NewBall ()
    {
        indicatorPos = new float[3];
        canControl1 = true;
        canControl2 = true;
        canControl3 = true;
        canControl4 = true;
        canControl5 = true;
        destroyTime = 4.5f;
        fingerStartPos = Vector2.zero;
        minSwipeDist = 50f;
        maxSwipeTime = 0.5f;
    }

    public virtual void Start()
    {
        // Start overwrites whatever the constructor or the Inspector put in these three entries.
        indicatorPos[0] = 1.60017f;
        indicatorPos[1] = -0.03944671f;
        indicatorPos[2] = -1.55632f;
        // 80x80 squares inset 16 pixels from each bottom corner; on a 1280x800 screen the right
        // one spans x 1184 to 1264 and y 704 to 784.
        leftRect = new Rect(16f, Screen.height - 96f, 80, 80);
        rightRect = new Rect(Screen.width - 96f, Screen.height - 96f, 80, 80);
        isBallShootedFirst = false;
        // Spawns the first shooter and ball.
        UpdatePlayerPos();
    }

    public virtual void Update()
    {
        // All input is ignored while the game is paused or over.
        if (Score.isGameOver || Score.isGamePaused)
        {
            return;
        }
        if (Input.touchCount > 0)
        {
            Touch[] touches = Input.touches;
            // Touches in the same frame are handled in order and share one swipe state, so a
            // second finger that begins restarts the timing and the start point.
            for (int i = 0; i < touches.Length; i++)
            {
                TouchPhase touchPhase = touches[i].phase;
                if (touchPhase == TouchPhase.Began)
                {
                    isSwipe = true;
                    fingerStartTime = Time.time;
                    fingerStartPos = touches[i].position;
                }
                else
                {
                    if (touchPhase == TouchPhase.Moved)
                    {
                        float time = Time.time - fingerStartTime;
                        float magnitude = (touches[i].position - fingerStartPos).magnitude;
                        // A swipe qualifies while it is under 0.5 s old and has moved more than 50
                        // px: 60 px in 0.3 s aims, but 40 px, or any move after 0.6 s, does not.
                        // Moves after aiming are ignored until release.
                        if (isSwipe && !(time >= maxSwipeTime) && !(magnitude <= minSwipeDist) && !isPlayerAimed)
                        {
                            // After the first shot, the swipe that starts the next aim first
                            // respawns a random shooter, unless the finger is in a corner zone; y
                            // is flipped because touch positions start at the bottom left. The
                            // respawn runs before the aim so that the newly chosen shooter aims.
                            if (isBallShootedFirst && !leftRect.Contains(new Vector2(touches[i].position.x, Screen.height - touches[i].position.y)) && !rightRect.Contains(new Vector2(touches[i].position.x, Screen.height - touches[i].position.y)))
                            {
                                UpdatePlayerPos();
                            }
                            if (shootBall == 1)
                            {
                                player1.animation.PlayQueued("aim");
                            }
                            else
                            {
                                if (shootBall == 2)
                                {
                                    player2.animation.PlayQueued("aim");
                                }
                                else
                                {
                                    if (shootBall == 3)
                                    {
                                        player3.animation.PlayQueued("aim");
                                    }
                                    else
                                    {
                                        if (shootBall == 4)
                                        {
                                            player4.animation.PlayQueued("aim");
                                        }
                                        else
                                        {
                                            if (shootBall == 5)
                                            {
                                                player5.animation.PlayQueued("aim");
                                            }
                                        }
                                    }
                                }
                            }
                            isPlayerAimed = true;
                        }
                    }
                    else
                    {
                        if (touchPhase == TouchPhase.Ended)
                        {
                            // Release fires only if this touch sequence aimed; a tap without a
                            // qualifying swipe does nothing.
                            if (isPlayerAimed)
                            {
                                // Tells BallDropSound that the coming collisions belong to a new
                                // shot.
                                BallDropSound.isNewBallShoot = true;
                                if (shootBall == 1)
                                {
                                    ShootBall1();
                                }
                                else
                                {
                                    if (shootBall == 2)
                                    {
                                        ShootBall2();
                                    }
                                    else
                                    {
                                        if (shootBall == 3)
                                        {
                                            ShootBall3();
                                        }
                                        else
                                        {
                                            if (shootBall == 4)
                                            {
                                                ShootBall4();
                                            }
                                            else
                                            {
                                                if (shootBall == 5)
                                                {
                                                    ShootBall5();
                                                }
                                            }
                                        }
                                    }
                                }
                                if (!isBallShootedFirst)
                                {
                                    isBallShootedFirst = true;
                                }
                                isPlayerAimed = false;
                            }
                        }
                    }
                }
            }
        }
        // Keyboard path: a press queues the aim and a release shoots; clearing canControl stops a
        // second shot of the same ball until the next respawn.
        if (Input.GetButtonDown("Player1") && canControl1)
        {
            player1.animation.PlayQueued("aim");
        }
        else
        {
            if (Input.GetButtonUp("Player1") && canControl1)
            {
                ShootBall1();
                BallDropSound.isNewBallShoot = true;
            }
        }
        if (Input.GetButtonDown("Player2") && canControl2)
        {
            player2.animation.PlayQueued("aim");
        }
        else
        {
            if (Input.GetButtonUp("Player2") && canControl2)
            {
                ShootBall2();
                BallDropSound.isNewBallShoot = true;
            }
        }
        if (Input.GetButtonDown("Player3") && canControl3)
        {
            player3.animation.PlayQueued("aim");
        }
        else
        {
            if (Input.GetButtonUp("Player3") && canControl3)
            {
                ShootBall3();
                BallDropSound.isNewBallShoot = true;
            }
        }
        if (Input.GetButtonDown("Player4") && canControl4)
        {
            player4.animation.PlayQueued("aim");
        }
        else
        {
            if (Input.GetButtonUp("Player4") && canControl4)
            {
                ShootBall4();
                BallDropSound.isNewBallShoot = true;
            }
        }
        if (Input.GetButtonDown("Player5") && canControl5)
        {
            player5.animation.PlayQueued("aim");
        }
        else
        {
            if (Input.GetButtonUp("Player5") && canControl5)
            {
                ShootBall5();
                BallDropSound.isNewBallShoot = true;
            }
        }
    }

    public virtual void ShootBall1()
    {
        player1.animation.PlayQueued("shoot");
        // Detaching the ball from its holder lets physics move it freely; gravity is turned on and
        // the velocity is set in this object's local space.
        ball1.rigidbody.transform.parent = null;
        ball1.rigidbody.useGravity = true;
        // Local x is a fixed per-shooter offset plus swipeFactore: yVel 6, zVel 8 and speedFactor
        // 1 give (-2, 7, 7) before TransformDirection rotates it into world space.
        ball1.rigidbody.velocity = transform.TransformDirection(-2 + swipeFactore, yVel + speedFactor, zVel - speedFactor);
        StartCoroutine(DestroyBall(ball1));
        canControl1 = false;
        // Next shooter for the touch path: ShootBall1 hands over to 2, ShootBall2 to 3, and 3, 4
        // and 5 go back to 1, unless a respawn picks again.
        shootBall = 2;
        player1.animation.PlayQueued("idle");
        swipeFactore = 0;
        // In the editor the next shooter spawns at once and, in vs scenes, the indicator moves to
        // the middle position; elsewhere the next qualifying swipe spawns the shooter.
        if (Application.isEditor)
        {
            UpdatePlayerPos();
            UpdateTurnIfVsMode(indicatorPos[1]);
        }
    }

    public virtual void ShootBall2()
    {
        ball2.rigidbody.transform.parent = null;
        player2.animation.PlayQueued("shoot");
        ball2.rigidbody.useGravity = true;
        // Same release as ShootBall1, with a sideways offset of 0.
        ball2.rigidbody.velocity = transform.TransformDirection(0 + swipeFactore, yVel + speedFactor, zVel - speedFactor);
        StartCoroutine(DestroyBall(ball2));
        canControl2 = false;
        shootBall = 3;
        player2.animation.PlayQueued("idle");
        swipeFactore = 0;
        if (Application.isEditor)
        {
            UpdatePlayerPos();
            UpdateTurnIfVsMode(indicatorPos[1]);
        }
    }

    public virtual void ShootBall3()
    {
        ball3.rigidbody.transform.parent = null;
        player3.animation.PlayQueued("shoot");
        ball3.rigidbody.useGravity = true;
        ball3.rigidbody.velocity = transform.TransformDirection(2.1f + swipeFactore, yVel + speedFactor, zVel - speedFactor);
        StartCoroutine(DestroyBall(ball3));
        canControl3 = false;
        shootBall = 1;
        player3.animation.PlayQueued("idle");
        swipeFactore = 0;
        if (Application.isEditor)
        {
            UpdatePlayerPos();
            UpdateTurnIfVsMode(indicatorPos[1]);
        }
    }

    public virtual void ShootBall4()
    {
        ball4.rigidbody.transform.parent = null;
        player4.animation.PlayQueued("shoot");
        ball4.rigidbody.useGravity = true;
        // Shooter 4 also lowers y by 0.8 and raises z by 1 from the shared base.
        ball4.rigidbody.velocity = transform.TransformDirection(2.28f + swipeFactore, yVel + speedFactor - 0.8f, zVel - speedFactor + 1);
        StartCoroutine(DestroyBall(ball4));
        canControl4 = false;
        shootBall = 1;
        player4.animation.PlayQueued("idle");
        swipeFactore = 0;
        if (Application.isEditor)
        {
            UpdatePlayerPos();
            UpdateTurnIfVsMode(indicatorPos[1]);
        }
    }

    public virtual void ShootBall5()
    {
        ball5.rigidbody.transform.parent = null;
        player5.animation.PlayQueued("shoot");
        ball5.rigidbody.useGravity = true;
        // Shooter 5 uses the largest sideways offset, -6.1, and lowers y by 1.43 and z by 1.8.
        ball5.rigidbody.velocity = transform.TransformDirection(-6.1f + swipeFactore, yVel + speedFactor - 1.43f, zVel - speedFactor - 1.8f);
        StartCoroutine(DestroyBall(ball5));
        canControl5 = false;
        shootBall = 1;
        player5.animation.PlayQueued("idle");
        swipeFactore = 0;
        if (Application.isEditor)
        {
            UpdatePlayerPos();
            UpdateTurnIfVsMode(indicatorPos[1]);
        }
    }

    /// <summary>
    /// Waits destroyTime seconds and then destroys the ball that was passed in; if the ball field
    /// has since been pointed at a newer clone, that clone is not affected.
    /// </summary>
    public virtual IEnumerator DestroyBall(GameObject ball)
    {
        yield return new WaitForSeconds(destroyTime);
        Destroy(ball.gameObject);
    }

    /// <summary>
    /// Sets only the indicator's x, and only in the three VsMode scenes; y and z stay the same.
    /// </summary>
    public virtual void UpdateTurnIfVsMode(float indicatorPos)
    {
        if (isVsMode())
        {
            Vector3 position = turnIndicator.transform.position;
            position.x = indicatorPos;
            turnIndicator.transform.position = position;
        }
    }

    public virtual void UpdatePlayerPos()
    {
        // Outside ArcadeMode and PlayMode nothing is spawned and shootBall keeps its value.
        if (!isArcadeOrPlayMode())
        {
            return;
        }
        // The integer Random.Range excludes its upper bound, so the result is 1 to 5.
        shootBall = UnityEngine.Random.Range(1, 6);
        // Every keyboard gate reopens, not just the chosen shooter's.
        canControl1 = canControl2 = canControl3 = canControl4 = canControl5 = true;
        Debug.Log("Arcade Mode  ::  " + shootBall);
        if (shootBall == 1)
        {
            player1.SetActive(true);
            player1.animation.PlayQueued("idle");
            player2.SetActive(false);
            player3.SetActive(false);
            player4.SetActive(false);
            player5.SetActive(false);
            // The clone is placed at the launch point and parented to its holder; reassigning
            // ball1 leaves any earlier released ball to its own DestroyBall timer.
            ball1 = (GameObject)Instantiate(tempBasketBall, launchPos[0].position, launchPos[0].rotation);
            ball1.rigidbody.transform.parent = b1Parent;
        }
        else
        {
            if (shootBall == 2)
            {
                player1.SetActive(false);
                player2.SetActive(true);
                player2.animation.PlayQueued("idle");
                player3.SetActive(false);
                player4.SetActive(false);
                player5.SetActive(false);
                ball2 = (GameObject)Instantiate(tempBasketBall, launchPos[1].position, launchPos[1].rotation);
                ball2.rigidbody.transform.parent = b2Parent;
            }
            else
            {
                if (shootBall == 3)
                {
                    player1.SetActive(false);
                    player2.SetActive(false);
                    player3.SetActive(true);
                    player3.animation.PlayQueued("idle");
                    player4.SetActive(false);
                    player5.SetActive(false);
                    ball3 = (GameObject)Instantiate(tempBasketBall, launchPos[2].position, launchPos[2].rotation);
                    ball3.rigidbody.transform.parent = b3Parent;
                }
                else
                {
                    if (shootBall == 4)
                    {
                        player1.SetActive(false);
                        player2.SetActive(false);
                        player3.SetActive(false);
                        player4.SetActive(true);
                        player4.animation.PlayQueued("idle");
                        player5.SetActive(false);
                        ball4 = (GameObject)Instantiate(tempBasketBall, launchPos[3].position, launchPos[3].rotation);
                        ball4.rigidbody.transform.parent = b4Parent;
                    }
                    else
                    {
                        if (shootBall == 5)
                        {
                            player1.SetActive(false);
                            player2.SetActive(false);
                            player3.SetActive(false);
                            player4.SetActive(false);
                            player5.SetActive(true);
                            player5.animation.PlayQueued("idle");
                            ball5 = (GameObject)Instantiate(tempBasketBall, launchPos[4].position, launchPos[4].rotation);
                            ball5.rigidbody.transform.parent = b5Parent;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// True only in the two scenes where shooters are spawned.
    /// </summary>
    public virtual bool isArcadeOrPlayMode()
    {
        return Application.loadedLevelName.Equals("ArcadeMode") || Application.loadedLevelName.Equals("PlayMode");
    }

    /// <summary>
    /// True only in the three vs levels, where the turn indicator moves.
    /// </summary>
    public virtual bool isVsMode()
    {
        return Application.loadedLevelName.Equals("VsModeL1") || Application.loadedLevelName.Equals("VsModeL2") || Application.loadedLevelName.Equals("VsModeL3");
    }
}
