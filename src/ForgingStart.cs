/*
 * Runs a forging level as a chain of phases held in boolean flags and advanced from Update. First
 * comes a 60-second countdown, then a timing bar that melts the collected spheres, then a
 * hold-to-fill fire bar that pours the melt into the knife mould. A camera move to the hammering
 * spot follows, and the end panel appears once the hammered piece shows its finished stage. Each
 * phase clears its own flag and sets the next, and one time field is shared by all phases and
 * reset to 0 at every hand-off.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
public class ForgingStart : MonoBehaviour
{
    public Button homeBut;
    public Button carryOn;
    public GameObject endPanel;
    /// <summary>
    /// Indexed by Forgingknife minus one, so it needs at least six entries.
    /// </summary>
    public Texture[] kniftTexture;
    public RawImage rawImage_;
    //Map下的生成碎片的父物体
    public GameObject map;
    //生成碎片的prefab
    public GameObject[] generateKnife;
    public GameObject MeltPanel;
    /// <summary>
    /// The piece spawned on the map for this level; forgingKnife watches its fourth child to detect
    /// the finished stage.
    /// </summary>
    GameObject knife_1;

    //玩家人物模型
    public GameObject player;
    //生成剑的物体
    public GameObject knife;
    //剑的材质
    public Material knifeMater;

    /// <summary>
    /// Assigned as a whole array when the mould mesh has two material slots.
    /// </summary>
    public Material[] knifeMater_1;

    //石头地图
    public ForgingMap forgingMap;
    //相机
    public GameObject camera_;
    //勺子
    public GameObject bowl;

    //倒计时游戏时间
    public Text Countdown;
    /// <summary>
    /// Whole seconds left; set to 60 in Start and lowered once per accumulated second.
    /// </summary>
    int countdownTime;
    //倒计时结束后相机位置
    Vector3 CameraPos = new Vector3(-0.06f, -1.2f, -16.19f);
    //倒计时结束后锅的位置
    Vector3 bowlPos = new Vector3(0, 0, -14.16f);
    //倒计时结束后相机角度
    Vector3 CameraRotate = new Vector3(45.16f, 1.515f, 0);
    //融化火球后翻转锅的位置
    Vector3 bowlPos_2 = new Vector3(0, 1, 20.30f);
    //融化火球火球后翻转锅后相机位置
    Vector3 CameraPos_2 = new Vector3(0, 10.2f, 11.07f);
    //融化火球火球后翻转锅后相机角度
    Vector3 CameraRotate_2 = new Vector3(44.75f, 0, 0);

    //操作铁锤人物及相机位置(剑从碗里移出来)
    Vector3 CameraPos_1 = new Vector3(0, -2.7f, -27f);
    Vector3 CameraRotate_1 = new Vector3(36.7f, 0, 0);
    /// <summary>
    /// Where the player stands for hammering; forgingKnife also turns it to 270 degrees about Y.
    /// </summary>
    Vector3 playerPos = new Vector3(0.79f, 0.23f, -24.20f);
    //火力条
    public Image Firepower;
    //失败panel
    public GameObject Lose;
    //失败再来一次按钮
    public Button LoseBut;

    /// <summary>
    /// Shared timer for every phase: the countdown ticks, the one-second pauses before camera
    /// moves, the fire-bar hold and the final three-second wait. Each phase sets it to 0 when it
    /// hands over, so the next phase starts from zero.
    /// </summary>
    float time;
    //开始融化
    public bool isMeltSphere;
    //融化结束
    public bool isMeltEnd;
    //融化后翻转
    bool isInvertedMelt;
    //进入锻造
    public bool isCountdownStrat;
    //锻造准备
    public bool isForgingKnifePos;
    //锻造开始
    public bool isForgingKnife;
    /// <summary>
    /// Direction of the melt marker: true moves it right, false moves it left.
    /// </summary>
    bool isMeltImage;
    public GameObject meltImage;
    void Start()
    {
        //听地图上生成剑
        generateKnife_();
        //倒计时信息初始化
        countdownTime = 60;
        // Setting this here makes ForgingMap and ForgingPlayer start their countdown behaviour on
        // the first frame.
        isCountdownStrat = true;
        //失败后重新关卡
        LoseBut.onClick.AddListener(() =>
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        });

        homeBut.onClick.AddListener(() =>
        {
            SceneManager.LoadScene(2);
        });
        //通关下一关
        carryOn.onClick.AddListener(() =>
        {
            // Unlocks the next knife: finishing level n sets knife_(n+1) to 1 and stores it in
            // PlayerPrefs, so level 3 writes knife_4. Values outside 1 to 6 unlock nothing before
            // scene 2 loads.
            switch (Strat.Instance.Forgingknife)
            {
                case 1:
                    Strat.Instance.knife_2 = 1;
                    PlayerPrefs.SetInt("knife_2", Strat.Instance.knife_2);
                    break;
                case 2:
                    Strat.Instance.knife_3 = 1;
                    PlayerPrefs.SetInt("knife_3", Strat.Instance.knife_3);
                    break;
                case 3:
                    Strat.Instance.knife_4 = 1;
                    PlayerPrefs.SetInt("knife_4", Strat.Instance.knife_4);
                    break;
                case 4:
                    Strat.Instance.knife_5 = 1;
                    PlayerPrefs.SetInt("knife_5", Strat.Instance.knife_5);
                    break;
                case 5:
                    Strat.Instance.knife_6 = 1;
                    PlayerPrefs.SetInt("knife_6", Strat.Instance.knife_6);
                    break;
                case 6:
                    Strat.Instance.knife_7 = 1;
                    PlayerPrefs.SetInt("knife_7", Strat.Instance.knife_7);
                    break;
                default:
                    break;
            }
            SceneManager.LoadScene(2);
        });
    }
    void Update()
    {
        //倒计时计算
        if (isCountdownStrat)
        {
            CountdownStrat();
        }
        if (isMeltSphere)
        {
            firepowerImage();
        }
        //火球融化结束
        if (isMeltEnd)
        {
            invertedMelt();
        }
        //锻造开始
        forgingKnife();
        // Refreshed every frame, so the label keeps the last value even after its object is
        // hidden.
        Countdown.text = countdownTime + "";
    }

    void generateKnife_()
    {
        // Level n uses texture n-1, map piece generateKnife[n+5] and pour piece
        // generateKnife[n-1]; for example, level 2 uses texture 1, prefab 7 on the map and prefab
        // 1 in the mould. Any other value spawns nothing and leaves knife_1 unset.
        switch (Strat.Instance.Forgingknife)
        {
            case 1:
                //获取碎片成功后对应碎片的Texture
                rawImage_.texture = kniftTexture[0];
                //碎片用作剑生成
                knife_1 = Instantiate(generateKnife[6], map.transform);
                // Every map piece gets this same spot and a 90-degree X tilt; the pour pieces
                // below go under knife at a 270-degree tilt.
                knife_1.transform.localPosition = new Vector3(0, 0.561f, -25.049f);
                knife_1.transform.localEulerAngles = new Vector3(90, 0, 0);

                //火球碎片生成
                GameObject pourKnife_1 = Instantiate(generateKnife[0], knife.transform);
                pourKnife_1.transform.localPosition = new Vector3(0, 0.59f, 18.686f);
                pourKnife_1.transform.localEulerAngles = new Vector3(270, 0, 0);
                break;
            case 2:
                rawImage_.texture = kniftTexture[1];
                knife_1 = Instantiate(generateKnife[7], map.transform);
                knife_1.transform.localPosition = new Vector3(0, 0.561f, -25.049f);
                knife_1.transform.localEulerAngles = new Vector3(90, 0, 0);

                GameObject pourKnife_2 = Instantiate(generateKnife[1], knife.transform);
                pourKnife_2.transform.localPosition = new Vector3(0, 0.59f, 18.686f);
                pourKnife_2.transform.localEulerAngles = new Vector3(270, 0, 0);
                break;
            case 3:
                rawImage_.texture = kniftTexture[2];
                knife_1 = Instantiate(generateKnife[8], map.transform);
                knife_1.transform.localPosition = new Vector3(0, 0.561f, -25.049f);
                knife_1.transform.localEulerAngles = new Vector3(90, 0, 0);

                GameObject pourKnife_3 = Instantiate(generateKnife[2], knife.transform);
                pourKnife_3.transform.localPosition = new Vector3(0, 0.59f, 18.686f);
                pourKnife_3.transform.localEulerAngles = new Vector3(270, 0, 0);
                break;
            case 4:
                rawImage_.texture = kniftTexture[3];
                knife_1 = Instantiate(generateKnife[9], map.transform);
                knife_1.transform.localPosition = new Vector3(0, 0.561f, -25.049f);
                knife_1.transform.localEulerAngles = new Vector3(90, 0, 0);

                GameObject pourKnife_4 = Instantiate(generateKnife[3], knife.transform);
                pourKnife_4.transform.localPosition = new Vector3(0, 0.59f, 18.686f);
                pourKnife_4.transform.localEulerAngles = new Vector3(270, 0, 0);
                break;
            case 5:
                rawImage_.texture = kniftTexture[4];
                knife_1 = Instantiate(generateKnife[10], map.transform);
                knife_1.transform.localPosition = new Vector3(0, 0.561f, -25.049f);
                knife_1.transform.localEulerAngles = new Vector3(90, 0, 0);

                GameObject pourKnife_5 = Instantiate(generateKnife[4], knife.transform);
                pourKnife_5.transform.localPosition = new Vector3(0, 0.59f, 18.686f);
                pourKnife_5.transform.localEulerAngles = new Vector3(270, 0, 0);
                break;
            case 6:
                rawImage_.texture = kniftTexture[5];
                knife_1 = Instantiate(generateKnife[11], map.transform);
                knife_1.transform.localPosition = new Vector3(0, 0.561f, -25.049f);
                knife_1.transform.localEulerAngles = new Vector3(90, 0, 0);

                GameObject pourKnife_6 = Instantiate(generateKnife[5], knife.transform);
                pourKnife_6.transform.localPosition = new Vector3(0, 0.59f, 18.686f);
                pourKnife_6.transform.localEulerAngles = new Vector3(270, 0, 0);
                break;
            default:
                break;
        }
    }
    void CameraMove()
    {
        // Snaps the camera and bowl to the melt view; called at each hand-off from the countdown
        // to the melt phase.
        if (camera_.transform.position != CameraPos)
        {
            camera_.transform.position = CameraPos;
        }
        if (bowl.transform.localPosition != bowlPos)
        {
            bowl.transform.localPosition = bowlPos;
        }
        if (camera_.transform.localEulerAngles != CameraRotate)
        {
            camera_.transform.localEulerAngles = CameraRotate;
        }
    }
    void CountdownStrat()
    {
        time += Time.deltaTime;
        // Ticks once per accumulated second. The (int)time cast subtracts whole seconds, so a
        // total of 1.03 removes 1 and the reset drops the remainder.
        if (time >= 1)
        {
            if (countdownTime > 0)
            {
                countdownTime -= ((int)time);
                time = 0;
                // Seven spheres end the countdown early and start the melt phase at this tick.
                if (forgingMap.sphereCount >= 7)
                {
                    isCountdownStrat = false;
                    Countdown.gameObject.SetActive(false);

                    CameraMove();
                    // Turns on the bowl's second child for melting; a successful click in
                    // firepowerImage turns it and every later child back off.
                    bowl.transform.GetChild(1).gameObject.SetActive(true);
                    time = 0;
                    isMeltSphere = true;
                    MeltPanel.SetActive(true);
                }
            }
            else
            {
                // At zero the countdown stops either way: five or more spheres pass into the melt
                // phase, and fewer show the lose panel.
                isCountdownStrat = false;
                if (forgingMap.sphereCount >= 5)
                {
                    Countdown.gameObject.SetActive(false);

                    CameraMove();
                    bowl.transform.GetChild(1).gameObject.SetActive(true);
                    time = 0;
                    isMeltSphere = true;
                    MeltPanel.SetActive(true);
                    return;
                }
                else
                {
                    Lose.SetActive(true);
                }
            }
        }
        // The last ten seconds are shown in red.
        if (countdownTime <= 10)
        {
            Countdown.color = Color.red;
        }
    }
    void firepowerImage()
    {
        // The marker bounces between two offset limits; when both checks hold, the second wins and
        // the marker moves left.
        if (meltImage.GetComponent<RectTransform>().offsetMin.x <= 71)
        {
            isMeltImage = true;
        }
        if (meltImage.GetComponent<RectTransform>().offsetMax.x >= 71)
        {
            isMeltImage = false;
        }
        if (isMeltImage)
        {
            // Moves a fixed 5 units per frame, so the sweep speed depends on frame rate.
            meltImage.transform.position += new Vector3(5, 0);
        }
        else
        {
            meltImage.transform.position -= new Vector3(5, 0);

        }
        if (Input.GetMouseButtonDown(0))
        {
            // The success window is a left offset strictly between 366 and 480; any click outside
            // it loses.
            if (meltImage.GetComponent<RectTransform>().offsetMin.x > 366 && meltImage.GetComponent<RectTransform>().offsetMin.x < 480)
            {

                if (!isMeltEnd)
                {
                    bowl.transform.GetChild(0).gameObject.SetActive(true);
                    // Leaves only the bowl's first child shown and hides all the others.
                    for (int i = 1; i < bowl.transform.childCount; i++)
                    {
                        bowl.transform.GetChild(i).gameObject.SetActive(false);
                    }

                    time = 0;
                    isMeltEnd = true;
                    isMeltSphere = false;
                    meltImage.transform.parent.gameObject.SetActive(false);
                    MeltPanel.SetActive(false);
                }
            }
            else
            {
                Lose.SetActive(true);
                isMeltSphere = false;
            }
        }
    }
    void invertedMelt()
    {
        if (!isInvertedMelt)
        {
            time += Time.deltaTime;
            // Waits a second after the melt before flipping to the pour view, then shows the fire
            // bar and the knife mould.
            if (time > 1)
            {
                bowl.transform.localPosition = bowlPos_2;
                camera_.transform.position = CameraPos_2;
                camera_.transform.localEulerAngles = CameraRotate_2;
                isInvertedMelt = true;
                MeltPanel.SetActive(true);
                knife.SetActive(true);
                time = 0;
            }
        }
        if (isInvertedMelt)
        {
            if (Input.GetMouseButton(0))
            {
                Firepower.transform.parent.gameObject.SetActive(true);
                // Holding accumulates time, and releasing before 10 seconds resets it, so the bar
                // fills only after one continuous 10-second hold.
                time += Time.deltaTime;
            }
            if (Input.GetMouseButtonUp(0))
            {
                if (time < 10)
                {
                    time = 0;
                }
            }
            // Fill is time over 10, so 4 seconds held gives 0.4.
            Firepower.fillAmount = time / 10;
            if (Firepower.fillAmount >= 1)
            {
                bowl.transform.localEulerAngles = new Vector3(240, 0, 0);
                // Shifts the bowl's first child 0.001 along Z each frame; the pour ends when its
                // local Z is at or below 0.1.
                bowl.transform.GetChild(0).localPosition -= new Vector3(0, 0, 0.001f);
                if (bowl.transform.GetChild(0).localPosition.z <= .1f)
                {
                    // A single-slot mesh takes knifeMater; a two-slot mesh takes the whole
                    // knifeMater_1 array.
                    if (knife.transform.GetChild(1).GetChild(0).GetComponent<MeshRenderer>().materials.Length == 1)
                    {
                        knife.transform.GetChild(1).GetChild(0).GetComponent<MeshRenderer>().material = knifeMater;
                    }
                    if (knife.transform.GetChild(1).GetChild(0).GetComponent<MeshRenderer>().materials.Length == 2)
                    {
                        knife.transform.GetChild(1).GetChild(0).GetComponent<MeshRenderer>().materials = knifeMater_1;
                    }

                    // Hands over to forgingKnife and stops invertedMelt from running again.
                    isForgingKnifePos = true;
                    isMeltEnd = false;
                    MeltPanel.SetActive(false);
                    time = 0;
                }

            }
        }
    }
    void forgingKnife()
    {

        // After a one-second pause, moves the camera and player to the hammering view and starts
        // the forging phase that ForgingPlayer reacts to.
        if (isForgingKnifePos)
        {
            time += Time.deltaTime;
            if (time > 1)
            {
                camera_.transform.position = CameraPos_1;
                camera_.transform.localEulerAngles = CameraRotate_1;

                player.transform.localPosition = playerPos;
                player.transform.localEulerAngles = new Vector3(0, 270, 0);
                time = 0;
                isForgingKnife = true;
                isForgingKnifePos = false;
            }
        }
        if (isForgingKnife)
        {
            // Time counts only while knife_1's fourth child is active in the hierarchy; after more
            // than 3 seconds, the final camera view and the end panel appear.
            if (knife_1.transform.GetChild(3).gameObject.activeInHierarchy)
            {
                time += Time.deltaTime;
                if (time > 3)
                {
                    camera_.transform.position = new Vector3(0, -4.02f, -22);
                    camera_.transform.localEulerAngles = new Vector3(28, 0, 0);
                    endPanel.SetActive(true);
                    isForgingKnife = false;
                    isForgingKnifePos = false;
                }
            }

        }
    }

}
