/*
 * Relays promo callbacks to static events. Each public method raises its matching event and passes
 * any string payload through unchanged, so listeners subscribe to the type rather than to a scene
 * instance.
 */
using UnityEngine;
using System;

public class IOSPromoManager : MonoBehaviour {
    /// <summary>
    /// These events are static, so subscriptions are shared by every instance and outlive any one
    /// object.
    /// </summary>
    public static event Action pushInitSuccessEvent;
    public static event Action pushShowSuccessEvent;
    public static event Action<String> getAwardSuccessEvent;
    public static event Action<String> getTaskListSuccessEvent;
    public static event Action<String> AlvaraPromoFailedEvent;

    void Start() {

    }

    public void pushInitSuccess() {
        // Raising an event with no subscribers would throw, so each method checks for null first.
        if (IOSPromoManager.pushInitSuccessEvent != null) {
            IOSPromoManager.pushInitSuccessEvent();
        }
    }

    public void pushShowSuccess() {
        if (IOSPromoManager.pushShowSuccessEvent != null) {
            IOSPromoManager.pushShowSuccessEvent();
        }
    }

    public void getAwardSuccess(String data) {
        if (IOSPromoManager.getAwardSuccessEvent != null) {
            IOSPromoManager.getAwardSuccessEvent(data);
        }
    }

    public void getTaskListSuccess(String data) {
        if (IOSPromoManager.getTaskListSuccessEvent != null) {
            IOSPromoManager.getTaskListSuccessEvent(data);
        }
    }

    public void AlvaraPromoFailed(String error) {
        if (IOSPromoManager.AlvaraPromoFailedEvent != null) {
            IOSPromoManager.AlvaraPromoFailedEvent(error);
        }
    }
}
