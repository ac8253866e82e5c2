/*
 * Plays light or medium haptic impacts through Nice Vibrations unless haptic feedback is switched
 * off in the saved options.
 */
using UnityEngine;
using UnityEngine.UI;
using MoreMountains.NiceVibrations;
using DG.Tweening;
using Firebase.Analytics;

public class HapticFeedbackController : MonoBehaviour
{
    public static HapticFeedbackController Instance;
    private bool hapticFeedBackEnabled = true;
    // Start is called before the first frame update
    void Start()
    {
       Instance = this;
       // Read once in Start; a stored value other than 1 turns haptics off, and a missing key
       // counts as on.
       int hapticsSetting = PlayerPrefs.GetInt(OutRushConstants.Option.HAPTICFEEDBACKOPTION.ToString(), 1);
       if(hapticsSetting == 1)  {
         hapticFeedBackEnabled = true;
       } else {
         hapticFeedBackEnabled = false;
       }
    }

    public void performLightVibration() {
      if(hapticFeedBackEnabled) {
        MMVibrationManager.Haptic(HapticTypes.LightImpact);
      }  
    }

    public void performMediumVibration() {
      if(hapticFeedBackEnabled) {
        MMVibrationManager.Haptic(HapticTypes.MediumImpact);
      }  
    }
}
