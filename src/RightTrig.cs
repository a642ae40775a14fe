using UnityEngine;

/// <summary>
/// Same as LeftTrig, but it expects a different sibling order.
/// </summary>
public class RightTrig : MonoBehaviour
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
        // The swap needs at least 11 hits and happens a single time.
        if (isSwitchKnife && count > 10)
        {
            // Here child 0 becomes child 1 and child 2 becomes child 3, so the hierarchy must
            // follow this order.
            if (this.transform.parent.GetChild(0).gameObject.activeInHierarchy)
            {
                //关闭前面的灰色刀
                this.transform.parent.GetChild(0).gameObject.SetActive(false);
                //打开前面的绿色刀
                this.transform.parent.GetChild(1).gameObject.SetActive(true);
            }
            if (this.transform.parent.GetChild(2).gameObject.activeInHierarchy)
            {
                //关闭侧面的灰色刀
                this.transform.parent.GetChild(2).gameObject.SetActive(false);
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
