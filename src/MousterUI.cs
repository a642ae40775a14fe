/*
 * Runs a battle screen: the level and monster values come from Strat.Instance, a 30-second
 * countdown runs, and HP bars and texts refresh each frame. A victory or defeat panel opens when
 * time runs out or either side's hit points reach zero. The result adjusts the gold in
 * Strat.Instance and saves it to PlayerPrefs, and the panel buttons may then unlock the next
 * level, start it, or go back to scene 2. monsterHP, playerHP and HitCount are public, and this
 * class only initialises, clamps and reads them. Once end is set, Update skips all checks, so a
 * result is decided once.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MousterUI : MonoBehaviour
{   
    public Image[] Transparents;
    public Text[] TransparentsText;
    public Text textpaneltext;
    public GameObject circle_;
    public GameObject textpanel;
    public Button homeBut;
    public GameObject hitImage;
    public Text victoryText;
    public GameObject defeatPanel;
    public GameObject victoryPanel;
    public GameObject Panel;
    public Button continue_;
    public Button victorNextLevelBut;
    public Button victorNextBackBut;
    public Button defeatContinueBut;
    public Button defeatUpgradeBut;
    public Button defeatUnlockBut;
    /// <summary>
    /// Set only by a victory; it gates the level unlock in every result-button handler.
    /// </summary>
    bool isWin;
    /// <summary>
    /// Set by any result; while true, Update stops the HUD refresh and the win/lose checks.
    /// </summary>
    public bool end;

    public Text monsterHPText;
    public Text playerHPText;
    public Text timeText;
    public Text hitText;

    public Image MonsterHPImage;
    public Image PlayerHPImage;

    /// <summary>
    /// Maxima captured in Start; they are the denominators of the bar fills and appear in the
    /// "hp/max" texts.
    /// </summary>
    private float monsterHPMax;
    private float playerHPMax;

    public float monsterHP;
    public float playerHP;

    /// <summary>
    /// countdownTime holds the whole seconds left, while time accumulates frame time until a full
    /// second has passed.
    /// </summary>
    float countdownTime;
    float time;
    public int HitCount;

    public float monsterAttack;
    public Image playerHit;

    //公告板（文本+按钮按下效果）
    public void TextpanelUp()
    {
       // Shows the notice panel and drops every image in Transparents to alpha 0.5, keeping its
       // RGB; TextpanelDown reverses both.
       textpanel.SetActive(true);
       for (int i = 0; i < Transparents.Length; i++)
       {
         
         Transparents[i].color = new Color(Transparents[i].color.r, Transparents[i].color.g, Transparents[i].color.b,0.5f);
       }
    }
    public void TextpanelDown()
    {
       // Restores alpha 1 no matter what alpha the images had before TextpanelUp.
       textpanel.SetActive(false);
        for (int i = 0; i < Transparents.Length; i++)
        {

            Transparents[i].color = new Color(Transparents[i].color.r, Transparents[i].color.g, Transparents[i].color.b, 1);
        }
    }
        private void Start()
    {
        // Home goes to scene 2 without the unlock check that the other result buttons run.
        homeBut.onClick.AddListener(() => {
            SceneManager.LoadScene(2);
        });
        victorNextLevelBut.onClick.AddListener( victorNextLevelButton);
        victorNextBackBut.onClick.AddListener(victorNextBackButton);
        // The continue and upgrade buttons on the defeat panel both reuse the back handler, so
        // they set isstore to 0 and return to scene 2.
        defeatContinueBut.onClick.AddListener(victorNextBackButton);
        defeatUpgradeBut.onClick.AddListener(victorNextBackButton);
        defeatUnlockBut.onClick.AddListener(defeatUnlockButton);


        monsterAttack = Strat.Instance.leven + 4;

       countdownTime = 30;

        // A stored value of 0 falls back to 300, the level-1 figure in the HP tables, which also
        // keeps monsterHP / monsterHPMax from dividing by zero.
        monsterHPMax =  Strat.Instance.mousterHP;
        if (monsterHPMax == 0)
        {
            monsterHPMax = 300;
        }
        // The player's maximum comes from Strat.Instance.playerHPKnife, and both sides start at
        // full hit points.
        playerHPMax = Strat.Instance.playerHPKnife;

        monsterHP = monsterHPMax;
        playerHP = playerHPMax;

        // The timer text is set once here because timeTextShow only rewrites it after a full
        // second has passed.
        timeText.text = "time:" + countdownTime + "s";

        // continue_ applies the unlock rule and returns to scene 2 without changing isstore.
        continue_.onClick.AddListener(() => {
            // This is the unlock rule shared by all result buttons: only a win on the highest
            // unlocked level raises levenMix, and only while levenMix is at most 36. For example,
            // levenMix 7, leven 7 and a win saves 8, while replaying level 5 with levenMix 7
            // changes nothing.
            if(Strat.Instance.levenMix <= 36 && isWin && Strat.Instance.levenMix == Strat.Instance.leven)
            {
                Strat.Instance.levenMix++;
                PlayerPrefs.SetInt("levenMix", Strat.Instance.levenMix); 
            }
            SceneManager.LoadScene(2);
        });

    }

    private void defeatUnlockButton()
    {
        // isWin stays false after a defeat, so this check unlocks nothing when reached from the
        // defeat panel.
        if (Strat.Instance.levenMix <= 36 && isWin && Strat.Instance.levenMix == Strat.Instance.leven)
        {
            Strat.Instance.levenMix++;
            PlayerPrefs.SetInt("levenMix", Strat.Instance.levenMix);
        }
        // Unlike the back handler, this writes isstore as 1 before loading scene 2.
        Strat.Instance.isstore = 1;
        SceneManager.LoadScene(2);
    }
    private void victorNextBackButton()
    {
        if (Strat.Instance.levenMix <= 36 && isWin && Strat.Instance.levenMix == Strat.Instance.leven)
        {
            Strat.Instance.levenMix++;
            PlayerPrefs.SetInt("levenMix", Strat.Instance.levenMix);
        }
        // Every pass through this handler writes isstore as 0, replacing a 1 left by
        // defeatUnlockButton.
        Strat.Instance.isstore = 0;
        SceneManager.LoadScene(2);
    }
    private void victorNextLevelButton()
    {
        if (Strat.Instance.levenMix <= 36 && isWin && Strat.Instance.levenMix == Strat.Instance.leven)
        {
            Strat.Instance.levenMix++;
            PlayerPrefs.SetInt("levenMix", Strat.Instance.levenMix);
        }
        
        // The next level is taken from the current leven, not from levenMix, and is saved under
        // "leven" before its values are set.
        Strat.Instance.leven++;
        PlayerPrefs.SetInt("leven", Strat.Instance.leven);
        // Sets the monster HP from the same table the level buttons use, and the background group
        // as ceil(level/6): level 13 gives 8000 HP and background 3. Past level 36 no case
        // matches, so both keep their previous values while scene 4 still loads.
        switch (Strat.Instance.leven)
        {
            case 1:
                Strat.Instance.mousterHP = 300;
                Strat.Instance.backgroundImage = 1;
                
                PlayerPrefs.SetInt("backgroundImage", Strat.Instance.backgroundImage);
                break;
            case 2:
                Strat.Instance.mousterHP = 380;
                Strat.Instance.backgroundImage = 1;
                PlayerPrefs.SetInt("backgroundImage", Strat.Instance.backgroundImage);
                break;
            case 3:
                Strat.Instance.mousterHP = 530;
                Strat.Instance.backgroundImage = 1;
                PlayerPrefs.SetInt("backgroundImage", Strat.Instance.backgroundImage);
                break;
            case 4:
                Strat.Instance.mousterHP = 760;
                Strat.Instance.backgroundImage = 1;
                PlayerPrefs.SetInt("backgroundImage", Strat.Instance.backgroundImage);
                break;
            case 5:
                Strat.Instance.mousterHP = 1100;
                Strat.Instance.backgroundImage = 1;
                PlayerPrefs.SetInt("backgroundImage", Strat.Instance.backgroundImage);
                break;
            case 6:
                Strat.Instance.mousterHP = 1500;
                Strat.Instance.backgroundImage = 1;
                PlayerPrefs.SetInt("backgroundImage", Strat.Instance.backgroundImage);
                break;
            case 7:
                Strat.Instance.mousterHP = 2100;
                Strat.Instance.backgroundImage = 2;
                PlayerPrefs.SetInt("backgroundImage", Strat.Instance.backgroundImage);
                break;
            case 8:
                Strat.Instance.mousterHP = 2700;
                Strat.Instance.backgroundImage = 2;
                PlayerPrefs.SetInt("backgroundImage", Strat.Instance.backgroundImage);
                break;
            case 9:
                Strat.Instance.mousterHP = 3500;
                Strat.Instance.backgroundImage = 2;
                PlayerPrefs.SetInt("backgroundImage", Strat.Instance.backgroundImage);
                break;
            case 10:
                Strat.Instance.mousterHP = 4400;
                Strat.Instance.backgroundImage = 2;
                PlayerPrefs.SetInt("backgroundImage", Strat.Instance.backgroundImage);
                break;
            case 11:
                Strat.Instance.mousterHP = 5400;
                Strat.Instance.backgroundImage = 2;
                PlayerPrefs.SetInt("backgroundImage", Strat.Instance.backgroundImage);
                break;
            case 12:
                Strat.Instance.mousterHP = 6600;
                Strat.Instance.backgroundImage = 2;
                PlayerPrefs.SetInt("backgroundImage", Strat.Instance.backgroundImage);
                break;
            case 13:
                Strat.Instance.mousterHP = 8000;
                Strat.Instance.backgroundImage = 3;
                PlayerPrefs.SetInt("backgroundImage", Strat.Instance.backgroundImage);
                break;
            case 14:
                Strat.Instance.mousterHP = 9500;
                Strat.Instance.backgroundImage = 3;
                PlayerPrefs.SetInt("backgroundImage", Strat.Instance.backgroundImage);
                break;
            case 15:
                Strat.Instance.mousterHP = 11000;
                Strat.Instance.backgroundImage = 3;
                PlayerPrefs.SetInt("backgroundImage", Strat.Instance.backgroundImage);
                break;
            case 16:
                Strat.Instance.mousterHP = 13000;
                Strat.Instance.backgroundImage = 3;
                PlayerPrefs.SetInt("backgroundImage", Strat.Instance.backgroundImage);
                break;
            case 17:
                Strat.Instance.mousterHP = 15000;
                Strat.Instance.backgroundImage = 3;
                PlayerPrefs.SetInt("backgroundImage", Strat.Instance.backgroundImage);
                break;
            case 18:
                Strat.Instance.mousterHP = 18000;
                Strat.Instance.backgroundImage = 3;
                PlayerPrefs.SetInt("backgroundImage", Strat.Instance.backgroundImage);
                break;
            case 19:
                Strat.Instance.mousterHP = 20000;
                Strat.Instance.backgroundImage = 4;
                PlayerPrefs.SetInt("backgroundImage", Strat.Instance.backgroundImage);
                break;
            case 20:
                Strat.Instance.mousterHP = 23000;
                Strat.Instance.backgroundImage = 4;
                PlayerPrefs.SetInt("backgroundImage", Strat.Instance.backgroundImage);
                break;
            case 21:
                Strat.Instance.mousterHP = 26000;
                Strat.Instance.backgroundImage = 4;
                PlayerPrefs.SetInt("backgroundImage", Strat.Instance.backgroundImage);
                break;
            case 22:
                Strat.Instance.mousterHP = 29000;
                Strat.Instance.backgroundImage = 4;
                PlayerPrefs.SetInt("backgroundImage", Strat.Instance.backgroundImage);
                break;
            case 23:
                Strat.Instance.mousterHP = 32000;
                Strat.Instance.backgroundImage = 4;
                PlayerPrefs.SetInt("backgroundImage", Strat.Instance.backgroundImage);
                break;
            case 24:
                Strat.Instance.mousterHP = 36000;
                Strat.Instance.backgroundImage = 4;
                PlayerPrefs.SetInt("backgroundImage", Strat.Instance.backgroundImage);
                break;
            case 25:
                Strat.Instance.mousterHP = 40000;
                Strat.Instance.backgroundImage = 5;
                PlayerPrefs.SetInt("backgroundImage", Strat.Instance.backgroundImage);
                break;
            case 26:
                Strat.Instance.mousterHP = 44000;
                Strat.Instance.backgroundImage = 5;
                PlayerPrefs.SetInt("backgroundImage", Strat.Instance.backgroundImage);
                break;
            case 27:
                Strat.Instance.mousterHP = 49000;
                Strat.Instance.backgroundImage = 5;
                PlayerPrefs.SetInt("backgroundImage", Strat.Instance.backgroundImage);
                break;
            case 28:
                Strat.Instance.mousterHP = 54000;
                Strat.Instance.backgroundImage = 5;
                PlayerPrefs.SetInt("backgroundImage", Strat.Instance.backgroundImage);
                break;
            case 29:
                Strat.Instance.mousterHP = 59000;
                Strat.Instance.backgroundImage = 5;
                PlayerPrefs.SetInt("backgroundImage", Strat.Instance.backgroundImage);
                break;
            case 30:
                Strat.Instance.mousterHP = 65000;
                Strat.Instance.backgroundImage = 5;
                PlayerPrefs.SetInt("backgroundImage", Strat.Instance.backgroundImage);
                break;
            case 31:
                Strat.Instance.mousterHP = 70000;
                Strat.Instance.backgroundImage = 6;
                PlayerPrefs.SetInt("backgroundImage", Strat.Instance.backgroundImage);
                break;
            case 32:
                Strat.Instance.mousterHP = 76000;
                Strat.Instance.backgroundImage = 6;
                PlayerPrefs.SetInt("backgroundImage", Strat.Instance.backgroundImage);
                break;
            case 33:
                Strat.Instance.mousterHP = 83000;
                Strat.Instance.backgroundImage = 6;
                PlayerPrefs.SetInt("backgroundImage", Strat.Instance.backgroundImage);
                break;
            case 34:
                Strat.Instance.mousterHP = 90000;
                Strat.Instance.backgroundImage = 6;
                PlayerPrefs.SetInt("backgroundImage", Strat.Instance.backgroundImage);
                break;
            case 35:
                Strat.Instance.mousterHP = 97000;
                Strat.Instance.backgroundImage = 6;
                PlayerPrefs.SetInt("backgroundImage", Strat.Instance.backgroundImage);
                break;
            case 36:
                Strat.Instance.mousterHP = 105000;
                Strat.Instance.backgroundImage = 6;
                PlayerPrefs.SetInt("backgroundImage", Strat.Instance.backgroundImage);
                break;
        }
        SceneManager.LoadScene(4);
    }

    private void Update()
    {
        // The red hit flash fades toward clear by 1% of the remaining gap each frame, so the speed
        // depends on frame rate; Color32 drops the fraction at each step, so the alpha reaches zero.
        if(playerHit.color.a > 0)
        playerHit.color = Color32.Lerp(playerHit.color, new Color32(255, 0, 0, 0), 0.01f);
        // All HUD work below stops once a result has set end; the hit flash above still fades.
        if (!end)
        {
           
            // The hit image shows whenever HitCount is 10 or more and hides again once it drops
            // below.
            if (HitCount >=10)
            {
                hitImage.SetActive(true);
            }
            else
            {
                hitImage.SetActive(false);
            }
          
            ShowHP();
            timeTextShow();
            HPTextShow();
            //游戏结束

            winOrLose();
        } 
    }

    private void ShowHP()
    {
        // Hit points are clamped at zero so bars and texts never show a negative value, and
        // winOrLose still sees the clamped 0. For example, monsterHP 150 of 300 fills the bar to
        // 0.5.
        if (monsterHP <= 0)
        {
            monsterHP = 0;            
        }
        if (playerHP <= 0)
        {
            playerHP = 0;
        }
        MonsterHPImage.fillAmount = monsterHP / monsterHPMax;
        PlayerHPImage.fillAmount = playerHP / playerHPMax;
    }

    private void timeTextShow()
    {
        time += Time.deltaTime;
        // Only whole seconds are taken off: when time reaches 1.03, the countdown drops by
        // (int)1.03 = 1 and the 0.03 left over is lost when time resets. Nothing is subtracted
        // once countdownTime reaches 0.
        if (time>=1 && countdownTime>0)
        {
            countdownTime = countdownTime - (int)time;
            time = 0;
            timeText.text = "time:" + countdownTime+"s";
        }
    }

    private void HPTextShow()
    {
        // The floats use default formatting, so the text reads like "150/300".
        monsterHPText.text = monsterHP + "/" + monsterHPMax;
        playerHPText.text = playerHP + "/" + playerHPMax;
        hitText.text = "HIT+" + HitCount + "!";
    }

    private void winOrLose() {
        // The three checks run in the order timeout, player death, monster death. The first to
        // fire activates Panel, and the Panel test makes the later ones skip, so if the player and
        // the monster both reach 0 in one frame, the defeat is shown.
        if (countdownTime <= 0 && Panel.activeInHierarchy == false)
        {
            MusicManager.Instance.Play("Lose");
            // end is set in the same frame as the panel, so Update stops calling this method from
            // the next frame on.
            end = true;

            Panel.SetActive(true);
            defeatPanel.SetActive(true);
             // A defeat costs gold equal to the level number, floored at zero: at level 5, gold 3
             // becomes 0 and gold 10 becomes 5.
             if (Strat.Instance.gold >= Strat.Instance.leven)
            {
                Strat.Instance.gold -= Strat.Instance.leven;
                PlayerPrefs.SetInt("gold", Strat.Instance.gold);
            }
            else
            {
                Strat.Instance.gold = 0;
                PlayerPrefs.SetInt("gold", Strat.Instance.gold);
            }
        }
        //战斗失败，玩家生命为0，显示窗口
        if (playerHP <= 0 && Panel.activeInHierarchy == false)
        {
            MusicManager.Instance.Play("Lose");
            end = true;

            Panel.SetActive(true);
            defeatPanel.SetActive(true);
           if ( Strat.Instance.gold>= Strat.Instance.leven)
            {
                Strat.Instance.gold -= Strat.Instance.leven;
                PlayerPrefs.SetInt("gold", Strat.Instance.gold);
            }
            else
            {
                Strat.Instance.gold = 0;
                PlayerPrefs.SetInt("gold", Strat.Instance.gold);
            }
        }
        //战斗胜利，怪物生命为0，显示窗口
        if (monsterHP <= 0 && Panel.activeInHierarchy == false)
        {
            MusicManager.Instance.Play("Win");
            Panel.SetActive(true);
            victoryPanel.SetActive(true);
            
            // A victory pays gold equal to the level number (13 at level 13), shows that amount in
            // victoryText, and sets isWin so the result buttons can unlock the next level.
            Strat.Instance.gold += Strat.Instance.leven;
            PlayerPrefs.SetInt("gold", Strat.Instance.gold);
            victoryText.text = "金币+"+Strat.Instance.leven;
            isWin = true;
            end = true;
        }
    }

    public void SetShare()
    {
    }
}
