using UnityEngine;

public class BackGroundParticlesController : MonoBehaviour
{
    // Start is called before the first frame update
    public static BackGroundParticlesController Instance;

    public ParticleSystem backgroundParticles;
    
    void Awake()  {
      // The last instance to wake becomes Instance.
      Instance = this;
    }

    /// <summary>
    /// Assumes backgroundParticles is assigned in the inspector.
    /// </summary>
    public void PlayBackGroundParticles() {
        backgroundParticles.Play();
    }

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
