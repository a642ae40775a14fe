/*
 * Drives the stone drop at the start of a forging level. While ForgingStart reports the countdown
 * phase, the stones sink one after another on a five-second stagger. Each stone's first child gets
 * physics once that stone's count reaches 52. ForgingStart's countdown flag is the only gate, so
 * the stones freeze as soon as that phase ends.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class ForgingMap : MonoBehaviour
{
    public ForgingStart forgingStart;
    public Transform Stone_1;
    public Transform Stone_2;
    public Transform Stone_3;
    public Transform Stone_4;
    public Transform Stone_5;
    public Transform Stone_6;
    public Transform Stone_7;
    public float Stone_1Count;
    public float Stone_2Count;
    public float Stone_3Count;
    public float Stone_4Count;
    public float Stone_5Count;
    public float Stone_6Count;
    public float Stone_7Count;
    public float stoneLandingSpeed;
    /// <summary>
    /// Seconds accumulated only while the countdown phase runs, compared against each stone's start
    /// time.
    /// </summary>
    float stoneTime;
    public int sphereCount;
    void Start()
    {

    }
    void Update()
    {
        if (forgingStart.isCountdownStrat)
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
    void stoneLandingProcess(Transform stone)
    {
        stone.localPosition += Vector3.down * Time.deltaTime * stoneLandingSpeed;
    }
    bool isLanding(Transform stone)
    {
        // A stone keeps sinking only while it is above local y 0.78, so it stops on the first
        // frame it reaches or passes that height.
        if (stone.localPosition.y > 0.78f)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    void stoneTimeLanding(float elapsedTime, float landingTime, Transform stone)
    {
        if (elapsedTime > landingTime && isLanding(stone))
        {
            stoneLandingProcess(stone);
        }
    }
    void stoneLanding(float time)
    {
        // The argument scales the stagger; with 1, Stone_4 starts sinking once more than 15
        // seconds have passed.
        stoneTimeLanding(stoneTime, time * 0, Stone_1);
        stoneTimeLanding(stoneTime, time * 5, Stone_2);
        stoneTimeLanding(stoneTime, time * 10, Stone_3);
        stoneTimeLanding(stoneTime, time * 15, Stone_4);
        stoneTimeLanding(stoneTime, time * 20, Stone_5);
        stoneTimeLanding(stoneTime, time * 25, Stone_6);
        stoneTimeLanding(stoneTime, time * 30, Stone_7);
    }
    void sphereLanding(Transform stone, float Count)
    {
        // The null check means the Rigidbody is added only once, even though this runs every
        // frame.
        if (Count >= 52 && stone.GetChild(0).GetComponent<Rigidbody>() == null)
        {
            stone.GetChild(0).gameObject.AddComponent<Rigidbody>();
        }
    }
}
