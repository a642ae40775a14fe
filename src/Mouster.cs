using UnityEngine;

/// <summary>
/// The floating monster bobs between heights 1 and 2 and wraps across x = ±3. It attacks on a
/// random 1 or 2 second timer and loses playerAttack HP per click.
/// </summary>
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
    MousterUI mousterHP;
    int randomnum;
    float time;
    Animator mousAnim;
    private void Awake()
    {

    }
    private void Start()
    {
        circle = GameObject.Find("circle");
        circle.SetActive(false);
        mousAnim = GetComponent<Animator>();
        bulletsParent = GameObject.Find("bulletsParent");
        // The integer Random.Range excludes its max, so the attack interval is 1 or 2 seconds.
        randomnum = Random.Range(1, 3);
        mousterHP = GameObject.Find("Canvas").GetComponent<MousterUI>();
        playerAttack = Strat.Instance.playerAttackKnife;
        // In the first battle only, the circle marks the monster and the game stays paused until
        // it is clicked.
        if (Strat.Instance.circle == 0)
        {
            print(circle.name);
            Strat.Instance.circle++;
            PlayerPrefs.SetInt("circle", 1);
            circle.SetActive(true);
            circle.transform.position = transform.position + new Vector3(0, 0.7f, 0);
            Time.timeScale = 0;
            mousterHP.TextpanelUp();
        }
    }

    void Update()
    {
        if (!mousterHP.end)
        {
            mobilePath();
            moving();
            generateBullets();

            // A click whose ray misses, or hits anything not tagged Respawn, resets the hit streak
            // to 0.
            if (Input.GetMouseButtonDown(0))
            {
                RaycastHit hit2;
                //创建一条射线，方向为从摄影机到点击坐标
                if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit2))
                {
                    if (hit2.collider.tag != "Respawn")
                    {
                        mousterHP.HitCount = 0;
                    }
                }
                else
                {
                    mousterHP.HitCount = 0;
                }
            }
        }

    }
    void mobilePath()
    {
        // At the top the monster turns down and picks left or right at random. At the bottom it
        // only turns up, so its sideways drift carries over.
        if (transform.position.y >= 2)
        {
            upSpeed = -0.6f;
            int a = Random.Range(0, 2);
            if (a == 0)
            {
                leftSpeed = 0.6f;
            }
            if (a == 1)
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
        // The tilt follows vertical direction: 0.6 × 25 gives 15 degrees per second.
        transform.Rotate(Vector3.back * upSpeed * Time.deltaTime * 25);
        if (transform.position.x > 3)
        {
            // Leaving one side brings the monster in at the other.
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
        if (!mousterHP.end)
        {
            MusicManager.Instance.Play("Att");
            GameObject hit_ = Instantiate(hit);
            Vector3 screenPos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10f));
            hit_.transform.position = new Vector3(screenPos.x, screenPos.y, -1f);
            mousterHP.monsterHP -= playerAttack;
            mousterHP.HitCount++;
            // Unpauses only if the hint pause is active.
            if (Time.timeScale == 0)
            {
                Time.timeScale = 1;
                mousterHP.TextpanelDown();
                circle.SetActive(false);
            }
        }
    }
    void generateBullets()
    {
        time += Time.deltaTime;
        if (time > randomnum)
        {
            // Only the attack animation is triggered here. The fireball itself is created in
            // generateB.
            mousAnim.SetTrigger("att");
            randomnum = Random.Range(1, 3);
            time = 0;
        }
    }
    //生成火球子弹
    void generateB()
    {
        GameObject Bullets1 = Instantiate(bullets, bulletsParent.transform);
        Bullets1.transform.position = transform.position;
    }
}
