/*
 * Outside level select, this closes the door once the girl is active; when splineMove raises myObj
 * and DbEnabled.isDb is off, it clears the flag and loads scene 2. In level select, that flag
 * shows the girl and hides the door instead.
 */
using UnityEngine;
using SWS;
using UnityEngine.SceneManagement;

public class girInsideController : MonoBehaviour
{
    public GameObject door;
    public GameObject girl;
    public splineMove splineM;
    public bool isLevelSel;
    public static bool isFirstTime;
    private void Update()
    {
        if(girl.activeInHierarchy&&!isLevelSel)
        {
            door.GetComponent<Animator>().SetTrigger("close");
        }
        if(splineM.myObj&&!isLevelSel && !DbEnabled.isDb)
        {
            splineM.myObj = false;

            // The static isFirstTime is set only after this check, so the first load skips the ad.
            if(PlayerPrefs.GetInt("UnlockAll") < 1 && PlayerPrefs.GetInt("RemoveAds") < 1&&isFirstTime)
            { 
                   UtilityAds.ShowAds();
             }
            
            if(!isFirstTime)
            {
                isFirstTime = true;
            }


            SceneManager.LoadScene(2);
        }
        if(splineM.myObj&&isLevelSel)
        {
            splineM.myObj = false;
            girl.SetActive(true);
            door.SetActive(false);

        }
    }
}
