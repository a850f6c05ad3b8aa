// Stand-in for AppGuruz's native rate-us popup (AppGuruz.NativePopupRateUs): the popup is a live object whose three buttons are its public handlers.
using System;
using UnityEngine;

namespace AppGuruz
{
    public class NativePopupRateUs : MonoBehaviour
    {
        Action onRate, onRemind, onDecline;

        public static NativePopupRateUs Create(string appleAppId, string title, string message, string rateButton, string laterButton, string noButton,
            Action rateCallback, Action remindCallback, Action declineCallback)
        {
            Debug.Log("[RateUs] " + title + ": " + message + " [" + rateButton + " | " + laterButton + " | " + noButton + "]");
            var popup = new GameObject("NativePopupRateUs").AddComponent<NativePopupRateUs>();
            popup.onRate = rateCallback;
            popup.onRemind = remindCallback;
            popup.onDecline = declineCallback;
            return popup;
        }

        public void OnRate() { Close(onRate); }
        public void OnRemind() { Close(onRemind); }
        public void OnDecline() { Close(onDecline); }

        void Close(Action answer)
        {
            Destroy(gameObject);
            if (answer != null) answer();
        }
    }
}
