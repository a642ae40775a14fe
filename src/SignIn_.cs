/*
 * Runs a daily sign-in. On enable it loads the claim count and the last claim time from
 * PlayerPrefs, then either opens the claim button or shows a countdown. A claim advances the
 * count, refreshes the SignInImage cells under SignInPanel, saves both values and adds 50 gold to
 * Strat.Instance.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;


public class SignIn_ : MonoBehaviour
{
    DateTime today;
    DateTime lastDay;
    TimeSpan Interval;
    public int signNum;
    bool isShowTime;
    public GameObject SignInPanel;// 父物体
    public Button reviceButton;
    public Text reviceText;

    void Awake()
    {
        reviceButton.onClick.AddListener(OnSignClick);
    }

    //每当启用时回调
    void OnEnable()
    {
        today = DateTime.Now;
        signNum = PlayerPrefs.GetInt("SignNum", 0);
        // With no saved date, DateTime.MinValue is used, so a first run counts as a new day.
        lastDay = DateTime.Parse(PlayerPrefs.GetString("lastDay", DateTime.MinValue.ToString()));

        if (IsOneDay())
        {
            isShowTime = false;
            reviceText.text = "领  取";
            reviceButton.interactable = true;
        }
        else
        {
            isShowTime = true;
            reviceButton.interactable = false;
        }
    }

    void Update()
    {
        if (isShowTime)
        {
            // Counts down to the next local midnight after the last claim; only hours, minutes and
            // seconds are shown. At midnight the claim opens again.
            Interval = lastDay.AddDays(1).Date - DateTime.Now;
            reviceText.text = string.Format("{0:D2}:{1:D2}:{2:D2}", Interval.Hours, Interval.Minutes, Interval.Seconds);
            // Reaching zero reruns OnEnable, which sees a new date and reopens the button.
            if (Interval <= TimeSpan.Zero) OnEnable();
        }
    }

    //点击签到按钮回调
    public void OnSignClick()
    {
        isShowTime = true;
        reviceButton.interactable = false;

        signNum++;

        // After day 30 the count wraps to 1 and all 30 cells are refreshed, so cells above 1 turn
        // grey again.
        if (signNum > 30)
        {
            signNum = 1;
            for (int i = 0; i < 30; i++)
            {
                SignInPanel.transform.GetChild(i).GetComponent<SignInImage>().signInSprite();
            }
        }
        // The child index is signNum - 1, so the panel's children must be the day cells in order.
        SignInPanel.transform.GetChild(signNum - 1).GetComponent<SignInImage>().signInSprite();

        lastDay = today;
        PlayerPrefs.SetString("lastDay", today.ToString());
        PlayerPrefs.SetInt("SignNum", signNum);

        Strat.Instance.gold += 50;
        PlayerPrefs.SetInt("gold", Strat.Instance.gold);

    }
    bool IsOneDay()
    {
        // The same calendar date as the last claim means the day is already claimed. An earlier
        // last claim allows a new claim, and a last claim in the future returns false.
        if (lastDay.Year == today.Year && lastDay.Month == today.Month && lastDay.Day == today.Day)
        {
            //之前签到过
            return false;
        }
        if (DateTime.Compare(lastDay, today) < 0)
        {
            //允许签到
            return true;
        }
        return false;
    }
}
