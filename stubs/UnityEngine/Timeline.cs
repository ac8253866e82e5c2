// Stand-ins for the Unity engine's Playables and Timeline: a timeline holds timed calls that the scene
// wires (as signal receivers do) and a director runs them as frames pass.
using System;
using System.Collections.Generic;

namespace UnityEngine.Playables
{
    public class PlayableAsset : Object { }

    public class PlayableDirector : MonoBehaviour
    {
        public PlayableAsset playableAsset;
        public bool playOnAwake;
        float playTime = -1f;
        int next;

        public void Play()
        {
            playTime = 0f;
            next = 0;
        }

        void Start()
        {
            if (playOnAwake) Play();
        }

        void Update()
        {
            if (playTime < 0f || !(playableAsset is Timeline.TimelineAsset timeline)) return;
            playTime += Time.deltaTime;
            while (next < timeline.calls.Count && timeline.calls[next].Key <= playTime + 1e-4f)
                timeline.calls[next++].Value();
        }
    }
}

namespace UnityEngine.Timeline
{
    public class TimelineAsset : Playables.PlayableAsset
    {
        internal readonly List<KeyValuePair<float, Action>> calls = new List<KeyValuePair<float, Action>>();

        /// <summary>Adds a call at a time, in order of time.</summary>
        public void AddCall(float time, Action call) { calls.Add(new KeyValuePair<float, Action>(time, call)); }
    }
}
