/*
 * Handles a register button: too-short fields show the prompt, while valid ones show a waiting
 * message, set novice to 2 and load scene 1 after three seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class Registered : MonoBehaviour
{
    public GameObject prompt;
    public InputField account;
    public InputField pass;
    bool isStrat = false;
    float time;
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(() =>
        {
            // Account and password each need at least 8 characters; otherwise the prompt
            // auto-hides as usual.
            if (account.text.Length< 8)
            {
                prompt.SetActive(true);
                return;
            }
            if (pass.text.Length < 8)
            {
                prompt.SetActive(true);
                return;
            }

            isStrat = true;
            prompt.SetActive(true);
            // Disabling Prompt keeps the waiting message on screen instead of hiding it after 0.7
            // s.
            prompt.GetComponent<Prompt>().enabled = false;
            prompt.GetComponentInChildren<Text>().text = "正在进入游戏\n请等待...";

            Strat.Instance.novice = 2;
            PlayerPrefs.SetInt("novice", 2);
        });

    }
    private void Update()
    {
        if (isStrat)
        {
            time += Time.deltaTime;
        }

        if (time > 3)
        {
            SceneManager.LoadScene(1);
        }
    }
}
