using UnityEngine;

/// <summary>
/// A dust item: once the cleaning tool (othercollider) comes inside its collider it counts once and
/// shows its child, whose clearing animation's events reach dustAnimEnd.
/// </summary>
public class dustScript : MonoBehaviour
{
    public GameObject othercollider;
    public static int ItemDoneCount;
    public static bool isDustDone;
    bool isCleaned;

    void Update()
    {
        if (!isCleaned && GetComponent<Collider2D>().OverlapPoint(othercollider.transform.position))
        {
            isCleaned = true;
            ItemDoneCount++;
            transform.GetChild(0).gameObject.SetActive(true);
        }
    }
}
