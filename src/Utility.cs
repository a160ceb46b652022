using UnityEngine;

public class Utility : MonoBehaviour
{
    /// <summary>
    /// True on the frame that a single touch begins on this collider.
    /// </summary>
    public static bool isClicked_2D(Collider2D collider)
    {
        if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Began)
        {
            Vector3 touchPosition = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
            return collider == Physics2D.OverlapPoint(new Vector2(touchPosition.x, touchPosition.y));
        }
        return false;
    }
}
