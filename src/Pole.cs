/*
 * Adds one building to the controller in Start. Then, every taxAdd seconds, it adds eat times tax
 * to the controller's food; for example, eat 5 and tax 2 give 10 food per period.
 */
using UnityEngine;


public class Pole : MonoBehaviour
{
    public int eat;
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
            int addTax = eat * tax;
            resources.GetComponent<RecourcesController>().eat += addTax;
            taxTime = 0;
        }
    }
}
