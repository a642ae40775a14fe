/*
 * Shows a popup for 0.7 seconds each time it is enabled, then deactivates its own GameObject.
 */
using UnityEngine;

public class Prompt : MonoBehaviour
{
    float time;
    void Start()
    {
        
    }

    private void OnEnable()
    {
        time = 0.7f;
    }

    // Update is called once per frame
    void Update()
    {
        time -= Time.deltaTime;

        if (time < 0)
        {
            gameObject.SetActive(false);
        }
    }
}
