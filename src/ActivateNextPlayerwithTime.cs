/*
 * Once enabled, a non-cashier instance shows NextPlayer after one second of frame time, and a
 * cashier instance hides myplayer instead.
 */
using UnityEngine;
using SWS;

public class ActivateNextPlayerwithTime : MonoBehaviour
{
    public GameObject NextPlayer,myplayer;
    public splineMove myscript;
    float t;
    bool StartTimer;
    public bool isCashier;

    void OnEnable()
    {
        if (!isCashier)
        {
            StartTimer = true;
        }
        if (isCashier)
        {
            myplayer.SetActive(false);
        }
    }

    void Update()
    {
        if (StartTimer)
        {
            t += Time.deltaTime;
            // The timer is never cleared, so activation repeats on each later frame.
            if (t>1)
            {
                NextPlayer.SetActive(true);
            }
        }
    }
}
