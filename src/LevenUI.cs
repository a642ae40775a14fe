/*
 * Drives a Unity menu scene that has three browsers over the same seven knife textures and a
 * six-page level selector. All of them read and write shared state on Strat.Instance and copy many
 * changes into PlayerPrefs. The equip browser (leftButton/rightButton) equips owned knives through
 * leftOrRight, which sets HP and attack to the base stat plus 100 per texture index. The store
 * browser checks purchase and price through StoreSwitch and StoreLeftOrRightBut, and
 * StoreBuyButton marks a model bought and unlocks it for the forge, whose browser
 * ForgingLeftOrRightButton gates before scene 3 can be loaded. Start wires every button and
 * restores the saved knife and level page, the play button sets monster HP and background from
 * levenMix before loading scene 4, and Update refreshes the gold and stat labels every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
/// <summary>
/// Strat.Instance must exist before Start runs, because every handler here reads and writes it
/// directly.
/// </summary>
public class LevenUI : MonoBehaviour
{
    /// <summary>
    /// The listeners added in Start only recolor the gold counter: black when stroeBut is pressed,
    /// white when outStroeBut is pressed.
    /// </summary>
    public Button stroeBut;
    public Button outStroeBut;

    /// <summary>
    /// Rewritten every frame by Update with the stat bonus of the model currently under the store
    /// browser.
    /// </summary>
    public Text stroeText;

    /// <summary>
    /// Shown by Start only when denglu is 0 and denglu_1 is 1. Start then sets both flags to 1, so
    /// the panel stays hidden while they remain 1.
    /// </summary>
    public GameObject dengLu;

    /// <summary>
    /// Activated in Start when isstore is 1 and hidden when it is 0. Any other value leaves its
    /// active state as the scene set it.
    /// </summary>
    public GameObject ForgingPanel;
    public Button play;

    /// <summary>
    /// hp and att are refreshed every frame from the knife-adjusted stats. HPText and
    /// AttackPowerText are rewritten only by Start, the upgrade buttons and leftOrRight.
    /// </summary>
    public Text hp;
    public Text att;
    /// <summary>
    /// Each press spends 1 gold to raise a base stat and its knife-adjusted copy by 1.
    /// </summary>
    public Button HPJia;
    public Button attackJia;

    /// <summary>
    /// Shows the gold count, refreshed every frame. Its color is toggled by the two store buttons.
    /// </summary>
    public Text glod;
    /// <summary>
    /// Leven_1 to Leven_6 each have isSwitch set to true by LevenleftButton and LevenrightButton on
    /// every page change.
    /// </summary>
    public Leven_1 leven_1;
    public Leven_2 leven_2;
    public Leven_3 leven_3;
    public Leven_4 leven_4;
    public Leven_5 leven_5;
    public Leven_6 leven_6;
    /// <summary>
    /// Shared by the equip, forge and store browsers, and each of them indexes it from 0 to 6, so
    /// it needs at least seven entries.
    /// </summary>
    public Texture[] knifeTextures;
    public RawImage knifeRaw;
    public Button leftBut;
    public Button rightBut;
    /// <summary>
    /// Shown when the equip browser lands on a knife whose knife flag is 0. It is hidden again by
    /// leftOrRight when an owned knife is equipped.
    /// </summary>
    public GameObject knifeText;
    public Text HPText;
    public Text AttackPowerText;
    /// <summary>
    /// Index of the knife shown in the equip browser, from 0 to 6. It starts at the saved
    /// Strat.Instance.knifeTexture, and index i is checked against flag knife_(i+1).
    /// </summary>
    private int textureIndex = 0;

    /// <summary>
    /// Forge browser controls. The arrows move ForgingtextureIndex, ForgingknifeText shows the
    /// forged or not-bought status, and ForgingBut is enabled only for a model that can be forged.
    /// </summary>
    public Button ForgingleftBut;
    public Button ForgingrightBut;
    public Button ForgingBut;
    public Text ForgingknifeText;
    public RawImage ForgingknifeRaw;
    /// <summary>
    /// Index of the model shown in the forge browser, from 0 to 6. It starts at 0 and is saved as
    /// Forgingknife only when leftOrRightForging runs for it.
    /// </summary>
    private int ForgingtextureIndex = 0;

    public RawImage StoreknifeRaw;
    public Button StoreleftBut;
    public Button StorerightBut;
    public Button StoreBuyBut;
    public Text StoreText;
    /// <summary>
    /// Index of the model in the store browser, from 0 to 6. Model i costs i*50 gold and maps to
    /// the flags Storeknife_(i+1) and Forgingknife_(i+1).
    /// </summary>
    private int StoretextureIndex = 0;

    /// <summary>
    /// The level page arrows change only the displayed page and backgroundImage. They do not touch
    /// levenMix, which the play button reads.
    /// </summary>
    public Button LevenleftBut;
    public Button LevenrightBut;
    /// <summary>
    /// A 1-based level page from 1 to 6 that matches Strat.Instance.backgroundImage. The sprite
    /// shown is LevenImage[LevenimageIndex - 1].
    /// </summary>
    private int LevenimageIndex = 0;
    public Image LevenPanel;
    public Sprite[] LevenImage;

    /// <summary>
    /// Shows the page as "n/6", for example "3/6" on the third page.
    /// </summary>
    public Text LevenText;

    /// <summary>
    /// Order matters here. The login flags are checked before they are forced to 1, and
    /// textureIndex is loaded from the saved knife before the stat bonus below is computed from it.
    /// </summary>
    void Start()
    {
        // The panel appears only while denglu is still 0 and denglu_1 is already 1. Only denglu_1
        // is written to PlayerPrefs below, so denglu stays in memory only.
        if (Strat.Instance.denglu == 0 && Strat.Instance.denglu_1 == 1)
        {
            dengLu.SetActive(true);
        }
        Strat.Instance.denglu = 1;
        Strat.Instance.denglu_1 = 1;
        PlayerPrefs.SetInt("denglu_1", 1);
        stroeBut.onClick.AddListener(() =>
        {
            glod.color = Color.black;
        });
        outStroeBut.onClick.AddListener(() =>
        {
            glod.color = Color.white;
        });

        // These are two separate ifs, so a value other than 0 or 1 leaves the panel's active state
        // unchanged.
        if (Strat.Instance.isstore == 0)
        {
            ForgingPanel.SetActive(false);
        }
        if (Strat.Instance.isstore == 1)
        {
            ForgingPanel.SetActive(true);
        }


        // backgroundImage is 1-based, so page 1 uses LevenImage[0]. The saved value must be
        // between 1 and the sprite count for this lookup to stay in range.
        LevenimageIndex = Strat.Instance.backgroundImage;
        LevenPanel.sprite = LevenImage[LevenimageIndex - 1];

        // The equip browser opens on the saved knife, so knifeTexture must be a valid index into
        // knifeTextures.
        textureIndex = Strat.Instance.knifeTexture;
        knifeRaw.texture = knifeTextures[textureIndex];

        LevenText.text = LevenimageIndex + "/6";


        leftBut.onClick.AddListener(leftButton);
        rightBut.onClick.AddListener(rightButton);

        ForgingleftBut.onClick.AddListener(ForgingleftButton);
        ForgingrightBut.onClick.AddListener(ForgingrightButton);

        StoreleftBut.onClick.AddListener(StoreleftButton);
        StorerightBut.onClick.AddListener(StorerightButton);

        // The knife-adjusted stats are the base stat plus 100 per knife index, so base HP 500 with
        // knife 2 gives 700. leftOrRight uses the same formula, so both places agree.
        Strat.Instance.playerHPKnife = Strat.Instance.playerHP+textureIndex * 100;
        PlayerPrefs.SetFloat("playerHPKnife",Strat.Instance.playerHPKnife);
        Strat.Instance.playerAttackKnife = Strat.Instance.playerAttack + textureIndex * 100;
        PlayerPrefs.SetFloat("playerAttackKnife", Strat.Instance.playerAttackKnife);    
        HPText.text = "生命\n" + Strat.Instance.playerHPKnife;
        AttackPowerText.text = "攻击力\n" +Strat.Instance.playerAttackKnife;

        ForgingBut.onClick.AddListener(ForgingButton);

        StoreBuyBut.onClick.AddListener(StoreBuyButton);

        LevenleftBut.onClick.AddListener(LevenleftButton);
        LevenrightBut.onClick.AddListener(LevenrightButton);

        // Each upgrade raises both the base value and the knife-adjusted value by 1, so a later
        // leftOrRight recomputation keeps it. With base HP 500 and knife 2, one press gives 501
        // and 701.
        HPJia.onClick.AddListener(() =>
        {
            // With no gold the press does nothing. Gold is saved before the stats.
            if (Strat.Instance.gold >= 1)
            {
                Strat.Instance.gold -= 1;
                PlayerPrefs.SetInt("gold", Strat.Instance.gold);
                Strat.Instance.playerHP += 1;
                Strat.Instance.playerHPKnife += 1;
                PlayerPrefs.SetFloat("playerHP",Strat.Instance.playerHP);
                PlayerPrefs.SetFloat("playerHPKnife", Strat.Instance.playerHPKnife);
                HPText.text = "生命\n" + Strat.Instance.playerHPKnife;
            }
        });
        attackJia.onClick.AddListener(() =>
        {
            if (Strat.Instance.gold >= 1)
            {
                Strat.Instance.gold -= 1;
                PlayerPrefs.SetInt("gold", Strat.Instance.gold);
                Strat.Instance.playerAttack += 1;
                Strat.Instance.playerAttackKnife += 1;
                PlayerPrefs.SetFloat("playerAttack",Strat.Instance.playerAttack);
                PlayerPrefs.SetFloat("playerAttackKnife", Strat.Instance.playerAttackKnife);
                AttackPowerText.text = "攻击力\n" + Strat.Instance.playerAttackKnife;
            }
        });

        // Play copies levenMix into leven, then sets monster HP and the background page from it
        // before loading scene 4 by build index. Only leven and backgroundImage are saved;
        // mousterHP is kept only on Strat.Instance.
        play.onClick.AddListener(() =>
        {
            Strat.Instance.leven = Strat.Instance.levenMix;
            PlayerPrefs.SetInt("leven",Strat.Instance.leven); 
            // Levels come in bands of six per background: 1–6 use page 1, 7–12 page 2, and so on
            // up to 31–36 on page 6. For example, level 8 sets mousterHP to 2700 and page 2. A
            // levenMix outside 1 to 36 matches no case, so mousterHP and backgroundImage keep
            // their previous values.
            switch (Strat.Instance.levenMix)
            {
                case 1:
                    Strat.Instance.mousterHP = 300;
                    Strat.Instance.backgroundImage = 1;
                    PlayerPrefs.SetInt("backgroundImage",Strat.Instance.backgroundImage);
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
            // The scene loads after the switch, so scene 4 sees the new mousterHP and
            // backgroundImage. Any page chosen with the level arrows is replaced here by the page
            // tied to levenMix.
            SceneManager.LoadScene(4);
        });
    }

    /// <summary>
    /// Runs every frame to copy gold and the knife-adjusted stats into their labels. This way,
    /// changes made anywhere on Strat.Instance appear without explicit refresh calls.
    /// </summary>
    void Update()
    {
        glod.text = " X " + Strat.Instance.gold;
        hp.text = Strat.Instance.playerHPKnife + "";
        att.text = Strat.Instance.playerAttackKnife + "";

        // The store label shows a bonus of 100 per index, matching leftOrRight: model 3 shows
        // +300. Model 0 would show +0 by that formula, so it shows +1 instead.
        if (StoretextureIndex!=0)
        {
            stroeText.text = "攻击力+" + StoretextureIndex * 100 + "\n生命值+" + StoretextureIndex * 100;
        }
        else
        {
            stroeText.text = "攻击力+" + 1 + "\n生命值+" + 1;
        }
    }


    /// <summary>
    /// Steps the level page down and stops at 1. The index and label change first, then the switch
    /// picks the sprite and saves backgroundImage.
    /// </summary>
    void LevenleftButton()
    {
        if (LevenimageIndex <= 1)
        {
            return;
        }
        LevenimageIndex--;
        LevenText.text = LevenimageIndex + "/6";
        // Every Leven component is flagged on each page change, not only the one for the new page.
        leven_1.isSwitch = true;
        leven_2.isSwitch = true;
        leven_3.isSwitch = true;
        leven_4.isSwitch = true;
        leven_5.isSwitch = true;
        leven_6.isSwitch = true;
        // Page n shows LevenImage[n - 1] and saves backgroundImage = n. For example, moving from
        // page 3 to 2 shows LevenImage[1] and saves 2.
        switch (LevenimageIndex)
        {
            case 1:
                LevenPanel.sprite = LevenImage[0];
                Strat.Instance.backgroundImage = 1;
                PlayerPrefs.SetInt("backgroundImage", Strat.Instance.backgroundImage);
                break;
            case 2:
                LevenPanel.sprite = LevenImage[1];
                Strat.Instance.backgroundImage = 2;
                PlayerPrefs.SetInt("backgroundImage", Strat.Instance.backgroundImage);
                break;
            case 3:
                LevenPanel.sprite = LevenImage[2];
                Strat.Instance.backgroundImage = 3;
                PlayerPrefs.SetInt("backgroundImage", Strat.Instance.backgroundImage);
                break;
            case 4:
                LevenPanel.sprite = LevenImage[3];
                Strat.Instance.backgroundImage = 4;
                PlayerPrefs.SetInt("backgroundImage", Strat.Instance.backgroundImage);
                break;
            case 5:
                LevenPanel.sprite = LevenImage[4];
                Strat.Instance.backgroundImage = 5;
                PlayerPrefs.SetInt("backgroundImage", Strat.Instance.backgroundImage);
                break;
            case 6:
                LevenPanel.sprite = LevenImage[5];
                Strat.Instance.backgroundImage = 6;
                PlayerPrefs.SetInt("backgroundImage", Strat.Instance.backgroundImage);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The same as LevenleftButton but stepping up and stopping at 6. At page 6 the press returns
    /// before any flag is set or anything is saved.
    /// </summary>
    void LevenrightButton()
    {
        if (LevenimageIndex >= 6)
        {
            return;
        }
        LevenimageIndex++;
        LevenText.text = LevenimageIndex +"/6";
        leven_1.isSwitch = true;
        leven_2.isSwitch = true;
        leven_3.isSwitch = true;
        leven_4.isSwitch = true;
        leven_5.isSwitch = true;
        leven_6.isSwitch = true;
        // Uses the same page-to-sprite mapping as LevenleftButton: page 4 shows LevenImage[3] and
        // saves backgroundImage 4.
        switch (LevenimageIndex)
        {
            case 1:
                LevenPanel.sprite = LevenImage[0];
                Strat.Instance.backgroundImage = 1;
                PlayerPrefs.SetInt("backgroundImage", Strat.Instance.backgroundImage);
                break;
            case 2:
                LevenPanel.sprite = LevenImage[1];
                Strat.Instance.backgroundImage = 2;
                PlayerPrefs.SetInt("backgroundImage", Strat.Instance.backgroundImage);
                break;
            case 3:
                LevenPanel.sprite = LevenImage[2];
                Strat.Instance.backgroundImage = 3;
                PlayerPrefs.SetInt("backgroundImage", Strat.Instance.backgroundImage);
                break;
            case 4:
                LevenPanel.sprite = LevenImage[3];
                Strat.Instance.backgroundImage = 4;
                PlayerPrefs.SetInt("backgroundImage", Strat.Instance.backgroundImage);
                break;
            case 5:
                LevenPanel.sprite = LevenImage[4];
                Strat.Instance.backgroundImage = 5;
                PlayerPrefs.SetInt("backgroundImage", Strat.Instance.backgroundImage);
                break;
            case 6:
                LevenPanel.sprite = LevenImage[5];
                Strat.Instance.backgroundImage = 6;
                PlayerPrefs.SetInt("backgroundImage", Strat.Instance.backgroundImage);
                break;
            default:
                break;
        }
    }




    /// <summary>
    /// Scene 3 is loaded by build index. The forge button is only interactable after the checks in
    /// ForgingLeftOrRightButton or a purchase enable it.
    /// </summary>
    void ForgingButton()
    {
       SceneManager.LoadScene(3);
    }

    /// <summary>
    /// Buys the model under the store browser. Model i sets Storeknife_(i+1) and Forgingknife_(i+1)
    /// to 1, saves both, shows the bought label and disables the button. It does not check gold
    /// itself; it relies on StoreLeftOrRightBut having left the button interactable only when gold
    /// covers the price.
    /// </summary>
    void StoreBuyButton()
    {
        switch (StoretextureIndex)
        {
            // Model 0 sets the same flags as the others but takes no gold.
            case 0:
                Strat.Instance.Storeknife_1 = 1;
                PlayerPrefs.SetInt("Storeknife_1", Strat.Instance.Storeknife_1);
                StoreText.text = "已购买模型";
                StoreBuyBut.interactable = false;
                Strat.Instance.Forgingknife_1 = 1;
                PlayerPrefs.SetInt("Forgingknife_1", Strat.Instance.Forgingknife_1);
                // If the forge browser already shows the model just bought, leftOrRightForging
                // enables forging at once instead of waiting for a forge arrow press.
                if (ForgingtextureIndex == 0)
                {
                    leftOrRightForging();
                }
                break;
            case 1:
                Strat.Instance.Storeknife_2 = 1;
                PlayerPrefs.SetInt("Storeknife_2", Strat.Instance.Storeknife_2);
                StoreText.text = "已购买模型";
                StoreBuyBut.interactable = false;
                Strat.Instance.Forgingknife_2 = 1;
                PlayerPrefs.SetInt("Forgingknife_2", Strat.Instance.Forgingknife_2);
                // The price is index times 50, so model 1 costs 50 gold and model 6 costs 300. The
                // new total is saved right away.
                Strat.Instance.gold -= StoretextureIndex * 50;
                PlayerPrefs.SetInt("gold", Strat.Instance.gold);
                if (ForgingtextureIndex == 1)
                {
                    leftOrRightForging();
                }
                break;
            case 2:
                Strat.Instance.Storeknife_3 = 1;
                PlayerPrefs.SetInt("Storeknife_3", Strat.Instance.Storeknife_3);
                StoreText.text = "已购买模型";
                StoreBuyBut.interactable = false;
                Strat.Instance.Forgingknife_3 = 1;
                PlayerPrefs.SetInt("Forgingknife_3", Strat.Instance.Forgingknife_3);
                Strat.Instance.gold -= StoretextureIndex * 50;
                PlayerPrefs.SetInt("gold", Strat.Instance.gold);
                if (ForgingtextureIndex == 2)
                {
                    leftOrRightForging();
                }
                break;
            case 3:
                Strat.Instance.Storeknife_4 = 1;
                PlayerPrefs.SetInt("Storeknife_4", Strat.Instance.Storeknife_4);
                StoreText.text = "已购买模型";
                StoreBuyBut.interactable = false;
                Strat.Instance.Forgingknife_4 = 1;
                PlayerPrefs.SetInt("Forgingknife_4", Strat.Instance.Forgingknife_4);
                Strat.Instance.gold -= StoretextureIndex * 50;
                PlayerPrefs.SetInt("gold", Strat.Instance.gold);
                if (ForgingtextureIndex == 3)
                {
                    leftOrRightForging();
                }
                break;
            case 4:
                Strat.Instance.Storeknife_5 = 1;
                PlayerPrefs.SetInt("Storeknife_5", Strat.Instance.Storeknife_5);
                StoreText.text = "已购买模型";
                StoreBuyBut.interactable = false;
                Strat.Instance.Forgingknife_5 = 1;
                PlayerPrefs.SetInt("Forgingknife_5", Strat.Instance.Forgingknife_5);
                Strat.Instance.gold -= StoretextureIndex * 50;
                PlayerPrefs.SetInt("gold", Strat.Instance.gold);
                if (ForgingtextureIndex == 4)
                {
                    leftOrRightForging();
                }
                break;
            case 5:
                Strat.Instance.Storeknife_6 = 1;
                PlayerPrefs.SetInt("Storeknife_6", Strat.Instance.Storeknife_6);
                StoreText.text = "已购买模型";
                StoreBuyBut.interactable = false;
                Strat.Instance.Forgingknife_6 = 1;
                PlayerPrefs.SetInt("Forgingknife_6", Strat.Instance.Forgingknife_6);
                Strat.Instance.gold -= StoretextureIndex * 50;
                PlayerPrefs.SetInt("gold", Strat.Instance.gold);
                if (ForgingtextureIndex == 5)
                {
                    leftOrRightForging();
                }
                break;
            case 6:
                Strat.Instance.Storeknife_7 = 1;
                PlayerPrefs.SetInt("Storeknife_7", Strat.Instance.Storeknife_7);
                StoreText.text = "已购买模型";
                StoreBuyBut.interactable = false;
                Strat.Instance.Forgingknife_7 = 1;
                PlayerPrefs.SetInt("Forgingknife_7", Strat.Instance.Forgingknife_7);
                Strat.Instance.gold -= StoretextureIndex * 50;
                PlayerPrefs.SetInt("gold", Strat.Instance.gold);
                if (ForgingtextureIndex == 6)
                {
                    leftOrRightForging();
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Updates the buy button for the newly browsed model. A bought model (Storeknife flag 1) gets
    /// the bought label and a disabled button, and a model not yet unlocked for the forge
    /// (Forgingknife flag 0) goes through the price check. A purchase sets both flags together, so
    /// a bought model skips the price check and keeps its bought label.
    /// </summary>
    void StoreSwitch()
    {
        switch (StoretextureIndex)
        {
            case 0:
                if (Strat.Instance.Storeknife_1 == 1)
                {
                    StoreText.text = "已购买模型";
                    StoreBuyBut.interactable = false;
                }
                // This gate reads the forge flag, not the store flag. In this file both flags are
                // set together by StoreBuyButton.
                if (Strat.Instance.Forgingknife_1 == 0)
                {
                    StoreLeftOrRightBut(StoretextureIndex);
                }
                break;
            case 1:
                if (Strat.Instance.Storeknife_2 == 1)
                {
                    StoreText.text = "已购买模型";
                    StoreBuyBut.interactable = false;
                }
                if (Strat.Instance.Forgingknife_2 == 0)
                {
                    StoreLeftOrRightBut(StoretextureIndex);
                }
                break;
            case 2:
                if (Strat.Instance.Storeknife_3 == 1)
                {
                    StoreText.text = "已购买模型";
                    StoreBuyBut.interactable = false;
                }
                if (Strat.Instance.Forgingknife_3 == 0)
                {
                    StoreLeftOrRightBut(StoretextureIndex);
                }
                break;
            case 3:
                if (Strat.Instance.Storeknife_4 == 1)
                {
                    StoreText.text = "已购买模型";
                    StoreBuyBut.interactable = false;
                }
                if (Strat.Instance.Forgingknife_4 == 0)
                {
                    StoreLeftOrRightBut(StoretextureIndex);
                }
                break;
            case 4:
                if (Strat.Instance.Storeknife_5 == 1)
                {
                    StoreText.text = "已购买模型";
                    StoreBuyBut.interactable = false;
                }
                if (Strat.Instance.Forgingknife_5 == 0)
                {
                    StoreLeftOrRightBut(StoretextureIndex);
                }
                break;
            case 5:
                if (Strat.Instance.Storeknife_6 == 1)
                {
                    StoreText.text = "已购买模型";
                    StoreBuyBut.interactable = false;
                }
                if (Strat.Instance.Forgingknife_6 == 0)
                {
                    StoreLeftOrRightBut(StoretextureIndex);
                }
                break;
            case 6:
                if (Strat.Instance.Storeknife_7 == 1)
                {
                    StoreText.text = "已购买模型";
                    StoreBuyBut.interactable = false;
                }
                if (Strat.Instance.Forgingknife_7 == 0)
                {
                    StoreLeftOrRightBut(StoretextureIndex);
                }
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Steps the store browser down and stops at 0. StoreSwitch runs before the texture swap, so
    /// the label and button follow the new index and the picture updates last.
    /// </summary>
    void StoreleftButton()
    {
        if (StoretextureIndex <= 0)
        {
            return;
        }
        StoretextureIndex--;
        StoreSwitch();
        StoreknifeRaw.texture = knifeTextures[StoretextureIndex];
    }

    /// <summary>
    /// The loop only acts when i equals the index passed in, which means an index outside 0 to 6
    /// changes nothing.
    /// </summary>
    void StoreLeftOrRightBut(int storeIndex)
    {
        for (int i = 0; i <= 6; i++)
        {
            if (i == storeIndex)
            {
                // Example: model 3 costs 150, so with 120 gold the label shows the price and a
                // not-enough-gold message, and buying is disabled. With 150 gold or more the label
                // is cleared and buying is enabled. Model 0 costs 0 and passes whenever gold is
                // not negative.
                if (Strat.Instance.gold < storeIndex*50)
                {
                    StoreText.text = storeIndex * 50 + "\n金币不够\n不能购买";
                    StoreBuyBut.interactable = false;
                }
                else 
                {
                    StoreText.text = "";
                    StoreBuyBut.interactable = true;
                }
            }
        }
    }
    /// <summary>
    /// Steps the store browser up and stops at 6, then refreshes the state and picture the same way
    /// StoreleftButton does.
    /// </summary>
    void StorerightButton()
    {
        if (StoretextureIndex >= 6)
        {
            return;
        }
        StoretextureIndex++;
        StoreSwitch();
        StoreknifeRaw.texture = knifeTextures[StoretextureIndex];
    }

    /// <summary>
    /// Makes the model at ForgingtextureIndex forgeable: it hides the forge status text, enables
    /// the forge button and saves the index as Forgingknife. It reads the current index, so callers
    /// must move ForgingtextureIndex first. StoreBuyButton calls it only when the forge browser
    /// shows the model just bought.
    /// </summary>
    void leftOrRightForging()
    {
        ForgingknifeText.gameObject.SetActive(false);
        ForgingBut.interactable = true;
        Strat.Instance.Forgingknife = ForgingtextureIndex;
        PlayerPrefs.SetInt("Forgingknife", Strat.Instance.Forgingknife);
    }

    /// <summary>
    /// Sets the forge UI for the model at ForgingtextureIndex, where model i uses
    /// Forgingknife_(i+1) and knife_(i+1). Bought and already owned shows the forged label and
    /// disables forging. Bought but not owned calls leftOrRightForging, and not bought shows the
    /// not-bought label and disables forging.
    /// </summary>
    void ForgingLeftOrRightButton()
    {
        switch (ForgingtextureIndex)
        {
            case 0:
                // Flag values other than 0 or 1 match none of these ifs, so the text and button
                // stay as the previous model left them.
                if (Strat.Instance.Forgingknife_1 == 1)
                {
                    if(Strat.Instance.knife_1==1)
                    {
                        ForgingknifeText.gameObject.SetActive(true);
                        ForgingknifeText.text = "以锻造";
                        ForgingBut.interactable = false;
                    }
                    if(Strat.Instance.knife_1==0)
                    {
                        leftOrRightForging(); 
                    }
                }
                if (Strat.Instance.Forgingknife_1 == 0)
                {
                    ForgingknifeText.gameObject.SetActive(true);
                    ForgingknifeText.text = "未购买模型";
                    ForgingBut.interactable = false;
                }
                break;
            case 1:
                if (Strat.Instance.Forgingknife_2 == 1)
                {
                    if (Strat.Instance.knife_2 == 1)
                    {
                        ForgingknifeText.gameObject.SetActive(true);
                        ForgingknifeText.text = "以锻造";
                        ForgingBut.interactable = false;
                    }
                    if (Strat.Instance.knife_2 == 0)
                    {
                        leftOrRightForging();
                    }
                }
                if (Strat.Instance.Forgingknife_2 == 0)
                {
                    ForgingknifeText.gameObject.SetActive(true);
                    ForgingknifeText.text = "未购买模型";
                    ForgingBut.interactable = false;
                }
                break;
            case 2:
                if (Strat.Instance.Forgingknife_3 == 1)
                {
                    if (Strat.Instance.knife_3 == 1)
                    {
                        ForgingknifeText.gameObject.SetActive(true);
                        ForgingknifeText.text = "以锻造";
                        ForgingBut.interactable = false;
                    }
                    if (Strat.Instance.knife_3 == 0)
                    {
                        leftOrRightForging();
                    }
                }
                if (Strat.Instance.Forgingknife_3 == 0)
                {
                    ForgingknifeText.gameObject.SetActive(true);
                    ForgingknifeText.text = "未购买模型";
                    ForgingBut.interactable = false;
                }
                break;
            case 3:
                if (Strat.Instance.Forgingknife_4 == 1)
                {
                    if (Strat.Instance.knife_4 == 1)
                    {
                        ForgingknifeText.gameObject.SetActive(true);
                        ForgingknifeText.text = "以锻造";
                        ForgingBut.interactable = false;
                    }
                    if (Strat.Instance.knife_4 == 0)
                    {
                        leftOrRightForging();
                    }
                }
                if (Strat.Instance.Forgingknife_4 == 0)
                {
                    ForgingknifeText.gameObject.SetActive(true);
                    ForgingknifeText.text = "未购买模型";
                    ForgingBut.interactable = false;
                }
                break;
            case 4:
                if (Strat.Instance.Forgingknife_5 == 1)
                {
                    if (Strat.Instance.knife_5 == 1)
                    {
                        ForgingknifeText.gameObject.SetActive(true);
                        ForgingknifeText.text = "以锻造";
                        ForgingBut.interactable = false;
                    }
                    if (Strat.Instance.knife_5 == 0)
                    {
                        leftOrRightForging();
                    }
                }
                if (Strat.Instance.Forgingknife_5 == 0)
                {
                    ForgingknifeText.gameObject.SetActive(true);
                    ForgingknifeText.text = "未购买模型";
                    ForgingBut.interactable = false;
                }
                break;
            case 5:
                if (Strat.Instance.Forgingknife_6 == 1)
                {
                    if (Strat.Instance.knife_6 == 1)
                    {
                        ForgingknifeText.gameObject.SetActive(true);
                        ForgingknifeText.text = "以锻造";
                        ForgingBut.interactable = false;
                    }
                    if (Strat.Instance.knife_6 == 0)
                    {
                        leftOrRightForging();
                    }
                }
                if (Strat.Instance.Forgingknife_6 == 0)
                {
                    ForgingknifeText.gameObject.SetActive(true);
                    ForgingknifeText.text = "未购买模型";
                    ForgingBut.interactable = false;
                }
                break;
            case 6:
                if (Strat.Instance.Forgingknife_7 == 1)
                {
                    if (Strat.Instance.knife_7 == 1)
                    {
                        ForgingknifeText.gameObject.SetActive(true);
                        ForgingknifeText.text = "以锻造";
                        ForgingBut.interactable = false;
                    }
                    if (Strat.Instance.knife_7 == 0)
                    {
                        leftOrRightForging();
                    }
                }
                if (Strat.Instance.Forgingknife_7 == 0)
                {
                    ForgingknifeText.gameObject.SetActive(true);
                    ForgingknifeText.text = "未购买模型";
                    ForgingBut.interactable = false;
                }
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Steps the forge browser down and stops at 0. It updates the forge UI for the new index first
    /// and then shows that model's texture.
    /// </summary>
    void ForgingleftButton()
    {
        if (ForgingtextureIndex <= 0)
        {
            return;
        }
        ForgingtextureIndex--;
        ForgingLeftOrRightButton();
        ForgingknifeRaw.texture = knifeTextures[ForgingtextureIndex];
    }

    /// <summary>
    /// The same as ForgingleftButton but stepping up and stopping at 6.
    /// </summary>
    void ForgingrightButton()
    {
        if (ForgingtextureIndex >= 6)
        {
            return;
        }
        ForgingtextureIndex++;
        ForgingLeftOrRightButton();
        ForgingknifeRaw.texture = knifeTextures[ForgingtextureIndex];

    }

    /// <summary>
    /// Equips the knife at index knifeTexture. It hides the not-owned notice, saves the index and
    /// recomputes both knife-adjusted stats from the base stats, so switching knives never stacks
    /// bonuses. Example: base attack 50 with knife 3 gives 350, and switching to knife 1 then gives
    /// 150.
    /// </summary>
    void leftOrRight(int knifeTexture)
    {
        knifeText.SetActive(false);
        Strat.Instance.knifeTexture = knifeTexture;
        PlayerPrefs.SetInt("knifeTexture",Strat.Instance.knifeTexture);
        Strat.Instance.playerHPKnife = Strat.Instance.playerHP + knifeTexture * 100;
        PlayerPrefs.SetFloat("playerHPKnife", Strat.Instance.playerHPKnife);
        Strat.Instance.playerAttackKnife = Strat.Instance.playerAttack + knifeTexture * 100;
        PlayerPrefs.SetFloat("playerAttackKnife", Strat.Instance.playerAttackKnife);
        HPText.text = "生命\n" + Strat.Instance.playerHPKnife;
        AttackPowerText.text = "攻击力\n" + Strat.Instance.playerAttackKnife;

    }

    /// <summary>
    /// Steps the equip browser down and stops at 0. An owned knife (flag 1) is equipped through
    /// leftOrRight. An unowned knife only shows knifeText, so knifeTexture and the stats stay at
    /// the last equipped knife.
    /// </summary>
    void leftButton()
    {
        if (textureIndex <= 0)
        {
            return;
        }
        textureIndex--;
        // Index i checks flag knife_(i+1); for example, index 2 checks knife_3.
        switch (textureIndex)
        {
            case 0:
                if (Strat.Instance.knife_1 == 1)
                {
                    leftOrRight(0);
                }
                if(Strat.Instance.knife_1==0)
                {
                    knifeText.SetActive(true);
                }
               break;
            case 1:
                if (Strat.Instance.knife_2 == 1)
                {
                    leftOrRight(1);
                }
                if (Strat.Instance.knife_2 == 0)
                {
                    knifeText.SetActive(true);
                }
                break;
            case 2:
                if (Strat.Instance.knife_3 == 1)
                {
                    leftOrRight(2);
                }
                if (Strat.Instance.knife_3 == 0)
                {
                    knifeText.SetActive(true);
                }
                break;
            case 3:
                if (Strat.Instance.knife_4 == 1)
                {
                    leftOrRight(3);
                }
                if (Strat.Instance.knife_4 == 0)
                {
                    knifeText.SetActive(true);
                }
                break;
            case 4:
                if (Strat.Instance.knife_5 == 1)
                {
                    leftOrRight(4);
                }
                if (Strat.Instance.knife_5 == 0)
                {
                    knifeText.SetActive(true);
                }
                break;
            case 5:
                if (Strat.Instance.knife_6 == 1)
                {
                    leftOrRight(5);
                }
                if (Strat.Instance.knife_6 == 0)
                {
                    knifeText.SetActive(true);
                }
                break;
            case 6:
                if (Strat.Instance.knife_7 == 1)
                {
                    leftOrRight(6);
                }
                if (Strat.Instance.knife_7 == 0)
                {
                    knifeText.SetActive(true);
                }
                break;
        }
        // The picture always follows textureIndex, owned or not, so the knife on screen can differ
        // from the saved Strat.Instance.knifeTexture.
        knifeRaw.texture = knifeTextures[textureIndex];
    }

    /// <summary>
    /// The same as leftButton but stepping up and stopping at 6. After the increment the index is
    /// at least 1, and owned and unowned knives are handled the same way.
    /// </summary>
    void rightButton()
    {
        if (textureIndex >= 6)
        {
            return;
        }
        textureIndex++;
        switch (textureIndex)
        {
            case 0:
                if (Strat.Instance.knife_1 == 1)
                {
                    leftOrRight(0);
                }
                if (Strat.Instance.knife_1 == 0)
                {
                    knifeText.SetActive(true);
                }
                break;
            case 1:
                if (Strat.Instance.knife_2 == 1)
                {
                    leftOrRight(1);
                }
                if (Strat.Instance.knife_2 == 0)
                {
                    knifeText.SetActive(true);
                }
                break;
            case 2:
                if (Strat.Instance.knife_3 == 1)
                {
                    leftOrRight(2);
                }
                if (Strat.Instance.knife_3 == 0)
                {
                    knifeText.SetActive(true);
                }
                break;
            case 3:
                if (Strat.Instance.knife_4 == 1)
                {
                    leftOrRight(3);
                }
                if (Strat.Instance.knife_4 == 0)
                {
                    knifeText.SetActive(true);
                }
                break;
            case 4:
                if (Strat.Instance.knife_5 == 1)
                {
                    leftOrRight(4);
                }
                if (Strat.Instance.knife_5 == 0)
                {
                    knifeText.SetActive(true);
                }
                break;
            case 5:
                if (Strat.Instance.knife_6 == 1)
                {
                    leftOrRight(5);
                }
                if (Strat.Instance.knife_6 == 0)
                {
                    knifeText.SetActive(true);
                }
                break;
            case 6:
                if (Strat.Instance.knife_7 == 1)
                {
                    leftOrRight(6);
                }
                if (Strat.Instance.knife_7 == 0)
                {
                    knifeText.SetActive(true);
                }
                break;
        }
        // As in leftButton, the texture is set after the switch whatever the ownership result was.
        knifeRaw.texture = knifeTextures[textureIndex];

    }
}
