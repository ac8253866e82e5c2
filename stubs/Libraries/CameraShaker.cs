// Stand-in for the EZ Camera Shake library's CameraShaker: sustained and one-off shakes with fade
// envelopes, added to its object's position each frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EZCameraShake
{
    public class CameraShakeInstance
    {
        internal float magnitude, roughness, fadeInTime, fadeOutTime, tick, fade;
        internal bool sustain;

        // The envelope rises over the fade-in; a one-off shake then falls over its fade-out.
        internal Vector3 Update(float dt)
        {
            tick += dt * roughness;
            if (fade < 1f && (sustain || fadeInTime > 0f && tick / roughness <= fadeInTime)) fade = Math.Min(1f, fade + dt / Math.Max(fadeInTime, 1e-4f));
            else if (!sustain) fade = Math.Max(0f, fade - dt / Math.Max(fadeOutTime, 1e-4f));
            // The stub shakes by fixed sine waves; EZ Camera Shake draws its shake from Perlin
            // noise and also rotates the camera.
            return new Vector3((float)Math.Sin(tick * 7.3), (float)Math.Sin(tick * 5.9 + 1), (float)Math.Sin(tick * 4.1 + 2)) * magnitude * fade;
        }

        internal bool Over { get { return !sustain && fade <= 0f && tick > 0f; } }
    }

    public class CameraShaker : MonoBehaviour
    {
        public Vector3 DefaultPosInfluence = new Vector3(0.15f, 0.15f, 0.15f);
        readonly List<CameraShakeInstance> shakes = new List<CameraShakeInstance>();
        Vector3 applied;

        public CameraShakeInstance StartShake(float magnitude, float roughness, float fadeInTime)
        {
            CameraShakeInstance shake = new CameraShakeInstance { magnitude = magnitude, roughness = roughness, fadeInTime = fadeInTime, sustain = true };
            shakes.Add(shake);
            return shake;
        }

        public CameraShakeInstance ShakeOnce(float magnitude, float roughness, float fadeInTime, float fadeOutTime)
        {
            CameraShakeInstance shake = new CameraShakeInstance { magnitude = magnitude, roughness = roughness, fadeInTime = fadeInTime, fadeOutTime = fadeOutTime };
            shakes.Add(shake);
            return shake;
        }

        void Update()
        {
            Vector3 offset = Vector3.zero;
            foreach (CameraShakeInstance shake in shakes.ToArray())
            {
                offset += Vector3.Scale(shake.Update(Time.deltaTime), DefaultPosInfluence);
                if (shake.Over) shakes.Remove(shake);
            }
            // Only the change since the last frame is added, keeping other moves; the library
            // instead sets localPosition to its rest offset plus the shake.
            transform.localPosition += offset - applied;
            applied = offset;
        }
    }
}
