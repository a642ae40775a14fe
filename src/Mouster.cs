/*
 * Controls a flying monster that zigzags inside a fixed box, wraps from side to side and fires its
 * attack trigger at random intervals. Clicking it spawns a hit effect, lowers the monster HP kept
 * on MousterUI and adds to the hit count. A click on nothing, or on a collider not tagged Respawn,
 * resets that count.
 */
using UnityEngine;

public class Mouster : MonoBehaviour
{
    [SerializeField]
    GameObject circle;

    public GameObject hit;
    GameObject bulletsParent;
    public GameObject bullets;
    float upSpeed;
    float leftSpeed;
    float playerAttack;
    MousterUI mousterUI;
    int attackInterval;
    float time;
    Animator mousterAnim;
    private void Awake()
    {

    }
    private void Start()
    {
        circle = GameObject.Find("circle");
        circle.SetActive(false);
        mousterAnim = GetComponent<Animator>();
        bulletsParent = GameObject.Find("bulletsParent");
        // Random.Range with ints excludes the upper bound, so the interval is 1 or 2 seconds.
        attackInterval = Random.Range(1, 3);
        mousterUI = GameObject.Find("Canvas").GetComponent<MousterUI>();
        playerAttack = Strat.Instance.playerAttackKnife;
        // The tutorial runs only once, because the counter and the PlayerPrefs key are set here.
        // timeScale 0 freezes movement and timers until OnMouseDown sets it back to 1.
        if (Strat.Instance.circle == 0)
        {
            print(circle.name);
            Strat.Instance.circle++;
            PlayerPrefs.SetInt("circle", 1);
            circle.SetActive(true);
            circle.transform.position = transform.position + new Vector3(0, 0.7f, 0);
            Time.timeScale = 0;
            mousterUI.TextpanelUp();
        }
    }

    void Update()
    {
        if (!mousterUI.end)
        {
            movePath();
            moving();
            generateBullets();

            if (Input.GetMouseButtonDown(0))
            {
                RaycastHit hitInfo;
                //创建一条射线，方向为从摄影机到点击坐标
                if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hitInfo))
                {
                    if (hitInfo.collider.tag != "Respawn")
                    {
                        mousterUI.HitCount = 0;
                    }
                }
                else
                {
                    mousterUI.HitCount = 0;
                }
            }
        }

    }
    void movePath()
    {
        // At the top it turns down and picks left or right at random; at the bottom it turns up
        // and keeps its sideways direction.
        if (transform.position.y >= 2)
        {
            upSpeed = -0.6f;
            int direction = Random.Range(0, 2);
            if (direction == 0)
            {
                leftSpeed = 0.6f;
            }
            if (direction == 1)
            {
                leftSpeed = -0.6f;
            }
        }

        if (transform.position.y <= 1)
        {
            upSpeed = 0.6f;
        }
    }
    void moving()
    {
        transform.position += new Vector3(leftSpeed, upSpeed, 0) * Time.deltaTime;
        // Tilts 15 degrees per second one way while rising and the other way while falling.
        transform.Rotate(Vector3.back * upSpeed * Time.deltaTime * 25);
        if (transform.position.x > 3)
        {
            // Reappears 0.01 inside the opposite edge so the next frame does not wrap it back; z
            // is reset to 0.
            transform.position = new Vector3(-2.99f, transform.position.y, 0);
        }
        if (transform.position.x < -3)
        {
            transform.position = new Vector3(2.99f, transform.position.y, 0);
        }
    }
    private void OnMouseEnter()
    {
    }

    private void OnMouseDown()
    {
        if (!mousterUI.end)
        {
            MusicManager.Instance.Play("Att");
            GameObject hitClone = Instantiate(hit);
            Vector3 screenPos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10f));
            // The effect goes to the click's world point 10 units from the camera, pulled to z =
            // -1.
            hitClone.transform.position = new Vector3(screenPos.x, screenPos.y, -1f);
            mousterUI.monsterHP -= playerAttack;
            mousterUI.HitCount++;
            if (Time.timeScale == 0)
            {
                Time.timeScale = 1;
                mousterUI.TextpanelDown();
                circle.SetActive(false);
            }
        }
    }
    void generateBullets()
    {
        time += Time.deltaTime;
        if (time > attackInterval)
        {
            // Each elapsed interval fires the att trigger and draws a new 1- or 2-second interval.
            mousterAnim.SetTrigger("att");
            attackInterval = Random.Range(1, 3);
            time = 0;
        }
    }
    //生成火球子弹
    void generateB()
    {
        GameObject bullet = Instantiate(bullets, bulletsParent.transform);
        bullet.transform.position = transform.position;
    }
}
