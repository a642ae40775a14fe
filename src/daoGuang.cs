using UnityEngine;

public class daoGuang : MonoBehaviour
{
    SpriteRenderer daoGuangRenderer;
    // Start is called before the first frame update
    void Start()
    {
        daoGuangRenderer = GetComponent<SpriteRenderer>();
        // The integer Random.Range excludes its max, so the angle is 0 to 360.
        transform.localEulerAngles = new Vector3(0, 0, Random.Range(0, 361));

    }

    // Update is called once per frame
    void Update()
    {
        if (daoGuangRenderer.color.a > 0)
        {
            // Each frame moves 3% of the way to transparent. Once alpha reaches 0 the object is
            // destroyed.
            daoGuangRenderer.color = Color32.Lerp(daoGuangRenderer.color, new Color32(255, 255, 255, 0), 0.03f);
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
