/*
 * Update moves the player along z by currentSpeed every frame. The other members change that
 * speed, the band index and the vertical flag, and passes compares the band and flag with a
 * block's tag on contact. Listeners are added in OnEnable and removed in OnDisable. Every input
 * handler checks controlsEnabled, which the Enable Controls and Disable Controls messages, Fail
 * and PerformBoostOut set. Fail sets crashed, after which collisions and Time Up do nothing; it
 * zeroes both speeds, ends a running boost, pauses the timers and opens the game-over screen.
 */
using System;
using System.Collections;
using UnityEngine;
using com.ootii.Messages;
using HellTap.PoolKit;
using DG.Tweening;
using Firebase.Analytics;

/// <summary>
/// Flies the player forward along +z in one of three height bands, flat or upright, and decides on
/// each collision whether the player passes, collects or crashes. Input arrives as messages from
/// TouchController and counts only while controls are enabled.
/// </summary>
public class PlayerController : MonoBehaviour
{
    public static PlayerController Instance;

    // The lower, middle and upper band heights, inside PlayerBulletCollisionController's bands.
    public float[] bandHeights = { 2.5f, 6.5f, 10.5f };
    /// <summary>
    /// Used as the duration of both band moves and turns.
    /// </summary>
    public float bandChangeTime = 0.2f;
    public float boostSpeed = 40f;
    public float boostOutSpeed = 80f;
    /// <summary>
    /// Seconds between PerformBoostOut and its callback.
    /// </summary>
    public float boostOutTime = 2f;
    /// <summary>
    /// How far ahead along z, from the player's own position, a bullet appears.
    /// </summary>
    public float bulletSpawnDistance = 3f;

    /// <summary>
    /// Index into bandHeights, starting at 0, the lower band. It changes as soon as a swipe is
    /// accepted, before the tween reaches the height.
    /// </summary>
    private int band;
    /// <summary>
    /// Set at the start of a turn, so passes judges by the orientation the player is turning to.
    /// </summary>
    private bool vertical;
    /// <summary>
    /// The base speed from setSpeed, which a boost returns to.
    /// </summary>
    private float speed;
    /// <summary>
    /// The speed Update applies: equal to speed except while boosting, during a boost-out or after
    /// Fail.
    /// </summary>
    private float currentSpeed;
    private bool boosting;
    private bool controlsEnabled;
    /// <summary>
    /// Set by Fail; once true, collisions and Time Up are ignored.
    /// </summary>
    private bool crashed;
    private Pool projectilePool;
    /// <summary>
    /// Both tweens are kept so that a new band change or turn can stop the one before it.
    /// </summary>
    private Tween bandTween;
    private Tween turnTween;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        projectilePool = PoolKit.GetPool("ProjectilePool");
    }

    void OnEnable()
    {
        // Listening only while enabled means a disabled player ignores input; OnDisable removes
        // each of these same pairs.
        MessageDispatcher.AddListener("Swiped Up", SwipedUp);
        MessageDispatcher.AddListener("Swiped Down", SwipedDown);
        MessageDispatcher.AddListener("Swiped Right", SwipedRight);
        MessageDispatcher.AddListener("Swiped Left", SwipedLeft);
        MessageDispatcher.AddListener("Tapped", Tapped);
        MessageDispatcher.AddListener("LongPressed", LongPressed);
        MessageDispatcher.AddListener("Let Go", LetGo);
        MessageDispatcher.AddListener("Enable Controls", EnableControls);
        MessageDispatcher.AddListener("Disable Controls", DisableControls);
        MessageDispatcher.AddListener("Time Up", TimeUp);
    }

    void OnDisable()
    {
        MessageDispatcher.RemoveListener("Swiped Up", SwipedUp);
        MessageDispatcher.RemoveListener("Swiped Down", SwipedDown);
        MessageDispatcher.RemoveListener("Swiped Right", SwipedRight);
        MessageDispatcher.RemoveListener("Swiped Left", SwipedLeft);
        MessageDispatcher.RemoveListener("Tapped", Tapped);
        MessageDispatcher.RemoveListener("LongPressed", LongPressed);
        MessageDispatcher.RemoveListener("Let Go", LetGo);
        MessageDispatcher.RemoveListener("Enable Controls", EnableControls);
        MessageDispatcher.RemoveListener("Disable Controls", DisableControls);
        MessageDispatcher.RemoveListener("Time Up", TimeUp);
    }

    void Update()
    {
        // Only z changes here; height comes from the band tween, which sets y alone, so the two do
        // not overwrite each other. At currentSpeed 40 and a 0.02 s frame, the player moves 0.8
        // units.
        transform.position += new Vector3(0, 0, currentSpeed * Time.deltaTime);
    }

    /// <summary>
    /// During a boost only the base is stored. For example, setSpeed(20) while boosting at 40 keeps
    /// 40 until LetGo, which then drops to 20.
    /// </summary>
    public void setSpeed(int speed)
    {
        this.speed = speed;
        if (!boosting)
        {
            currentSpeed = speed;
        }
    }

    void EnableControls(IMessage message)
    {
        controlsEnabled = true;
    }

    void DisableControls(IMessage message)
    {
        controlsEnabled = false;
    }

    void SwipedUp(IMessage message)
    {
        // With three heights the top index is 2, so a swipe up in the upper band does nothing.
        if (controlsEnabled && band < bandHeights.Length - 1)
        {
            band++;
            MoveToBand();
        }
    }

    void SwipedDown(IMessage message)
    {
        if (controlsEnabled && band > 0)
        {
            band--;
            MoveToBand();
        }
    }

    void MoveToBand()
    {
        // Only an earlier band change is stopped; a turn under way goes on.
        bandTween.Kill();
        // OutCubic covers most of the distance early in the move.
        bandTween = transform.DOMoveY(bandHeights[band], bandChangeTime).SetEase(Ease.OutCubic);
    }

    // Right turns the player upright, left lays it flat again.
    void SwipedRight(IMessage message)
    {
        if (controlsEnabled)
        {
            vertical = true;
            turnTween.Kill();
            // A quarter turn about z stands the player upright.
            turnTween = transform.DORotate(new Vector3(0, 0, 90), bandChangeTime);
        }
    }

    void SwipedLeft(IMessage message)
    {
        if (controlsEnabled)
        {
            vertical = false;
            turnTween.Kill();
            turnTween = transform.DORotate(Vector3.zero, bandChangeTime);
        }
    }

    void Tapped(IMessage message)
    {
        if (controlsEnabled)
        {
            projectilePool.Spawn("PlayerBullet", transform.position + new Vector3(0, 0, bulletSpawnDistance), Quaternion.identity);
            AudioPlayer.Instance.playShootingSound();
        }
    }

    void LongPressed(IMessage message)
    {
        // A second long press during a boost is ignored; the notifier fill is reset to full at
        // each boost start.
        if (controlsEnabled && !boosting)
        {
            boosting = true;
            currentSpeed = boostSpeed;
            MessageDispatcher.SendMessage("Start Boost Flare", 0.0f);
            AudioPlayer.Instance.playBoostSound();
            CameraController.Instance.showBoostFOV();
            BoostNotifierController.Instance.setNotifierFill(1f);
        }
    }

    void LetGo(IMessage message)
    {
        if (controlsEnabled && boosting)
        {
            // The base speed is restored here because StopBoost leaves speeds alone, which lets
            // Fail zero them instead.
            currentSpeed = speed;
            AudioPlayer.Instance.playSlowdownSound();
            StopBoost();
        }
    }

    /// <summary>
    /// Shared by LetGo and Fail; only LetGo plays the slowdown sound.
    /// </summary>
    void StopBoost()
    {
        boosting = false;
        MessageDispatcher.SendMessage("Stop Boost Flare", 0.0f);
        CameraController.Instance.recoverFOV();
        BoostNotifierController.Instance.animateSlowDown();
    }

    /// <summary>
    /// A block tagged by band and orientation (L, M, U with H for flat, V for upright) lets the
    /// player through only in that band and orientation.
    /// </summary>
    bool passes(string tag)
    {
        // The first letter gives the band index: for "MV", IndexOf('M') is 1, so the block passes
        // only at band 1 and upright. A flat player in band 1 fails on it. Only the six two-letter
        // tags reach here.
        int blockBand = "LMU".IndexOf(tag[0]);
        return band == blockBand && vertical == (tag[1] == 'V');
    }

    void OnCollisionEnter(Collision col)
    {
        // After a crash, later contacts in the same frame or after it have no effect.
        if (crashed)
        {
            return;
        }

        GameObject other = col.gameObject;
        // Tags not listed here, such as a bullet's, cause nothing.
        switch (other.tag)
        {
            case "LH":
            case "MH":
            case "UH":
            case "LV":
            case "MV":
            case "UV":
                if (!passes(other.tag))
                {
                    Fail(other);
                }
                break;
            case "Block":
            case "Obstacle":
            case "Enemy":
            case "ShootableObstacle":
                Fail(other);
                break;
            case "Fragment":
                // The fragment is deactivated so that it cannot be collected twice.
                other.SetActive(false);
                MessageDispatcher.SendMessage("Fragment Collected", 0.0f);
                AudioPlayer.Instance.playGreenGemCollectionSound();
                break;
            case "SectionStart":
                MessageDispatcher.SendMessage("Start Timer", 0.0f);
                MessageDispatcher.SendMessage("Start Count Down", 0.0f);
                AudioPlayer.Instance.playStartSectionSound();
                break;
            case "SectionEnd":
                MessageDispatcher.SendMessage("End Section", 0.0f);
                break;
        }
    }

    void TimeUp(IMessage message)
    {
        // Guards against a second Fail when the player has already crashed.
        if (!crashed)
        {
            Fail(null);
        }
    }

    /// <summary>
    /// Ends the run: by an obstacle, or by the clock when obstacle is null.
    /// </summary>
    void Fail(GameObject obstacle)
    {
        // Set first so that nothing triggered during the steps below can fail the player again.
        crashed = true;
        controlsEnabled = false;
        // A crash during a boost ends its effects as letting go does.
        if (boosting)
        {
            // The boost ends while boosting is still true; the speeds are zeroed afterwards.
            StopBoost();
        }
        // Both speeds are zeroed so that Update stops moving the player.
        speed = 0;
        currentSpeed = 0;

        MessageDispatcher.SendMessage("Pause Timer", 0.0f);
        MessageDispatcher.SendMessage("Pause Count Down", 0.0f);

        // A null obstacle means the clock ran out; crash sound, vibration and PlayerKilled come
        // only from a collision.
        if (obstacle != null)
        {
            MessageDispatcher.SendMessage("PlayerKilled", 0.0f);
            AudioPlayer.Instance.playCrashSound();
            HapticFeedbackController.Instance.performMediumVibration();
            // Logs the obstacle's name, its world position as text and its tag.
            FirebaseAnalytics.LogEvent(OutRushConstants.EVENT_LEVEL_FAILED,
                new Parameter(OutRushConstants.PARAMETER_OBSTACLE_NAME, obstacle.name),
                new Parameter(OutRushConstants.PARAMETER_OBSTACLE_POSITION, obstacle.transform.position.ToString()),
                new Parameter(OutRushConstants.PARAMETER_OBSTACLE_DATA, obstacle.tag));
        }
        else
        {
            // Uses the single-parameter overload, with "Time Up" in place of an obstacle name.
            FirebaseAnalytics.LogEvent(OutRushConstants.EVENT_LEVEL_FAILED, OutRushConstants.PARAMETER_OBSTACLE_NAME, "Time Up");
        }

        UIManager.Instance.showGameOverScreen(true);
    }

    /// <summary>
    /// Leaves the level at full speed and calls back once the player is away.
    /// </summary>
    public void PerformBoostOut(Action onBoostedOut)
    {
        // A boost in progress keeps its flag, but LetGo is ignored with controls off, so
        // currentSpeed stays at boostOutSpeed.
        controlsEnabled = false;
        MessageDispatcher.SendMessage("BoostedAway", 0.0f);
        AudioPlayer.Instance.playBoostSound();
        CameraController.Instance.showBoostFOV();
        currentSpeed = boostOutSpeed;
        StartCoroutine(BoostOut(onBoostedOut));
    }

    IEnumerator BoostOut(Action onBoostedOut)
    {
        // WaitForSeconds uses scaled time. With the defaults, 2 s at 80 units/s carries the player
        // 160 units before the callback runs. Deactivating the object stops the coroutine, so the
        // callback would not run.
        yield return new WaitForSeconds(boostOutTime);
        onBoostedOut();
    }
}
