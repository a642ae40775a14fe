using UnityEngine;

/// <summary>
/// Has no behaviour; it only exists as a component.
/// </summary>
public class PlayerHit : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
