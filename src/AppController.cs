using UnityEngine;

/// <summary>
/// Flags the scripts share: music and sound are on at start.
/// </summary>
public class AppController : MonoBehaviour
{
    public static bool isMusic = true;
    public static bool isSound = true;
    public static bool isAdMobBannerShowing;
    public static bool isAdmobIntLoading;
    public static bool PutOffLogs;
}
