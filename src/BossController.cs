using UnityEngine;
using com.ootii.Messages;

/// <summary>
/// A boss of a boss fight section: announced when it appears, it loses one life for each player
/// bullet that hits it and ends the section when its life runs out.
/// </summary>
public class BossController : MonoBehaviour
{
    public int bossLife;

    // Use this for initialization
    void Start()
    {
        AudioPlayer.Instance.playBossIntro();
    }

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "PlayerBullet" && --bossLife == 0)
        {
            AudioPlayer.Instance.playEnemyDeathSound();
            MessageDispatcher.SendMessage("BossKilled", 0.0f);
            MessageDispatcher.SendMessage("End Section", 0.0f);
            Destroy(gameObject);
        }
    }
}
