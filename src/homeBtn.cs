/*
 * Button handler that shows an ad unless the RemoveAds pref is at least 1, then loads scene 2, or
 * scene 1 when isLevelSelection is set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class homeBtn : MonoBehaviour
{
    public bool isLevelSelection;
    public void ClickHomeBtn()
    {
        if(PlayerPrefs.GetInt("RemoveAds") < 1)
        {
            UtilityAds.ShowAds();
        }
        
            if (!isLevelSelection)
            {
                SceneManager.LoadScene(2);
            }
            else
            {
                SceneManager.LoadScene(1);
            }
        
        
    }
}
