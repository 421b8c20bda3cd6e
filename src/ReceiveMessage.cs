using System;
using UnityEngine;

/// <summary>
/// Receives the Android side's UnitySendMessage("ReceiveMessage", method, arg) calls and raises
/// them as static events (CenterPrompCtrl listens). It sits on the GameObject "ReceiveMessage".
/// </summary>
public class ReceiveMessage : MonoBehaviour
{
    public static event Action<string> OnPhoneCall;        // "hungUp|number|name", hungUp "false" while ringing
    public static event Action OnHighTemprature;
    public static event Action<string> OnBatteryChange;    // "percent|..." with an integer percent first

    public void PhoneCall(string message)
    {
        if (OnPhoneCall != null)
        {
            OnPhoneCall(message);
        }
    }

    public void HighTemprature(string message)
    {
        if (OnHighTemprature != null)
        {
            OnHighTemprature();
        }
    }

    public void BatteryChange(string message)
    {
        if (OnBatteryChange != null)
        {
            OnBatteryChange(message);
        }
    }
}
