/*
 * Spawns a sprite copy of this UI image at a fixed world point and sends it toward mainObj, and
 * for cake items also enables the listed colliders.
 */
using UnityEngine;
using UnityEngine.UI;
public class activateScroller : MonoBehaviour
{
    public GameObject prefab;
    public GameObject mainObj;
    public GameObject next;
    public GameObject[] ColObj;
    public bool isCake;
    public void EnableScroller()
    {
        Vector3 spawnloc = new Vector3(-2f, 0, 0f);
        GameObject item=Instantiate(prefab, spawnloc, transform.rotation);
        // The prefab needs a SpriteRenderer and an ItemMovementToDestination, and this object
        // needs an Image.
        item.GetComponent<SpriteRenderer>().sprite = GetComponent<Image>().sprite;
        item.GetComponent<ItemMovementToDestination>().destination = mainObj;
        item.GetComponent<ItemMovementToDestination>().arrow = next;
        if (isCake)
        {
            foreach(GameObject GO in ColObj)
            {
                GO.GetComponent<Collider2D>().enabled=true;
            }
        }
    }
}
