/*
 * Adds one building to the tagged resource controller in Start. Then, every taxAdd seconds, it
 * adds stone times tax to the controller's stone; for example, stone 3 and tax 2 give 6 per
 * period.
 */
using UnityEngine;


public class Factory : MonoBehaviour
{
    public int stone;
    public int tax;
    public int taxAdd;
    private float taxTime;
    GameObject resources;
    void Start()
    {
        resources = GameObject.FindGameObjectWithTag("resourceController");
        resources.GetComponent<RecourcesController>().building += 1;
    }


    void Update()
    {
        Tax();
    }
    void Tax()
    {
        taxTime = taxTime + 1f * Time.deltaTime;
        if (taxTime >= taxAdd)
        {
            int addTax = stone * tax;
            resources.GetComponent<RecourcesController>().stone += addTax;
            taxTime = 0;
        }
    }
}
