using UnityEngine;

public class UIRotator : MonoBehaviour
{
    public float rotationSpeed = 10f;
    public Vector3 rotation;
    // Update is called once per frame
    void Update()
    {
        transform.Rotate(rotation * rotationSpeed * Time.deltaTime);
        
    }
}
