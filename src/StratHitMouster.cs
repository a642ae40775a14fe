/*
 * In Awake, before any Start runs, sets the background sprite and spawns the monster prefab for
 * the group in Strat.Instance.backgroundImage, both indexed from 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class StratHitMouster : MonoBehaviour
{
    public GameObject[] mousters;
    public Sprite[] backgroundSprite;
    public Image backgroundImage;
   
    private void Awake()
    {
        changeBackground();
        // Group 3 uses mousters[2], placed at (0, 2, 0) and turned 180° about Y and 350° about Z.
        GameObject mouster = Instantiate(mousters[Strat.Instance.backgroundImage-1]);
        mouster.transform.position = new Vector3(0, 2, 0);
        mouster.transform.localEulerAngles = new Vector3(0, 180, 350);
    }
    // Start is called before the first frame update
    void Start()
    {
       
        
    }

    // Update is called once per frame
    void Update()
    {
  
    }
    private void changeBackground()
    {
        for (int i = 0; i < backgroundSprite.Length; i++)
        {
            if ((i + 1) == Strat.Instance.backgroundImage)
            {
                backgroundImage.sprite = backgroundSprite[i];
            }
        }
    }

}
