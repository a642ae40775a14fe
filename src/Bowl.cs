using UnityEngine;

/// <summary>
/// Collects spheres in the forging scene: each new one that hits is counted in the map and
/// reparented under this object.
/// </summary>
public class Bowl : MonoBehaviour
{
    ForgingMap stoneMap;
    // Start is called before the first frame update
    void Start()
    {
        stoneMap = GameObject.Find("Map").GetComponent<ForgingMap>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnCollisionEnter(Collision collision)
    {

        // The parent check stops a sphere already held here from being counted again when it
        // collides a second time.
        if (collision.gameObject.tag == "Sphere" && collision.gameObject.transform.parent != this.gameObject.transform)
        {
            stoneMap.sphereCount++;
            collision.gameObject.transform.parent= this.gameObject.transform;
        }
    }
}
