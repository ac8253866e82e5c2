/*
 * Drives the brightness of a LensFlare on the same GameObject in response to boost messages sent
 * through the MessageDispatcher. The two flare handlers set fixed brightness levels. The two
 * animation handlers each build a DOTween sequence of three tweens that ramp the brightness,
 * flash, and settle at 0.05. Listeners are added in OnEnable and removed in OnDisable, so the
 * object reacts only while it is active.
 */
using UnityEngine;
using com.ootii.Messages;
using DG.Tweening;

public class LensFlareController : MonoBehaviour {
    private LensFlare lensFlare;

    void OnEnable() {
        // The component is looked up once and kept across later disable/enable cycles.
        if (lensFlare == null) {
            lensFlare = GetComponent<LensFlare>();
        }

        MessageDispatcher.AddListener("Start Boost Flare", StartBoostFlare);
        MessageDispatcher.AddListener("Stop Boost Flare", StopBoostFlare);
        MessageDispatcher.AddListener("Start Boost Animation", StartBoostAnim);
        MessageDispatcher.AddListener("Start Boost Animation End", StartBoostAnimEnd);
    }

    void OnDisable() {
        MessageDispatcher.RemoveListener("Start Boost Flare", StartBoostFlare);
        MessageDispatcher.RemoveListener("Stop Boost Flare", StopBoostFlare);
        MessageDispatcher.RemoveListener("Start Boost Animation", StartBoostAnim);
        MessageDispatcher.RemoveListener("Start Boost Animation End", StartBoostAnimEnd);
    }

    void StartBoostFlare(IMessage message) {
        lensFlare.brightness = 0.3f;
    }

    void StopBoostFlare(IMessage message) {
        lensFlare.brightness = 0.1f;
    }

    void StartBoostAnim(IMessage message) {
        Sequence mySequence = DOTween.Sequence();

        // The tweens run in sequence: from 0s to 1 over 2s, then from 2s to 2 over 0.3s, ending at
        // 2.3s. The brightness then holds for 0.2s before fading from 2.5s to 0.05 over 0.5s.
        mySequence.Insert(0f, DOTween.To(() => lensFlare.brightness, x => lensFlare.brightness = x, 1f, 2f));
        mySequence.Insert(2f, DOTween.To(() => lensFlare.brightness, x => lensFlare.brightness = x, 2f, 0.3f));
        mySequence.Insert(2.5f, DOTween.To(() => lensFlare.brightness, x => lensFlare.brightness = x, 0.05f, 0.5f));

    }
    void StartBoostAnimEnd(IMessage message) {
        Sequence mySequence = DOTween.Sequence();

        mySequence.Insert(0f, DOTween.To(() => lensFlare.brightness, x => lensFlare.brightness = x, 0.2f, 2f));
        mySequence.Insert(2f, DOTween.To(() => lensFlare.brightness, x => lensFlare.brightness = x, 0.8f, 0.3f));
        mySequence.Insert(2.5f, DOTween.To(() => lensFlare.brightness, x => lensFlare.brightness = x, 0.05f, 0.5f));
    }
}
