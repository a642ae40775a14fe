/*
 * Drives a step-by-step guide in which each click updates noviceText and enables only the next
 * button. The order is forge → store → buy → back → forge, and the second forge click hides this
 * guide and shows forgingCanvas. A separate leven_1 button sets novice to 1, saves it and loads
 * scene 4.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class NoviceGuide : MonoBehaviour
{
    /// <summary>
    /// Set by the first forge click, so that the next forge click ends the guide instead of
    /// repeating the step.
    /// </summary>
    bool isForgingButton;

    public GameObject forgingCanvas;
    public Button ForgingButton;

    //store
    public GameObject StorePanel;
    public Text noviceText;
    public Button StoreButton;
    public Button BuyButton;
    public Button OutButton;

    public Button leven_1;

    void Start()
    {
        leven_1.onClick.AddListener(() =>
        {
            Strat.Instance.novice = 1;
            // Stored under the key "novice" so the value persists in PlayerPrefs.
            PlayerPrefs.SetInt("novice", Strat.Instance.novice);
            SceneManager.LoadScene(4);
        });
        ForgingButton.onClick.AddListener(() =>
        {
            if (isForgingButton)
            {
                gameObject.SetActive(false);
                forgingCanvas.SetActive(true);
                return;
            }

            // Moving the forge button's parent to first sibling draws it behind the other
            // children, and the images are made fully transparent.
            ForgingButton.transform.parent.SetAsFirstSibling();
            ForgingButton.transform.parent.GetComponent<Image>().color = new Color(1, 1, 1, 0);
            StorePanel.GetComponent<Image>().color = new Color(1, 1, 1, 0);
            noviceText.text = "打开商店\n购买你的第一把\n武器模型吧";

            StoreButton.interactable = true;
            ForgingButton.interactable = false;
            isForgingButton = true;
            });

        StoreButton.onClick.AddListener(() =>
        {
            noviceText.text = "点击购买\n购买你的第一把\n武器模型吧";
        });

        BuyButton.onClick.AddListener(() =>
        {
            noviceText.text = "购买成功\n点击返回开始锻造吧";
            BuyButton.interactable = false;
            OutButton.interactable = true;
        });

        OutButton.onClick.AddListener(() =>
        {
            noviceText.text = "点击锻造\n开始锻造\n你的第一把武器吧";
            ForgingButton.transform.parent.GetComponent<Image>().color = new Color(1, 1, 1, 0);
            StorePanel.GetComponent<Image>().color = new Color(1, 1, 1, 0);

            StoreButton.interactable = false;
            ForgingButton.interactable = true;
            // The store panel is sent behind the other children so the forge button is reachable
            // again.
            StorePanel.transform.SetAsFirstSibling();
        });
    }

    void Update()
    {

    }
}
