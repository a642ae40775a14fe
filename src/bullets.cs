/*
 * A fireball that flies in a straight line toward where the player stood when it spawned, at 2
 * units per second. Clicking it destroys it with a slash effect. Touching a collider tagged Player
 * subtracts the monster's attack from the player's HP on MousterUI, tints the hit overlay red and
 * destroys the fireball.
 */
using UnityEngine;

public class bullets : MonoBehaviour
{
    float time;
    GameObject circle;
    public GameObject hit;
    public GameObject daoGuang;
    Vector3 directionPos;
    Vector3 playerPos;
    MousterUI mousterUI;
    void Start()
    {
        mousterUI = GameObject.Find("Canvas").GetComponent<MousterUI>();
        circle = GameObject.Find("circle");
        playerPos = GameObject.Find("player").transform.position;
        // The direction is fixed at spawn, so the bullet does not follow later player movement.
        directionPos = playerPos - transform.position;
    }
    private void OnMouseEnter()
    {

    }
    void Update()
    {
        time += Time.deltaTime;
        if (time > 0.7f)
        {
            // The first bullet to pass 0.7 seconds while circle_1 is 0 pauses the game with a
            // pointer circle and hint text; the counter and the PlayerPrefs key stop this from
            // repeating.
            if (Strat.Instance.circle_1 == 0)
            {
                mousterUI.textpaneltext.text = ("元素怪的攻击是可以\n抵消的点击试试把");
                Strat.Instance.circle_1++;
                PlayerPrefs.SetInt("circle_1", 1);
                mousterUI.circle_.SetActive(true);
                mousterUI.circle_.transform.position = transform.position;
                Time.timeScale = 0;
                mousterUI.TextpanelUp();
            }
        }
        if (!mousterUI.end)
        {
            // Bullets freeze in place once MousterUI reports the end.
            transform.position += (directionPos.normalized * 2) * Time.deltaTime;
        }
    }
    private void OnMouseDown()
    {
        GameObject daoGuangClone = Instantiate(daoGuang);
        Vector3 screenPos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10f));
        daoGuangClone.transform.position = new Vector3(screenPos.x, screenPos.y, -1f);
        MusicManager.Instance.Play("Att");
        Destroy(gameObject);

        // Clicking the bullet is what ends that tutorial pause.
        if (Time.timeScale == 0)
        {
            Time.timeScale = 1;
            mousterUI.TextpanelDown();
            mousterUI.circle_.SetActive(false);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            MusicManager.Instance.Play("Hit");
            mousterUI.playerHP -= mousterUI.monsterAttack;
            mousterUI.playerHit.color = new Color(1, 0, 0, 0.25f);
            GameObject hitClone = Instantiate(hit);
            hitClone.transform.position = transform.position;
            Destroy(gameObject);
        }
    }
}
