/*
 * Counts spheres that land in this bowl while stoneMap.noviceUI.isCountdownStrat is set.
 */
using UnityEngine;

public class NoviceBowl : MonoBehaviour
{
    StoneMap stoneMap;

    void Start()
    {
        stoneMap = GameObject.Find("Map").GetComponent<StoneMap>();
    }

    void Update()
    {

    }
    private void OnCollisionEnter(Collision collision)
    {
        // Reparenting a counted sphere under the bowl makes the parent check reject its later
        // contacts, so each sphere counts once.
        if (collision.gameObject.tag == "Sphere" && collision.gameObject.transform.parent != this.transform && stoneMap.noviceUI.isCountdownStrat)
        {
            stoneMap.sphereCount++;
            collision.gameObject.transform.parent = this.transform;
        }
    }

}
