/*
 * While NoviceUI's countdown runs, drops the seven stones one after another and releases a stone's
 * sphere to physics once enough of its debris is smashed. stoneTime grows only during the
 * countdown, and stoneLanding compares it with a staggered start for each stone. The sphere checks
 * read the public per-stone counters, which NoviceUI.StonePos zeroes. In novice mode, Start shows
 * the NoviceUI object and hides Canvas_1.
 */
using UnityEngine;

public class StoneMap : MonoBehaviour
{
    public NoviceUI noviceUI;
    public GameObject Canvas_1;
    public Transform Stone_1;
    public Transform Stone_2;
    public Transform Stone_3;
    public Transform Stone_4;
    public Transform Stone_5;
    public Transform Stone_6;
    public Transform Stone_7;

    /// <summary>
    /// Per-stone counts of smashed debris, compared with 52 in sphereLanding.
    /// </summary>
    public float Stone_1Count;
    public float Stone_2Count;
    public float Stone_3Count;
    public float Stone_4Count;
    public float Stone_5Count;
    public float Stone_6Count;
    public float Stone_7Count;
    public float stoneLandingSpeed;
    public float stoneTime;
    /// <summary>
    /// NoviceUI reads this to end or judge the countdown, and StonePos zeroes it.
    /// </summary>
    public int sphereCount;

    // Start is called before the first frame update
    void Start()
    {
        if(Strat.Instance.isNovice == 1)
        {
            noviceUI.gameObject.SetActive(true);
            Canvas_1.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (noviceUI.isCountdownStrat == true)
        {
            stoneTime += Time.deltaTime;
            stoneLanding(1);
            sphereLanding(Stone_1, Stone_1Count);
            sphereLanding(Stone_2, Stone_2Count);
            sphereLanding(Stone_3, Stone_3Count);
            sphereLanding(Stone_4, Stone_4Count);
            sphereLanding(Stone_5, Stone_5Count);
            sphereLanding(Stone_6, Stone_6Count);
            sphereLanding(Stone_7, Stone_7Count);
        }
    }

    /// <summary>
    /// 落下过程中，Y值每帧减少
    /// </summary>
    /// <param name="stone">原材料落下的原材料</param>
    void stoneLandingProcess(Transform stone)
    {
        stone.localPosition += Vector3.down * Time.deltaTime * stoneLandingSpeed;
    }
    /// <summary>
    /// 设置原材料落下的终点
    /// </summary>
    /// <param name="stone">原材料落下的原材料</param>
    bool isLanding(Transform stone)
    {
        // True means the stone is still above its resting height and keeps falling. It stops on
        // the first frame at or below 0.78, overshooting by at most one frame's step.
        if (stone.localPosition.y > 0.78f)
            return true;
        return false;
    }

    /// <summary>
    /// 到达设定的时间后，原材料开始落下，直到终点
    /// </summary>
    /// <param name="elapsedTime">原材料创建的初始时间</param>
    /// <param name="landingTime">原材料开始落下的时间</param>
    void stoneTimeLanding(float elapsedTime, float landingTime, Transform stone)
    {
        if (elapsedTime > landingTime)
            if (isLanding(stone))
                stoneLandingProcess(stone);
    }
    /// <summary>
    /// 原材料创建时的初始化
    /// </summary>
    /// <param name="time">原材料创建的初始时间间隔</param>
    void stoneLanding(float time)
    {
        // With time 1, the stones start at 0, 5, 10 and so on up to 30 s of stoneTime, so Stone_4
        // starts after 15 s.
        stoneTimeLanding(stoneTime, time * 0, Stone_1);
        stoneTimeLanding(stoneTime, time * 5, Stone_2);
        stoneTimeLanding(stoneTime, time * 10, Stone_3);
        stoneTimeLanding(stoneTime, time * 15, Stone_4);
        stoneTimeLanding(stoneTime, time * 20, Stone_5);
        stoneTimeLanding(stoneTime, time * 25, Stone_6);
        stoneTimeLanding(stoneTime, time * 30, Stone_7);
    }

    /// <summary>
    /// 当原材料被砸掉的杂质数量达到52，且第一个子物体名字为Sphere时，给该子物体添加刚体
    /// </summary>
    /// <param name="stone">原材料</param>
    /// <param name="Count">原材料被砸掉的杂质数量</param>
    void sphereLanding(Transform stone, float Count)
    {
        // Adds a Rigidbody only once, and only when the first child is named Sphere, so that
        // gravity drops it.
        if (Count >= 52)
            if (stone.GetChild(0).GetComponent<Rigidbody>() == null && stone.GetChild(0).name == "Sphere")
                stone.GetChild(0).gameObject.AddComponent<Rigidbody>();
    }
}
