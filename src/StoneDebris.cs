/*
 * Makes one debris piece react to the player. The first trigger contact with an object tagged
 * Player adds one to the ForgingMap counter named after the piece's parent and disables the
 * MeshCollider so the piece counts once. It also starts a short rise-then-fall animation that
 * deactivates the piece after 5 s.
 */
using UnityEngine;

public class StoneDebris : MonoBehaviour
{
    /// <summary>
    /// Holds a ForgingMap, not a StoneMap, taken from the object named Map.
    /// </summary>
    private ForgingMap stoneMap;
    private bool isTrigger;
    private float triggerTime;
    private float debrisLandingSpeed;

    // Start is called before the first frame update
    void Start()
    {
        debrisLandingSpeed = 1f;
        stoneMap = GameObject.Find("Map").GetComponent<ForgingMap>();
    }

    // Update is called once per frame
    void Update()
    {
        if (isTrigger == true)
        {
            triggerTime += Time.deltaTime;
            stoneDebrisAnim(triggerTime, 0.2f);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            // The parent's name selects the counter; a name outside Stone_1 to Stone_7 counts
            // nothing and starts no animation, though the collider is still disabled.
            stoneTriggerCount(transform.parent.name);
            transform.GetComponent<MeshCollider>().enabled = false;
        }
    }

    /// <summary>
    /// 触碰进入后，杂质的数量
    /// </summary>
    /// <param name="stoneName">原材料名称</param> 
    void stoneTriggerCount(string stoneName)
    {
        if (stoneName == "Stone_1")
        {
            stoneMap.Stone_1Count += 1;
            isTrigger = true;
        }
        if (stoneName == "Stone_2")
        {
            stoneMap.Stone_2Count += 1;
            isTrigger = true;
        }
        if (stoneName == "Stone_3")
        {
            stoneMap.Stone_3Count += 1;
            isTrigger = true;
        }
        if (stoneName == "Stone_4")
        {
            stoneMap.Stone_4Count += 1;
            isTrigger = true;
        }
        if (stoneName == "Stone_5")
        {
            stoneMap.Stone_5Count += 1;
            isTrigger = true;
        }
        if (stoneName == "Stone_6")
        {
            stoneMap.Stone_6Count += 1;
            isTrigger = true;
        }
        if (stoneName == "Stone_7")
        {
            stoneMap.Stone_7Count += 1;
            isTrigger = true;
        }
    }
    /// <summary>
    /// 当播放动画之间大于设置的时间时，就是落下的动画；反之，就是上移的动画，播放时间大于5秒后，游戏物体消失。
    /// </summary>
    /// <param name="time">你要播放动画的总时长</param>     
    /// <param name="landingTime">你准备播放多久的时间后，开始落下的动画</param> 
    void stoneDebrisAnim(float time, float landingTime)
    {
        // With landingTime 0.2 and speed 1, the piece rises about 0.2 units, then falls about 4.8
        // units before it is hidden at 5 s.
        if (time > landingTime)
            transform.position += Vector3.down * debrisLandingSpeed * Time.deltaTime;

        else
            transform.position += Vector3.up * debrisLandingSpeed * Time.deltaTime;

        if (time > 5.0f)
        {
            transform.gameObject.SetActive(false);
        }
    }
}
