using UnityEngine;

/// <summary>
/// Pans the camera with a one-finger horizontal drag, its x held within extreamLeft.x to
/// extreamRight.x.
/// </summary>
public class camMove : MonoBehaviour
{
    public Vector3 extreamLeft;
    public Vector3 extreamRight;
    public float speed = 0.01f;

    void Update()
    {
        if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Moved)
        {
            float x = transform.position.x - Input.GetTouch(0).deltaPosition.x * speed;
            transform.position = new Vector3(Mathf.Clamp(x, extreamLeft.x, extreamRight.x), transform.position.y, transform.position.z);
        }
    }
}
