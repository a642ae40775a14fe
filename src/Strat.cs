/*
 * Holds player progress, stats, gold and per-slot knife, forging and store values in one
 * persistent object reached through Strat.Instance. Awake publishes the instance. Start then keeps
 * the object across scene loads and fills the fields from PlayerPrefs, so other code sees saved
 * values only after Start has run. Writing the values back is left to other code.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class  Strat : MonoBehaviour
{
    /// <summary>
    /// Assigned in every Awake, so a later Strat object replaces the earlier one as Instance.
    /// </summary>
    private static Strat instance;
    public int isNovice;   //判断是否过新手引导，0没过
    public int isstore;   //判断是否进入商店，0刚进入
    public int novice;   //小手点击次数
    public int leven;    //用来计数，能控制有多少局，1表示已经玩了一局，开始循环
    public int levenMix;   //玩了几局
    public int backgroundImage;
    public float playerHP;
    public float playerAttack;
    public float mousterHP;
    public int gold = 0;     //金币数量

    public int knifeTexture;  //用来保存刀的纹理
    /// <summary>
    /// Per-slot values; the defaults in Start give slot 1 a 1 and slots 2 to 7 a 0, the same
    /// pattern used for the Forgingknife and Storeknife groups.
    /// </summary>
    public int knife_1;
    public int knife_2;
    public int knife_3;
    public int knife_4;
    public int knife_5;
    public int knife_6;
    public int knife_7;

    public int Forgingknife_1;
    public int Forgingknife_2;
    public int Forgingknife_3;
    public int Forgingknife_4;
    public int Forgingknife_5;
    public int Forgingknife_6;
    public int Forgingknife_7;

    public float playerHPKnife;
    public float playerAttackKnife;

    public int Storeknife_1;
    public int Storeknife_2;
    public int Storeknife_3;
    public int Storeknife_4;
    public int Storeknife_5;
    public int Storeknife_6;
    public int Storeknife_7;

    public int Forgingknife;   //用来判断是否只有刀子1



    //20211111增加
    public int denglu;   //用来判断是否为新手

    public int denglu_1; //检查是否新手期
    public int circle;  //防止耗费金币
    public int circle_1;

    /// <summary>
    /// Returns null until some Strat has run Awake.
    /// </summary>
    public static Strat Instance
    {
        get
        {
            return instance;
        }

    }
    private void Awake()
    {
        instance = GetComponent<Strat>();
    }
    void Start()
    {
        // Keeps this object, and with it the loaded values, alive when scenes change.
        DontDestroyOnLoad(this.gameObject);

        // Each GetInt or GetFloat returns its second argument when the key is absent, so a fresh
        // install starts with playerHP 50, playerAttack 5 and gold 0.
        levenMix = PlayerPrefs.GetInt("levenMix", 1);
        leven = PlayerPrefs.GetInt("leven", 1);
        backgroundImage = PlayerPrefs.GetInt("backgroundImage", 1);

        playerHP = PlayerPrefs.GetFloat("playerHP", 50);
        playerAttack = PlayerPrefs.GetFloat("playerAttack", 5);
        gold = PlayerPrefs.GetInt("gold", 0);
        knifeTexture = PlayerPrefs.GetInt("knifeTexture", 0);
        knife_1 = PlayerPrefs.GetInt("knife_1", 1);
        knife_2 = PlayerPrefs.GetInt("knife_2", 0);
        knife_3 = PlayerPrefs.GetInt("knife_3", 0);
        knife_4 = PlayerPrefs.GetInt("knife_4", 0);
        knife_5 = PlayerPrefs.GetInt("knife_5", 0);
        knife_6 = PlayerPrefs.GetInt("knife_6", 0);
        knife_7 = PlayerPrefs.GetInt("knife_7", 0);

        Forgingknife_1 = PlayerPrefs.GetInt("Forgingknife_1", 1);
        Forgingknife_2 = PlayerPrefs.GetInt("Forgingknife_2", 0);
        Forgingknife_3 = PlayerPrefs.GetInt("Forgingknife_3", 0);
        Forgingknife_4 = PlayerPrefs.GetInt("Forgingknife_4", 0);
        Forgingknife_5 = PlayerPrefs.GetInt("Forgingknife_5", 0);
        Forgingknife_6 = PlayerPrefs.GetInt("Forgingknife_6", 0);
        Forgingknife_7 = PlayerPrefs.GetInt("Forgingknife_7", 0);

        Storeknife_1 = PlayerPrefs.GetInt("Storeknife_1", 1);
        Storeknife_2 = PlayerPrefs.GetInt("Storeknife_2", 0);
        Storeknife_3 = PlayerPrefs.GetInt("Storeknife_3", 0);
        Storeknife_4 = PlayerPrefs.GetInt("Storeknife_4", 0);
        Storeknife_5 = PlayerPrefs.GetInt("Storeknife_5", 0);
        Storeknife_6 = PlayerPrefs.GetInt("Storeknife_6", 0);
        Storeknife_7 = PlayerPrefs.GetInt("Storeknife_7", 0);

        // The knife versions of HP and attack default to the same 50 and 5 as the base stats.
        playerHPKnife = PlayerPrefs.GetFloat("playerHPKnife", 50);
        playerAttackKnife = PlayerPrefs.GetFloat("playerAttackKnife", 5);

        Forgingknife = PlayerPrefs.GetInt("Forgingknife", 1);






        // isNovice, isstore, denglu and mousterHP are not loaded here and keep their Inspector or
        // initializer values.
        novice = PlayerPrefs.GetInt("novice", 0);


        denglu_1 = PlayerPrefs.GetInt("denglu_1", 0);
        circle = PlayerPrefs.GetInt("circle", 0);
        circle_1 = PlayerPrefs.GetInt("circle_1", 0);
    }
}
