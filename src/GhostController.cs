using UnityEngine;

/// <summary>
/// Holds no behaviour; attaching it adds only a tag-like component.
/// </summary>
public class GhostController : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
