/*
 * Counts how often a collider tagged "Player" enters this trigger, playing the "Iron" sound each
 * time. On the first frame after the eleventh entry, it swaps the parent's child 0 for child 2 and
 * child 1 for child 3, each only if it was active, and does this once.
 */
using UnityEngine;

public class LeftTrig : MonoBehaviour
{
    int count = 0;
    bool isSwitchKnife;
    // Start is called before the first frame update
    void Start()
    {
        isSwitchKnife = true;
    }

    // Update is called once per frame
    void Update()
    {
        // Because the test is strictly greater than ten, eleven entries are needed; isSwitchKnife
        // is cleared at the end so the swap never repeats.
        if (isSwitchKnife && count >10)
        {
            if (this.transform.parent.GetChild(0).gameObject.activeInHierarchy)
            {
                //关闭前面的灰色刀
                this.transform.parent.GetChild(0).gameObject.SetActive(false);
                //打开前面的绿色刀
                this.transform.parent.GetChild(2).gameObject.SetActive(true);
            }
            if (this.transform.parent.GetChild(1).gameObject.activeInHierarchy)
            {
                //关闭侧面的灰色刀
                this.transform.parent.GetChild(1).gameObject.SetActive(false);
                //打开侧面的绿色刀
                this.transform.parent.GetChild(3).gameObject.SetActive(true);
            }
           
            isSwitchKnife = false;
        }
    }
    private void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.tag == "Player")
        {
            MusicManager.Instance.Play("Iron");
            count++;
        }

    }
}
