using UnityEngine;

/// <summary>
/// Sits on each dialog box: isDb is true while one is enabled.
/// </summary>
public class DbEnabled : MonoBehaviour
{
    public static bool isDb;

    void OnEnable()
    {
        isDb = true;
    }

    void OnDisable()
    {
        isDb = false;
    }
}
