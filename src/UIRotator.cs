using UnityEngine;

public class UIRotator : MonoBehaviour
{
    public float rotationSpeed = 10f;
    public Vector3 rotation;
    // Update is called once per frame
    void Update()
    {
        // Rotates only on even frames using a single frame's delta, so the effective speed is
        // about half of rotationSpeed.
        if(Time.frameCount%2 == 0) {
            transform.Rotate(rotation * rotationSpeed * Time.deltaTime);
        }
        
    }
}
