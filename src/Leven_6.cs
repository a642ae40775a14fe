/*
 * Runs one level-select button whose level depends on Strat.Instance.backgroundImage and which is
 * clickable only once Strat.Instance.levenMix reaches that level. Start caches the Button, runs
 * levenSwitch to pick the level and set interactability, then attaches the click handler. On click
 * the handler stores the level in Strat.Instance and PlayerPrefs, sets Strat.Instance.mousterHP
 * from the monsterHp table, and loads the scene at build index 4. Setting isSwitch to true makes
 * the next Update re-run levenSwitch once, so the button follows later changes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Leven_6 : MonoBehaviour
{
    public bool isSwitch;

    Button levenBut;                    //关卡按键
    /// <summary>
    /// Starts at 0 and is written only when levenMix finds the level unlocked; a later lock leaves
    /// the old value in place.
    /// </summary>
    int leven ;                         //关卡

    private void Start()
    {
        // Must be assigned before levenSwitch, because levenMix writes levenBut.interactable.
        levenBut = GetComponent<Button>(); 
        levenSwitch();

        // Unity UI does not invoke onClick on a non-interactable button, so this handler runs only
        // after levenMix has unlocked the button and set leven.
        levenBut.onClick.AddListener(delegate ()
        {
            Strat.Instance.leven = leven;
            PlayerPrefs.SetInt("leven", Strat.Instance.leven);
            // monsterHp reads the field leven, the same value just stored, and sets mousterHP
            // before LoadScene begins.
            monsterHp();
            SceneManager.LoadScene(4);
        });
    }
    /* 怪罐血量 */
    private void monsterHp()
    {
        // Level 1 to 36 maps to monster HP, e.g. level 12 gives 6600 and level 36 gives 105000;
        // any other value, including the default 0, leaves mousterHP unchanged.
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

    /* 关卡按键及其颜色设置 */
    private void levenSwitch()
    {
        // The level steps by 6 per background: 6, 12, 18, 24, 30, 36, i.e. 6 × backgroundImage. A
        // background outside 1 to 6 calls nothing, so leven and interactability stay as they were.
        switch (Strat.Instance.backgroundImage)
        {
            case 1:
                levenMix(6);
                break;
            case 2:
                levenMix(12);
                break;
            case 3:
                levenMix(18);
                break;
            case 4:
                levenMix(24);
                break;
            case 5:
                levenMix(30);
                break;
            case 6:
                levenMix(36);
                break;
        }
    }

    /* 关卡设置，每个关卡为1.25倍数值 */
    private void levenMix(int mix)
    {
        // Unlocks when levenMix is at least this level, e.g. levenMix 20 opens level 18 but keeps
        // level 24 locked.
        if (Strat.Instance.levenMix >= mix)
        {
            leven = mix;
            levenBut.interactable = true;               //可交互
        }
        else
        {
            levenBut.interactable = false;              //不可交互
        }
    }

    private void Update()
    {
        // Checked every frame; clearing the flag right after the refresh limits each request to
        // one levenSwitch call.
        if (isSwitch)
        {
            levenSwitch();
            isSwitch = false;
        }
    }
}
