/*
 * Makes a stone fragment collectable. When a Player collider enters, it adds one to the StoneMap
 * counter chosen by its parent's name, rises briefly, then falls and hides itself. OnEnable
 * restores the position saved in Awake and re-enables the collider, so the object can be reused.
 */
using UnityEngine;

public class NoviceStoneDebris : MonoBehaviour
{
    StoneMap stoneMap;
    bool isTrigger;
    float triggerTime;
    float debrisLandingSpeed;
    Vector3 pos;
    private void Awake()
    {
        // Captured once, before any movement, so every re-enable returns the fragment to its
        // original local spot.
        pos = transform.localPosition;
    }
    void Start()
    {
        debrisLandingSpeed = 1;
        stoneMap = GameObject.Find("Map").GetComponent<StoneMap>();
    }
    private void OnEnable()
    {
        transform.localPosition = pos;
        isTrigger = false;
        triggerTime = 0;


        transform.GetComponent<MeshCollider>().enabled = true;

    }
    // Update is called once per frame
    void Update()
    {


        if (isTrigger)
        {
            triggerTime += Time.deltaTime;
            stoneDebrisAnim(triggerTime, 0.2f);
        }

    }
    void OnTriggerEnter(Collider other)
    {
        //碎片触发碰撞
        if (other.tag == "Player")
        {
            stoneTriggerCount(transform.parent.name);
            // Disabling the collider stops a second trigger from counting the same fragment again.
            transform.GetComponent<MeshCollider>().enabled = false;
        }
    }
    //触发获得矿石
    void stoneTriggerCount (string stoneName)
    {
        // Only parents named Stone_1 to Stone_7 count and start the animation; any other name
        // leaves the fragment in place.
        if (stoneName == "Stone_1")
        {
            stoneMap.Stone_1Count++;
            isTrigger = true;
        }
        if (stoneName == "Stone_2")
        {
            stoneMap.Stone_2Count++;
            isTrigger = true;
        }
        if (stoneName == "Stone_3")
        {
            stoneMap.Stone_3Count++;
            isTrigger = true;

        }
        if (stoneName == "Stone_4")
        {
            stoneMap.Stone_4Count++;
            isTrigger = true;
        }
        if (stoneName == "Stone_5")
        {
            stoneMap.Stone_5Count++;
            isTrigger = true;
        }
        if (stoneName == "Stone_6")
        {
            stoneMap.Stone_6Count++;
            isTrigger = true;
        }
        if (stoneName == "Stone_7")
        {
            stoneMap.Stone_7Count++;
            isTrigger = true;
        }
    }

    //碎片动画
    void stoneDebrisAnim(float time, float landingTime)
    {

        // At speed 1 the fragment rises about 0.2 units in the first 0.2 seconds, then falls;
        // after 5 seconds it is deactivated.
        if (time > landingTime)
        {
            transform.position += Vector3.down * debrisLandingSpeed * Time.deltaTime;
        }
        else
        {
            transform.position += Vector3.up * debrisLandingSpeed * Time.deltaTime;
        }

        if (time > 5)
        {
            transform.gameObject.SetActive(false);
        }
        
    }

   
}
