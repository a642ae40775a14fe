/*
 * Drives the button for the second level of each six-level group, with the group taken from
 * Strat.Instance.backgroundImage. The button is enabled only when that level is unlocked. A click
 * records the level, sets the monster's hit points and loads scene 4. levenSwitch runs in Start
 * before the click handler is added, so leven holds a level before any click, and it runs again on
 * a later frame whenever isSwitch is set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Leven_2 : MonoBehaviour
{
    /// <summary>
    /// Public request flag: Update recomputes the selection on the next frame and then clears it.
    /// </summary>
    public bool isSwitch;
    Button levenBut;
    int leven;
    void Start()
    {
        levenBut = this.GetComponent<Button>();
        levenSwitch();
        // Order matters: leven is stored and saved under "leven", then monsterHp sets mousterHP,
        // and only then does scene 4 load. MousterUI reads both values in its Start.
        levenBut.onClick.AddListener(() => {
            Strat.Instance.leven = leven;
            PlayerPrefs.SetInt("leven", Strat.Instance.leven);
            monsterHp();
            SceneManager.LoadScene(4);
        });
    }
    void monsterHp()
    {
        // Hit points per level rise from 300 at level 1 to 105000 at level 36; for example, leven
        // 14 sets 9500. A level outside 1–36 leaves mousterHP as it was.
        switch (leven)
        {
            case 1:
                Strat.Instance.mousterHP = 300;
                break;
            case 2:
                Strat.Instance.mousterHP = 380;
                break;
            case 3:
                Strat.Instance.mousterHP = 530;
                break;
            case 4:
                Strat.Instance.mousterHP = 760;
                break;
            case 5:
                Strat.Instance.mousterHP = 1100;
                break;
            case 6:
                Strat.Instance.mousterHP = 1500;
                break;
            case 7:
                Strat.Instance.mousterHP = 2100;
                break;
            case 8:
                Strat.Instance.mousterHP = 2700;
                break;
            case 9:
                Strat.Instance.mousterHP = 3500;
                break;
            case 10:
                Strat.Instance.mousterHP = 4400;
                break;
            case 11:
                Strat.Instance.mousterHP = 5400;
                break;
            case 12:
                Strat.Instance.mousterHP = 6600;
                break;
            case 13:
                Strat.Instance.mousterHP = 8000;
                break;
            case 14:
                Strat.Instance.mousterHP = 9500;
                break;
            case 15:
                Strat.Instance.mousterHP = 11000;
                break;
            case 16:
                Strat.Instance.mousterHP = 13000;
                break;
            case 17:
                Strat.Instance.mousterHP = 15000;
                break;
            case 18:
                Strat.Instance.mousterHP = 18000;
                break;
            case 19:
                Strat.Instance.mousterHP = 20000;
                break;
            case 20:
                Strat.Instance.mousterHP = 23000;
                break;
            case 21:
                Strat.Instance.mousterHP = 26000;
                break;
            case 22:
                Strat.Instance.mousterHP = 29000;
                break;
            case 23:
                Strat.Instance.mousterHP = 32000;
                break;
            case 24:
                Strat.Instance.mousterHP = 36000;
                break;
            case 25:
                Strat.Instance.mousterHP = 40000;
                break;
            case 26:
                Strat.Instance.mousterHP = 44000;
                break;
            case 27:
                Strat.Instance.mousterHP = 49000;
                break;
            case 28:
                Strat.Instance.mousterHP = 54000;
                break;
            case 29:
                Strat.Instance.mousterHP = 59000;
                break;
            case 30:
                Strat.Instance.mousterHP = 65000;
                break;
            case 31:
                Strat.Instance.mousterHP = 70000;
                break;
            case 32:
                Strat.Instance.mousterHP = 76000;
                break;
            case 33:
                Strat.Instance.mousterHP = 83000;
                break;
            case 34:
                Strat.Instance.mousterHP = 90000;
                break;
            case 35:
                Strat.Instance.mousterHP = 97000;
                break;
            case 36:
                Strat.Instance.mousterHP = 105000;
                break;
        }
    }
    void levenSwitch()
    {
        // Group b maps to level 6*(b-1)+2, so background 1 gives 2 and background 4 gives 20. A
        // background outside 1–6 matches no case, so nothing changes.
        switch (Strat.Instance.backgroundImage)
        {
            case 1:
                levenMix(2);
                break;
            case 2:
                levenMix(8);
                break;
            case 3:
                levenMix(14);
                break;
            case 4:
                levenMix(20);
                break;
            case 5:
                levenMix(26);
                break;
            case 6:
                levenMix(32);
                break;
        }
    }

    void levenMix(int mix)
    {
        // The level is playable only when it does not exceed levenMix, the highest unlocked level.
        // levenMix 20 with mix 20 enables the button; levenMix 19 disables it and leaves leven
        // unchanged.
        if(Strat.Instance.levenMix >= mix)
        {
            leven = mix;
            levenBut.interactable = true;

        }
        else
        {
            levenBut.interactable = false;
        }
    }

    void Update()
    {
        // Clearing the flag after one call makes the recomputation happen once per request.
        if (isSwitch)
        {
            levenSwitch();
            isSwitch = false;
        }
    }
}
