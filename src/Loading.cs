/*
 * Animates a "LOADING" label with cycling dots for two seconds, then loads a scene chosen by
 * Strat.Instance.novice.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Loading : MonoBehaviour
{
    public Text text;
    float time_count;
    int index;
    float count;
    void Start()
    {
        time_count = 0;
        count = 0;
        text.text = "LOADING";
    }

    void Update()
    {
        // time_count measures the whole wait, while count measures each half-second dot step.
        time_count += Time.deltaTime;
        count += Time.deltaTime;
        
        if (time_count < 2)
        {
            if (count >= 0.5f)
            {
                // Up to three dots are added, one per half second, and the fourth step resets the
                // label: LOADING. → LOADING.. → LOADING... → LOADING.
                if (index < 3)
                {
                    text.text += ".";
                     index++;
                }
                else
                {
                    text.text = "LOADING";
                    index = 0;
                }
                count = 0;
            }
        }
        else
        {
            // After two seconds, novice 0 loads build index 5, 1 loads 2 and 2 loads 1; any other
            // value loads no scene.
            if ( Strat.Instance.novice == 0)
            {
                SceneManager.LoadScene(5);
            }
            if (Strat.Instance.novice == 1)
            {
                SceneManager.LoadScene(2);
            }
            if (Strat.Instance.novice == 2)
            {
                SceneManager.LoadScene(1);
            }
        }
    }
}
