using UnityEngine;

/// <summary>
/// Moves the item to destination at a steady speed and shows arrow on arrival.
/// </summary>
public class ItemMovementToDestination : MonoBehaviour
{
    public GameObject destination;
    public GameObject arrow;
    public float speed = 5f;
    bool arrived;

    void Update()
    {
        if (!arrived)
        {
            transform.position = Vector3.MoveTowards(transform.position, destination.transform.position, speed * Time.deltaTime);
            if (transform.position == destination.transform.position)
            {
                arrived = true;
                arrow.SetActive(true);
            }
        }
    }
}
