using UnityEngine;
using EZCameraShake;

public class PlayerShakeController : MonoBehaviour
{
    public float shakeMagnitude, shakeRoughness, fadeInTime;
    public CameraShaker shakerInstance;

    // Start is called before the first frame update.
    void Start()
    {
        // Runs a continuous shake from the first frame, using the inspector magnitude, roughness
        // and fade-in values.
        shakerInstance.StartShake(shakeMagnitude, shakeRoughness, fadeInTime);
    }

    // Update is called once per frame.
    void Update()
    {
        
    }


    /// <summary>
    /// One-off burst on top of the continuous shake: magnitude 3, roughness 2, 0.2 s fade in, 3 s
    /// fade out.
    /// </summary>
    public void startExplosiveShake()
    {
        shakerInstance.ShakeOnce(3f, 2f, 0.2f, 3f);
    }
}
