// Stand-ins for plain components of outside libraries that keep what the code sets: MagneticScrollView's
// scroll list, TextMeshPro's text, Sky Studio's sky, the 3D UI object, and Nice Vibrations' haptics (a device: printed).
using System;
using UnityEngine;

namespace MagneticScrollView
{
    public class MagneticScrollRect : MonoBehaviour
    {
        public Transform content;
        int selected;

        public GameObject CurrentSelectedObject
        {
            get { return selected < content.childCount ? content.GetChild(selected).gameObject : null; }
        }

        /// <summary>The player scrolls the list to the entry at this index.</summary>
        public void ScrollTo(int index) { selected = index; }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : Behaviour
    {
        public string text = "";
    }
}

namespace Funly.SkyStudio
{
    public class SkyProfile : UnityEngine.Object { }

    public class TimeOfDayController : MonoBehaviour
    {
        public SkyProfile skyProfile;
    }
}

namespace UI.ThreeDimensional
{
    public class UIObject3D : MonoBehaviour { }
}

namespace MoreMountains.NiceVibrations
{
    public enum HapticTypes { LightImpact, MediumImpact }

    public static class MMVibrationManager
    {
        public static void Haptic(HapticTypes type) { Console.WriteLine("[vibration] " + type); }
    }
}
