/*
 * Shows and flips one on/off setting, stored under the option's name as 0 or 1. OnEnable reads the
 * stored value, or defaultValue when none is stored, and shows the matching object; any value
 * other than 1 counts as off. ToggleOption logs the new value, then swaps the two objects and
 * saves it.
 */
using Firebase.Analytics;
using UnityEngine;

public class ToggleController : MonoBehaviour
{
    public GameObject onToggle, offToggle;
    public OutRushConstants.Option option;
    public int defaultValue;
    private int toggled;

    void OnEnable () {
        // 0 = off, 1 = on
        toggled = PlayerPrefs.GetInt(option.ToString(), defaultValue);
        if (toggled == 1) {
            onToggle.SetActive(true);
            offToggle.SetActive(false);
        } else {
            onToggle.SetActive(false);
            offToggle.SetActive(true);
        }
    }

    /// <summary>
    /// The logged value is the one about to be set, computed from toggled before it flips, so the
    /// analytics event and the saved value agree.
    /// </summary>
    public void ToggleOption () {
        // Report to Analytics
        FirebaseAnalytics.LogEvent (
            OutRushConstants.EVENT_SET_OPTION,
            new Parameter (
                OutRushConstants.PARAMETER_OPTION_NAME, option.ToString()
            ),
            new Parameter (
                OutRushConstants.PARAMETER_OPTION_VALUE, (long)(toggled == 1 ? 0 : 1)
            )
        );

        if (toggled == 1) {
            onToggle.SetActive(false);
            offToggle.SetActive(true);
            toggled = 0;
            PlayerPrefs.SetInt(option.ToString(), 0);
        } else {
            onToggle.SetActive(true);
            offToggle.SetActive(false);
            toggled = 1;
            PlayerPrefs.SetInt(option.ToString(), 1);
        }        
    }
}
