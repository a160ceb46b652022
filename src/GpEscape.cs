using UnityEngine;
using UnityEngine.SceneManagement;
public class GpEscape : MonoBehaviour
{
    public GameObject exitDb;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    //Escape will be used as back btn in PC, but no Issues
    void Update()
    {
        // Escape also receives the Android back button, so each press toggles the exit dialog.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!exitDb.activeInHierarchy)
            {
                exitDb.SetActive(true);
            }
            else
            {
                exitDb.SetActive(false);
            }
        }
    }
}
