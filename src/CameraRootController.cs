/*
 * Keeps the camera rig shaking. Start begins a continuous shake from the inspector values, and
 * OnEnable subscribes to game messages that add one-off shakes on top.
 */
using UnityEngine;
using DG.Tweening;
using Firebase.Analytics;
using EZCameraShake;
using UnityEngine.UI;

public class CameraRootController : MonoBehaviour
{
    // Start is called before the first frame update
    public static CameraRootController Instance;
    public float shakeMagnitude;
    public float shakeRoughness;
    public float fadeInTime;
    public CameraShaker shakerInstance;

  void OnEnable() {
    
    // PlayerKilled, BossKilled and BoostedAway share the strong shake; ShotShake gets a weaker
    // one.
    com.ootii.Messages.MessageDispatcher.AddListener( "PlayerKilled", startExplosiveShake );
    com.ootii.Messages.MessageDispatcher.AddListener( "ShotShake", startShotShake );
    com.ootii.Messages.MessageDispatcher.AddListener( "BossKilled", startExplosiveShake );
    com.ootii.Messages.MessageDispatcher.AddListener( "BoostedAway", startExplosiveShake );
  }

    void Start()
    {
      Instance = this;
      shakerInstance.StartShake(shakeMagnitude, shakeRoughness, fadeInTime);
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    public void startExplosiveShake(com.ootii.Messages.IMessage rMessage) {
      // Magnitude 15, against 8 for shots, with the same roughness, a 0.1 s fade in and a 3 s fade
      // out.
      shakerInstance.ShakeOnce (15f, 1f, 0.1f, 3f);
    }

    public void startShotShake(com.ootii.Messages.IMessage rMessage) {
      shakerInstance.ShakeOnce (8f, 1f, 0.1f, 3f);
    }
}
