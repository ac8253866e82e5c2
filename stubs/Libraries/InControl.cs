// Stand-in for the InControl input library: the active device's buttons and the screen's touches, which
// the host presses and releases; each press or release is seen for one frame.
using System.Collections.Generic;
using UnityEngine;

namespace InControl
{
    public class InputControl
    {
        public bool WasPressed { get; private set; }
        public bool WasReleased { get; private set; }

        public void Press() { WasPressed = true; }

        public void Release() { WasReleased = true; }

        internal void Clear() { WasPressed = WasReleased = false; }
    }

    public class InputDevice
    {
        public readonly InputControl DPadUp = new InputControl(), DPadDown = new InputControl(), DPadLeft = new InputControl(), DPadRight = new InputControl();
        public readonly InputControl Action1 = new InputControl(), Action3 = new InputControl(), Action4 = new InputControl();
        public readonly InputControl LeftStickUp = new InputControl(), LeftStickDown = new InputControl();
        public readonly InputControl LeftBumper = new InputControl(), RightBumper = new InputControl(), LeftTrigger = new InputControl(), RightTrigger = new InputControl();

        internal void Clear()
        {
            foreach (InputControl c in new[] { DPadUp, DPadDown, DPadLeft, DPadRight, Action1, Action3, Action4, LeftStickUp, LeftStickDown, LeftBumper, RightBumper, LeftTrigger, RightTrigger })
                c.Clear();
        }
    }

    public static class InputManager
    {
        public static InputDevice ActiveDevice { get; private set; } = new InputDevice();

        internal static void EndFrame()
        {
            ActiveDevice.Clear();
            TouchManager.touches.Clear();
        }

        internal static void Reset() { ActiveDevice = new InputDevice(); TouchManager.touches.Clear(); }
    }

    public class Touch
    {
        public TouchPhase phase;
    }

    public static class TouchManager
    {
        internal static readonly List<Touch> touches = new List<Touch>();

        public static IReadOnlyList<Touch> Touches { get { return touches; } }

        /// <summary>A finger goes down (true) or lifts (false) in this frame.</summary>
        public static void Touch(bool down) { touches.Add(new Touch { phase = down ? TouchPhase.Began : TouchPhase.Ended }); }
    }
}
