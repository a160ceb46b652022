using UnityEngine;

public class dustAnimEnd : MonoBehaviour
{
    public GameObject wiper;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void SetActiveFalse()
    {
        // The count is static, so it is reset on the seventh clear for the next round.
        if (dustScript.ItemDoneCount >= 7)
        {
            Debug.Log("dustbinDone");
            dustScript.ItemDoneCount = 0;
            dustScript.isDustDone = true;
            transform.parent.GetComponent<dustScript>().othercollider.GetComponent<Animator>().SetTrigger("go");
            wiper.SetActive(true);

        }
        // The parent dust item is hidden whether or not the threshold was reached.
        transform.parent.gameObject.SetActive(false);
    }

    void animStart()
    {
        if (AppController.isMusic)
        {
            GetComponent<AudioSource>().Play();
        }
    }

}
