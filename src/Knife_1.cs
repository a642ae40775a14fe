using UnityEngine;

/// <summary>
/// Spins around its local Z axis at Speed degrees per second.
/// </summary>
public class Knife_1 : MonoBehaviour
{
    public float Speed;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        this.transform.Rotate(Vector3.forward * Speed * Time.deltaTime);
    }
}
