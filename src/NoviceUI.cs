/*
 * Drives the guided forging sequence as a chain of phases that public flags switch and one prompt
 * button advances. The phases run in order: a timed phase where stones are smashed into spheres, a
 * melt phase where a moving marker must be clicked, a pouring phase driven by holding the mouse,
 * and a final hammering phase. Update polls the flags each frame and runs the matching phase
 * method, while the promptPanel click handler starts, advances or restarts the flow depending on
 * which flags are set. One private timer, time, is shared by every phase, and each phase zeroes it
 * when it hands over to the next. Player and StoneMap read isCountdownStrat and isForgingKnife to
 * decide when to move, animate and drop stones.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class NoviceUI : MonoBehaviour
{
    public GameObject Stone_1;
    public GameObject Stone_1Child;
    public GameObject Stone_2;
    public GameObject Stone_2Child;
    public GameObject Stone_3;
    public GameObject Stone_3Child;
    public GameObject Stone_4;
    public GameObject Stone_4Child;
    public GameObject Stone_5;
    public GameObject Stone_5Child;
    public GameObject Stone_6;
    public GameObject Stone_6Child;
    public GameObject Stone_7;
    public GameObject Stone_7Child;

    /// <summary>
    /// Start positions of the seven stones, captured in Start and restored by StonePos.
    /// </summary>
    private Vector3 Stone_1Pos;
    private Vector3 Stone_2Pos;
    private Vector3 Stone_3Pos;
    private Vector3 Stone_4Pos;
    private Vector3 Stone_5Pos;
    private Vector3 Stone_6Pos;
    private Vector3 Stone_7Pos;

    public Button keepOn;
    public GameObject knife_1;
    public GameObject knife;

    public Material knifeMater;
    public GameObject player;
    public Text Countdown;
    public Button promptPanel;
    /// <summary>
    /// Seconds left in the smashing phase, written to Countdown every frame; Start sets it to 60
    /// and StonePos sets it to 50.
    /// </summary>
    private int countdownTime;
    public Text promptText;
    /// <summary>
    /// True while the smashing countdown runs; the prompt click sets it when there are fewer than
    /// five spheres, and CountdownStrat clears it when the phase ends either way.
    /// </summary>
    public bool isCountdownStrat;

    private StoneMap stoneMap;

    /// <summary>
    /// True while the melt marker moves and waits for a click.
    /// </summary>
    public bool isMeltSphere;

    public GameObject camera_;
    public GameObject bowl;

    /// <summary>
    /// Camera and bowl pose for melting, applied by CameraMove.
    /// </summary>
    private Vector3 CameraPos;
    private Vector3 bowlPos;  
    
    /// <summary>
    /// Camera pose for the hammering phase, applied by forgingKnife together with playerPos.
    /// </summary>
    private Vector3 CameraPos_1;
    private Vector3 CameraRotate_1;
    
    private Vector3 playerPos;
    private Vector3 CameraRotate;

    public GameObject MeltPanel;
    public GameObject meltImage;
    /// <summary>
    /// Direction of the melt marker: true moves it right, false moves it left.
    /// </summary>
    private bool isMeltImage;

    public Image Firepower;
    /// <summary>
    /// True once the hammering prompt is dismissed; Player restricts movement to the Z axis while
    /// it is set.
    /// </summary>
    public bool isForgingKnife;

    /// <summary>
    /// Set when the melt click lands in the target band; enables invertedMelt until the pour
    /// completes.
    /// </summary>
    public bool isMeltEnd;
    /// <summary>
    /// Applied together with CameraPos_2 and CameraRotate_2 one second after the melt succeeds.
    /// </summary>
    private Vector3 bowlPos_2;//变成倒置的坩埚的坐标
    private Vector3 CameraPos_2;
    private Vector3 CameraRotate_2;

    bool isInvertedMelt;// 变成倒置的熔炉
    /// <summary>
    /// Set when pouring finishes; while it is true, forgingKnife re-applies the hammering pose and
    /// prompt until the prompt click clears it.
    /// </summary>
    bool isForgingKnifePos;
    public GameObject endPanel;

    /// <summary>
    /// Timer shared by all phases; each adds Time.deltaTime and zeroes it on a transition, so
    /// overlapping phases would advance and reset each other's count.
    /// </summary>
    private float time;

    public GameObject LevelPanel;
    public GameObject InputBox;
    public GameObject ForgingPanel;
    /// <summary>
    /// Set after a failed melt click, so the next prompt click reloads scene 1.
    /// </summary>
    public bool isOver;


    /// <summary>
    /// Caches the stone start positions, fixes the hard-coded poses for later phases, looks up
    /// StoneMap and registers both button handlers.
    /// </summary>
    private void Start()
    {
        promptText.text = "请在在规定时间内\n拖动锤子砸出五个材料！\n注意：得把杂质砸完哦\n点击屏幕继续";
        // StoneMap.Start compares this value with 1 to decide whether to show this UI.
        Strat.Instance.isNovice = 1;
        Stone_1Pos = Stone_1.transform.position;
        Stone_2Pos = Stone_2.transform.position;
        Stone_3Pos = Stone_3.transform.position;
        Stone_4Pos = Stone_4.transform.position;
        Stone_5Pos = Stone_5.transform.position;
        Stone_6Pos = Stone_6.transform.position;
        Stone_7Pos = Stone_7.transform.position;

        bowlPos_2 = new Vector3(0, 1.0f, 20.3f);
        CameraPos_2 = new Vector3(0, 10.2f, 11.07f);
        CameraRotate_2 = new Vector3(44.75f, 0, 0);

        playerPos = new Vector3(0.79f, 0.23f, -24.2f);
        CameraPos_1 = new Vector3(0, -2.7f, -27.0f);
        CameraRotate_1 = new Vector3(36.70f, 0.0f, 0.0f);
        CameraRotate = new Vector3(45.16f, 1.515f, 0.0f);



        CameraPos = new Vector3(-0.06f, -1.2f, -16.19f);
        bowlPos = new Vector3(0, 0, -14.16f);

        // GameObject.Find returns null when no active object is named Map, and GetComponent would
        // then throw.
        stoneMap = GameObject.Find("Map").GetComponent<StoneMap>();
        countdownTime = 60;

        // Switches to level selection: LevelPanel and then InputBox are moved last among their
        // siblings so they draw on top, both panel images become fully transparent, and button
        // interactivity moves from the forging panel to the level panel.
        keepOn.onClick.AddListener(delegate
        {
            LevelPanel.transform.SetAsLastSibling();
            ForgingPanel.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0);
            LevelPanel.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0);
            ForgingPanel.GetComponentInChildren<Button>().interactable = false;
            LevelPanel.GetComponentInChildren<Button>().interactable = true;
            InputBox.transform.SetAsLastSibling();
            InputBox.GetComponentInChildren<Text>().text = "请选择关卡";
        });

        // Single handler for every prompt; its effect depends on the phase flags, checked in this
        // order.
        promptPanel.onClick.AddListener(delegate
        {
            // LoadScene does not leave the handler, so the checks below still run for this click.
            if (isOver == true)
                SceneManager.LoadScene(1);
            // Timeout with fewer than five spheres; CountdownStrat clamps countdownTime to 0 in
            // that case so this check matches.
            if (stoneMap.sphereCount < 5 && countdownTime <= 0)
                SceneManager.LoadScene(1);
            // Before pouring has finished, fewer than five spheres means this is the first prompt
            // and starts the countdown; otherwise melting begins.
            if (isForgingKnifePos == false)
            {
                if (stoneMap.sphereCount < 5)
                    isCountdownStrat = true;
                else
                {
                    MeltPanel.SetActive(true);
                    // A click while isMeltEnd is set only clears the displayed fill, because
                    // invertedMelt recomputes it from time on the next frame.
                    if (isMeltEnd == true)
                        Firepower.fillAmount = 0;
                    else
                    {
                        isMeltSphere = true;
                        // Hides the second child of the prompt's parent, which CountdownStrat
                        // turned on with the melt prompt.
                        promptText.transform.parent.GetChild(1).gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                // Hammering prompt dismissed: starts the hammering phase and stops forgingKnife
                // from re-showing the prompt.
                isForgingKnife = true;
                isForgingKnifePos = false;
            }
        });
    }

    /// <summary>
    /// 重置原材料
    /// </summary>
    private void StonePos()
    {
        Countdown.color = Color.white;
        // Re-parents each sphere under its stone at a fixed local offset and makes it the first
        // child. GetChild(0) here and in StoneMap.sphereLanding then finds the sphere, and
        // GetChild(1) finds the debris container.
        Stone_1Child.transform.parent = Stone_1.transform;
        Stone_1Child.transform.localPosition = new Vector3(-0.136f, 0.043f, -0.0158f);
        Stone_1Child.transform.SetAsFirstSibling();

        Stone_2Child.transform.parent = Stone_2.transform;
        Stone_2Child.transform.localPosition = new Vector3(-0.136f, 0.043f, -0.0158f);
        Stone_2Child.transform.SetAsFirstSibling();

        Stone_3Child.transform.parent = Stone_3.transform;
        Stone_3Child.transform.localPosition = new Vector3(-0.136f, 0.043f, -0.0158f);
        Stone_3Child.transform.SetAsFirstSibling();

        Stone_4Child.transform.parent = Stone_4.transform;
        Stone_4Child.transform.localPosition = new Vector3(-0.136f, 0.043f, -0.0158f);
        Stone_4Child.transform.SetAsFirstSibling();

        Stone_5Child.transform.parent = Stone_5.transform;
        Stone_5Child.transform.localPosition = new Vector3(-0.136f, 0.043f, -0.0158f);
        Stone_5Child.transform.SetAsFirstSibling();

        Stone_6Child.transform.parent = Stone_6.transform;
        Stone_6Child.transform.localPosition = new Vector3(-0.136f, 0.043f, -0.0158f);
        Stone_6Child.transform.SetAsFirstSibling();

        Stone_7Child.transform.parent = Stone_7.transform;
        Stone_7Child.transform.localPosition = new Vector3(-0.136f, 0.043f, -0.0158f);
        Stone_7Child.transform.SetAsFirstSibling();

        // Restores a 50-second countdown and moves each stone back to its cached start position.
        countdownTime = 50;
        Stone_1.transform.position = Stone_1Pos;
        Stone_2.transform.position = Stone_2Pos;
        Stone_3.transform.position = Stone_3Pos;
        Stone_4.transform.position = Stone_4Pos;
        Stone_5.transform.position = Stone_5Pos;
        Stone_6.transform.position = Stone_6Pos;
        Stone_7.transform.position = Stone_7Pos;


        // Zeroing stoneTime restarts the staggered drop schedule in StoneMap.stoneLanding.
        stoneMap.stoneTime = 0;
        stoneMap.Stone_1Count = 0;
        stoneMap.Stone_2Count = 0;
        stoneMap.Stone_3Count = 0;
        stoneMap.Stone_4Count = 0;
        stoneMap.Stone_5Count = 0;
        stoneMap.Stone_6Count = 0;
        stoneMap.Stone_7Count = 0;

    

        // Reactivates 52 debris pieces under each stone's second child; GetChild throws if a
        // container has fewer than 52 children. 52 is also the count at which
        // StoneMap.sphereLanding drops the sphere.
        for (int i = 0; i < 52; i++)
        {
            if (Stone_1.transform.GetChild(1).GetChild(i).gameObject.activeInHierarchy == false)
            {
                Stone_1.transform.GetChild(1).GetChild(i).gameObject.SetActive(true);
            }
            if (Stone_2.transform.GetChild(1).GetChild(i).gameObject.activeInHierarchy == false)
            {
                Stone_2.transform.GetChild(1).GetChild(i).gameObject.SetActive(true);
            }
            if (Stone_3.transform.GetChild(1).GetChild(i).gameObject.activeInHierarchy == false)
            {
                Stone_3.transform.GetChild(1).GetChild(i).gameObject.SetActive(true);
            }
            if (Stone_4.transform.GetChild(1).GetChild(i).gameObject.activeInHierarchy == false)
            {
                Stone_4.transform.GetChild(1).GetChild(i).gameObject.SetActive(true);
            }
            if (Stone_5.transform.GetChild(1).GetChild(i).gameObject.activeInHierarchy == false)
            {
                Stone_5.transform.GetChild(1).GetChild(i).gameObject.SetActive(true);
            }
            if (Stone_6.transform.GetChild(1).GetChild(i).gameObject.activeInHierarchy == false)
            {
                Stone_6.transform.GetChild(1).GetChild(i).gameObject.SetActive(true);
            }
            if (Stone_7.transform.GetChild(1).GetChild(i).gameObject.activeInHierarchy == false)
            {
                Stone_7.transform.GetChild(1).GetChild(i).gameObject.SetActive(true);
            }
        }

        // Removes any Rigidbody that sphereLanding added, so the sphere no longer falls under
        // physics; Destroy takes effect at the end of the frame.
        if (Stone_1.transform.GetChild(0).GetComponent<Rigidbody>() != null)
            Destroy(Stone_1.transform.GetChild(0).GetComponent<Rigidbody>());
        if (Stone_2.transform.GetChild(0).GetComponent<Rigidbody>() != null)
            Destroy(Stone_2.transform.GetChild(0).GetComponent<Rigidbody>());
        if (Stone_3.transform.GetChild(0).GetComponent<Rigidbody>() != null)
            Destroy(Stone_3.transform.GetChild(0).GetComponent<Rigidbody>());
        if (Stone_4.transform.GetChild(0).GetComponent<Rigidbody>() != null)
            Destroy(Stone_4.transform.GetChild(0).GetComponent<Rigidbody>());
        if (Stone_5.transform.GetChild(0).GetComponent<Rigidbody>() != null)
            Destroy(Stone_5.transform.GetChild(0).GetComponent<Rigidbody>());
        if (Stone_6.transform.GetChild(0).GetComponent<Rigidbody>() != null)
            Destroy(Stone_6.transform.GetChild(0).GetComponent<Rigidbody>());
        if (Stone_7.transform.GetChild(0).GetComponent<Rigidbody>() != null)
            Destroy(Stone_7.transform.GetChild(0).GetComponent<Rigidbody>());

        stoneMap.sphereCount = 0;
    }

    /// <summary>
    /// Runs the phase methods selected by the flags; forgingKnife checks its own flags, and the
    /// countdown label is refreshed every frame.
    /// </summary>
    void Update()
    {
        if (isCountdownStrat == true)
            CountdownStrat();
        if (isMeltSphere == true)
            firepowerImage();
        if (isMeltEnd == true)
            invertedMelt();
        forgingKnife();
        Countdown.text = countdownTime.ToString();

    }

    private void CountdownStrat()
    {
        // Counts down in whole seconds: time gathers frame deltas, and once it reaches 1,
        // (int)time is subtracted. For example, 1.02 s removes 1 and a 2.3 s stall removes 2.
        time += Time.deltaTime;
        if (time >= 1.0f)
        {
            if (countdownTime > 0)
            {
                countdownTime -= (int)time;
                time = 0;
                // Seven spheres end the phase early with the same switch to melting as below.
                if (stoneMap.sphereCount >= 7)
                {
                    isCountdownStrat = false;
                    Countdown.gameObject.SetActive(false);
                    promptPanel.gameObject.SetActive(true);
                    promptPanel.interactable = true;
                    CameraMove();
                    bowl.transform.GetChild(1).gameObject.SetActive(true);
                    time = 0;
                    promptText.text = "如图最大火力值的\n时机点击屏幕\n点击屏幕继续";
                    promptText.transform.parent.GetChild(1).gameObject.SetActive(true);
                }
            }
            else
            {
                // Countdown exhausted. This branch runs one tick after countdownTime reaches 0,
                // for example 1 becomes 0 on one tick and the outcome is decided on the next.
                if (stoneMap.sphereCount >= 5)
                {
                    isCountdownStrat = false;
                    Countdown.gameObject.SetActive(false);
                    promptPanel.gameObject.SetActive(true);
                    promptPanel.interactable = true;
                    CameraMove();
                    bowl.transform.GetChild(1).gameObject.SetActive(true);
                    promptText.text = "如图最大火力值的\n时机点击屏幕\n点击屏幕继续";
                    promptText.transform.parent.GetChild(1).gameObject.SetActive(true);
                    time = 0;
                }
                else
                {
                    // Failure clamps the count to 0, even if a long frame drove it negative, so
                    // the prompt click's countdownTime <= 0 check reloads scene 1.
                    countdownTime = 0;
                    promptPanel.gameObject.SetActive(true);
                    promptPanel.interactable = true;
                    isCountdownStrat = false;
                    promptText.text = "原材料至少需要五个\n加油继续打造吧";
                }
            }
        }

        // Checked on every call, so the label stays red from 10 downward; only StonePos sets it
        // back to white.
        if (countdownTime <= 10)
        {
            Countdown.color = Color.red;
        }
    }
    /// <summary>
    /// 熔炼时，调整摄像机和坩埚的位置
    /// </summary>
    void CameraMove()
    {
        // Snaps camera and bowl to the melt pose; Unity's Vector3 != is approximate, so an
        // assignment is skipped only when the value is already nearly equal.
        if (camera_.transform.position != CameraPos)
            camera_.transform.position = CameraPos;
        if (bowl.transform.localPosition != bowlPos)
            bowl.transform.localPosition = bowlPos;
        if (camera_.transform.localEulerAngles != CameraRotate)
            camera_.transform.localEulerAngles = CameraRotate;
    }
    /// <summary>
    /// 火力值UI处理
    /// </summary>
    void firepowerImage()
    {
        // Bounces the marker around offset 71: the left-edge check turns it right and the
        // right-edge check turns it left. Because the right-edge check runs second, leftward wins
        // when both hold.
        if (meltImage.GetComponent<RectTransform>().offsetMin.x <= 71)
            isMeltImage = true;
        if (meltImage.GetComponent<RectTransform>().offsetMax.x >= 71)
            isMeltImage = false;

        // Moves 5 world units per frame, so the marker's speed depends on the frame rate.
        if (isMeltImage == true)
            meltImage.transform.position += new Vector3(5f, 0f);
        else
            meltImage.transform.position -= new Vector3(5f, 0f);

        if (Input.GetMouseButtonDown(0))
        {
            // A click scores only when the marker's left offset lies strictly between 366 and 490.
            if (meltImage.GetComponent<RectTransform>().offsetMin.x > 366 && meltImage.GetComponent<RectTransform>().offsetMin.x < 490)
            {
                if (isMeltEnd == false)
                {
                    // Success keeps only the bowl's first child visible, hides the marker and
                    // hands over to invertedMelt through isMeltEnd.
                    bowl.transform.GetChild(0).gameObject.SetActive(true);
                    for (int i = 1; i < bowl.transform.childCount; i++)
                        bowl.transform.GetChild(i).gameObject.SetActive(false);
                    time = 0;
                    isMeltEnd = true;
                    isMeltSphere = false;
                    meltImage.transform.parent.gameObject.SetActive(false);
                }
            }
            else
            {
                // A miss shows the retry prompt, and isOver makes its click reload scene 1.
                promptPanel.gameObject.SetActive(true);
                promptPanel.interactable = true;
                promptText.text = "锻造失败\n请重新锻造";
                isOver = true;
                isMeltSphere = false;
            }
        }
    }
    /// <summary>
    /// 锻造剑胚
    /// </summary>
    void invertedMelt()
    {
        // One second after the melt succeeds, moves the bowl and camera to the pouring pose, shows
        // the knife and shows the pouring prompt, once.
        if (isInvertedMelt == false)
        {
            time += Time.deltaTime;
            if (time > 1.0f)
            {
                bowl.transform.localPosition = bowlPos_2;
                camera_.transform.position = CameraPos_2;
                camera_.transform.localEulerAngles = CameraRotate_2;
                promptPanel.gameObject.SetActive(true);
                promptPanel.interactable = true;
                promptText.text = "长按屏幕铸出剑胚\n点击屏幕继续";
                knife.SetActive(true);
                isInvertedMelt = true;
                time = 0;
            }
        }

        // Pouring input counts only while the object two levels above promptText is inactive in
        // the hierarchy.
        if (isInvertedMelt == true && promptText.transform.parent.parent.gameObject.activeInHierarchy == false)
        { 
            if (Input.GetMouseButton(0))
            {
                Firepower.transform.parent.gameObject.SetActive(true);
                time += Time.deltaTime;
            }

            // Releasing before 10 s of holding restarts the fill; once time reaches 10, releasing
            // no longer resets it.
            if (Input.GetMouseButtonUp(0) && time < 10.0f)
                time = 0;

            // Fill is held time over 10 s, so holding for 4 s gives 0.4.
            Firepower.fillAmount = time / 10.0f;

            // Once the bar is full, the bowl is tipped and its first child slides 0.001 along
            // local Z each frame until Z is at most 0.1. The knife then gets knifeMater and
            // control passes to forgingKnife.
            if (Firepower.fillAmount >= 1.0f)
            {
                bowl.transform.localEulerAngles = new Vector3(240f, 0, 0);
                bowl.transform.GetChild(0).localPosition -= new Vector3(0, 0, 0.001f);
                if (bowl.transform.GetChild(0).localPosition.z <= 0.1f)
                {
                    knife.transform.GetChild(0).GetComponent<MeshRenderer>().material = knifeMater;
                    isForgingKnifePos = true;
                    isMeltEnd = false;
                    Firepower.transform.parent.gameObject.SetActive(false);
                    time = 0;
                }
            }
        }
    }
    /// <summary>
    /// 捶打宝剑成形
    /// </summary>
    void forgingKnife()
    {
        // While isForgingKnifePos is set, the hammering camera pose, player pose and prompt are
        // re-applied every second until the prompt click clears the flag.
        if (isForgingKnifePos == true)
        {
            time += Time.deltaTime;
            if (time > 1.0f)
            {
                camera_.transform.position = CameraPos_1;
                camera_.transform.localEulerAngles = CameraRotate_1;
                player.transform.localPosition = playerPos;
                player.transform.localEulerAngles = new Vector3(0.0f, 270.0f, 0.0f);
                promptPanel.gameObject.SetActive(true);
                promptPanel.interactable = true;
                promptText.text = "拖动锤子把宝剑弯曲\n的部位捶打成形\n点击屏幕继续";
                time = 0;
            }
        }
        // The ending needs more than 3 s on the shared timer, counted only while knife_1 is active
        // in the hierarchy, before endPanel is shown.
        if (isForgingKnife == true && knife_1.activeInHierarchy == true)
        {
            time += Time.deltaTime;
            if (time > 3.0f)
            {
                camera_.transform.position = new Vector3(0, -4.02f, -22f);
                camera_.transform.localEulerAngles = new Vector3(28.0f, 0.0f, 0.0f);
                endPanel.SetActive(true);
                isForgingKnife = false;
                isForgingKnifePos = false;
            }
        }
    }
}
