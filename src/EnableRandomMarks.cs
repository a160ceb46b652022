using UnityEngine;

public class EnableRandomMarks : MonoBehaviour
{
    public GameObject[] hintMarks;
    /// <summary>
    /// Static, so all instances share the counter.
    /// </summary>
    public static int count = 0;
    int lastRandNum = 0;
    int randNum;

    float t;
    bool startCounting;
   
    void Update()
    {

        // One mark per frame until three are counted, then the 30-second clear timer runs.
        if (count < 3 )
        {
            lastRandNum = RandomNum(lastRandNum);
        }
        else
        {
            startCounting = true;
        }

        if(startCounting)
        {
           
            t += Time.deltaTime;
            if(t>30f)
            {
                for (int a = 0; a < hintMarks.Length; a++)
                {
                    hintMarks[a].SetActive(false);
                }
                t = 0f;
                count = 0;
                startCounting = false;

            }
        }
    
    }

    /// <summary>
    /// Redraws on a match with the last mark drawn, so no mark lights twice in a row (a single mark lights each time).
    /// </summary>
    private int RandomNum(int lastRandNum)
    {

        randNum = Random.Range(0, hintMarks.Length);
        if (randNum == lastRandNum && hintMarks.Length > 1)
        {
            return RandomNum(randNum);
        }
        else
        {
            hintMarks[randNum].SetActive(true);
            count++;
            return randNum;
        }

    }
}
