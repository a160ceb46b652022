/*
 * Sets the camera and crane horizontal limits once in Awake from fixed values per screen aspect
 * ratio, skipping any reference left null.
 */
using UnityEngine;

public class multiRez : MonoBehaviour
{
    public camMove camMovement;
    public dragCrane dragCrane;
    private void Awake()
    {
        float aspectRatio = (float)Screen.width / Screen.height;
        // Truncation to two decimals lets exact comparisons match. 1920x1080 gives 1.777… which
        // becomes 1.77, 1024x768 gives 1.33, and 960x640 gives 1.5. Other ratios keep the
        // inspector values.
        aspectRatio = Mathf.Floor(aspectRatio*100)/100;
        Debug.Log(aspectRatio);
        if (aspectRatio == 1.5f)
        {
            if (camMovement != null)
            {
                camMovement.extreamLeft.x = -18.39f;
                camMovement.extreamRight.x = 18.39f;
            }
            if (dragCrane != null)
            {
                dragCrane.xmin = -4.5f;
                dragCrane.xmax = 4f;
            }
        }
        if (aspectRatio == 1.33f)
        {
            if (camMovement != null)
            {
                camMovement.extreamLeft.x = -19f;
                camMovement.extreamRight.x = 19f;
            }
            if (dragCrane != null)
            {
                dragCrane.xmin = -3.9f;
                dragCrane.xmax = 4f;
            }
        }

        if (aspectRatio == 1.77f)
        {
            if (dragCrane != null)
            {
                dragCrane.xmin = -5.2f;
                dragCrane.xmax = 4.8f;
            }
           
        }
    }
}
