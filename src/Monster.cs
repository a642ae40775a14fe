using UnityEngine;

/// <summary>
/// Logs to the console on mouse hover and click, to check pointer events.
/// </summary>
public class Monster : MonoBehaviour
{
  

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnMouseEnter()
    {
        print(111);
    }
    private void OnMouseDown()
    {
        print(2222);
    }
}
