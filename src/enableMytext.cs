/*
 * When enabled, shows text2 and either hides text1 at once or, when isLastTrolly is set, fires its
 * "out" animator trigger.
 */
using UnityEngine;

public class enableMytext : MonoBehaviour
{
    public GameObject text1;
    public GameObject text2;

    public bool isLastTrolly;

    void OnEnable()
    {
        if (!isLastTrolly)
        {
            text1.SetActive(false);
        }
        if(isLastTrolly)
        {
            text1.GetComponent<Animator>().SetTrigger("out");
        }
        text2.SetActive(true);

    }
}
