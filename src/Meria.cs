/*
 * In Start, adds one resident, one unit of resident capacity and one building to the tagged
 * resource controller.
 */
using UnityEngine;

public class Meria : MonoBehaviour
{
    GameObject resources;
    void Start()
    {
        resources = GameObject.FindGameObjectWithTag("resourceController");
        resources.GetComponent<RecourcesController>().resident += 1;
        resources.GetComponent<RecourcesController>().maxResident += 1;
        resources.GetComponent<RecourcesController>().building += 1;

    }
}
