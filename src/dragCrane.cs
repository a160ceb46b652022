using UnityEngine;

/// <summary>
/// The crane follows a drag that began on its collider, its x held within xmin to xmax.
/// </summary>
public class dragCrane : MonoBehaviour
{
    public float xmin;
    public float xmax;
    bool isDragged;

    void Update()
    {
        if (Utility.isClicked_2D(GetComponent<Collider2D>()))
        {
            isDragged = true;
        }
        else if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Moved && isDragged)
        {
            Vector3 touchPosition = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
            transform.position = new Vector3(Mathf.Clamp(touchPosition.x, xmin, xmax), transform.position.y, transform.position.z);
        }
        else if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Ended)
        {
            isDragged = false;
        }
    }
}
