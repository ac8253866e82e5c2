/*
 * Blends the camera between the named presets in cameras and handles the wider field of view used
 * while boosting. ChangeCamera finds a preset by name, stores its index and starts a coroutine
 * that eases position, rotation and the main camera's field of view toward it. The boost methods
 * tween field of view relative to the same stored preset. Each entry point first kills the DOTween
 * tweens that target the camera, so field-of-view tweens don't overlap.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Firebase.Analytics;
using EZCameraShake;
using UnityEngine.UI;

public class CameraController : MonoBehaviour
{
    // Start is called before the first frame update
    public static CameraController Instance;
    /// <summary>
    /// Used as the length of a transition in seconds, not as a rate.
    /// </summary>
    public float cameraTransitionSpeed = 3f;

    [System.Serializable]
    public struct CameraSettings {
        public string name;

        [Header("Transform values")]
        public Vector3 position;
        public Vector3 rotation;
        public Vector3 scale;

        [Header("Camera settings")]
        public int FOV;

    }
    public CameraSettings[] cameras;

    
    private int cameraIndex;
    private bool changingCameraAngle;
    private bool changingBoostFOV;
    private Vector3 currentAngle;
    Coroutine cameraChangeCoroutine;
    Coroutine boostFOVCoroutine;

    float originalFOV;
    Camera camera;
    void Start()
    {
        Instance = this;
        currentAngle = transform.eulerAngles;
        camera = GetComponent<Camera>();
        originalFOV = camera.fieldOfView;
    }

    public void showBoostFOV() {
        DOTween.Kill(camera);
        camera.DOShakePosition(0.7f, 0.3f, 20,90,true);
        // Widens to the current preset's FOV plus 30 over one second; for example, 60 becomes 90.
        camera.DOFieldOfView(cameras[cameraIndex].FOV + 30f, 1f);
    }

    public void recoverFOV() {
        DOTween.Kill(camera);
        camera.DOFieldOfView(cameras[cameraIndex].FOV, 1f);
    }

    public void ChangeCamera(string cameraName) {
        DOTween.Kill(camera);
        // A name that is not in the array changes nothing; when names repeat, the first match
        // wins.
        for(int i=0;i<cameras.Length;i++) {
            if(cameras[i].name == cameraName) {
                cameraIndex = i;
                cameraChangeCoroutine = StartCoroutine(MoveAndRotateCameraToNewPosition());
                break;
            }
        }
    }

    IEnumerator MoveAndRotateCameraToNewPosition()  {
        changingCameraAngle = true;
        float currentLerpTime = 0f;
        while(currentLerpTime <= cameraTransitionSpeed)  {
            float t = currentLerpTime / cameraTransitionSpeed;
            // Smootherstep, 6t⁵−15t⁴+10t³: t = 0.25 gives about 0.10, and t = 0.5 gives 0.5.
            t = t * t * t * (t * (6f * t - 15f) + 10f);
            // Each frame lerps from the current position rather than a saved start, so the camera
            // closes in faster than the curve alone would give.
            transform.localPosition = Vector3.Lerp(transform.localPosition, cameras[cameraIndex].position, t);
                    
            currentAngle = new Vector3(
                Mathf.LerpAngle(currentAngle.x, cameras[cameraIndex].rotation.x, t),
                Mathf.LerpAngle(currentAngle.y, cameras[cameraIndex].rotation.y, t),
                Mathf.LerpAngle(currentAngle.z, cameras[cameraIndex].rotation.z, t));
            
            transform.localEulerAngles = currentAngle;
            Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, cameras[cameraIndex].FOV, t);

            currentLerpTime += Time.deltaTime;

            //Checking if the angle has been reached
            Quaternion currentRotation = Quaternion.Euler( currentAngle.x, currentAngle.y, currentAngle.z );
            Quaternion targetRotation = Quaternion.Euler( cameras[cameraIndex].rotation.x, cameras[cameraIndex].rotation.y, cameras[cameraIndex].rotation.z );
            float angle = Quaternion.Angle(currentRotation, targetRotation);

            //Check if they are the same rotation
            bool sameRotation = Mathf.Abs(angle) < 0.001f;
            // Ends early once the rotation is within 0.001 degrees of the target, even if position
            // and FOV are not there yet; the tween after the loop finishes the FOV.
            if(sameRotation) {
                break;
            }
            yield return null;
        }
        DOTween.Kill(camera);
        camera.DOFieldOfView(cameras[cameraIndex].FOV, 1f);

        changingCameraAngle = false;
    }
}
