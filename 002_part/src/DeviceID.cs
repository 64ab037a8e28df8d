/*
 * Builds device identifier strings. Get asks Android's telephony service for the hardware ID
 * through the Java bridge and prefixes the result with ANDROID-, keeping Unity's unique device
 * identifier when that call throws or answers nothing. GetMacByNetworkInterface separately
 * derives a twelve-character string from the adapters' hardware addresses.
 */
using System;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using UnityEngine;

public class DeviceID
{

    public static string Get()
    {
        //1.获取imei
        string imei = SystemInfo.deviceUniqueIdentifier;
        AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

        AndroidJavaClass context = new AndroidJavaClass("android.content.Context");
        string Service = context.GetStatic<string>("TELEPHONY_SERVICE");
        AndroidJavaObject obj_telephonyManager = currentActivity.Call<AndroidJavaObject>("getSystemService", Service);

        bool tryGetId = false;
        try
        {
            // A null return that throws nothing keeps the fallback.
            string deviceId = obj_telephonyManager.Call<string>("getDeviceId");
            if (deviceId != null)
                imei = deviceId;
            Debug.Log("IMEI:" + imei);
        }
        catch (Exception)
        {
            tryGetId = true;
        }
        obj_telephonyManager?.Dispose();
        context.Dispose();
        currentActivity.Dispose();
        UnityPlayer.Dispose();
        return "ANDROID-" + imei;
    }

    private static string m_devid = String.Empty;

    public static string GetMacByNetworkInterface()
    {
        string macAddress = string.Empty;
        NetworkInterface[] nice = NetworkInterface.GetAllNetworkInterfaces();
        foreach (NetworkInterface adapter in nice)
        {
            // Each address is appended as hex digits with no separators, so adapters without an
            // address add nothing.
            macAddress += adapter.GetPhysicalAddress().ToString();
        }
        // Twelve hex characters is one six-byte address. Adapters 001A2B3C4D5E and AABBCCDDEEFF
        // yield 001A2B3C4D5E, and no adapters yield an empty string.
        if (macAddress.Length > 12)
        {
            macAddress = macAddress.Substring(0, 12);
        }
        return macAddress;
    }

    // 返回获取的设备ID
    [DllImport("__Internal", EntryPoint = "GetIphoneADID")]
    private static extern string GetIphoneADID();

}
