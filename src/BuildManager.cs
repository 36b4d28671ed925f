/*
 * Each grid cell tints its first child image when the mouse is over it: green while the cell is
 * empty and red once it holds a building. A left click on a green cell opens the shop panel and
 * marks the cell active, as long as water is false. ShopController later finds the active cell and
 * calls setBuild, which places a prefab at the second child's position.
 */
using UnityEngine;
using UnityEngine.UI;


public class BuildManager : MonoBehaviour
{
    public bool building = false;
    public GameObject shopPanel;
    public GameObject buttonUI;
    public bool water = false; 
    public bool activeCell = false;
    void Start()
    {
        
    }


    void Update()
    {
        if (shopPanel.active)
        {
            buttonUI.SetActive(false);
            return;
        }
        // The green test depends on OnMouseEnter having tinted this cell, so only a hovered, empty
        // cell opens the shop.
        if (Input.GetKeyDown(KeyCode.Mouse0) && transform.GetChild(0).GetComponent<Image>().color == Color.green && !water)
        {
            shopPanel.SetActive(true);
            activeCell = true;    
        }
    }
    void OnMouseEnter()
    {
        if (shopPanel.active)
        {
            return;
        }
        if (building)
        {
            transform.GetChild(0).GetComponent<Image>().color = Color.red;
        }
        else
        {
            transform.GetChild(0).GetComponent<Image>().color = Color.green;
        }
    }
    void OnMouseExit()
    {
        transform.GetChild(0).GetComponent<Image>().color = Color.white;
    }
    public void setBuild(GameObject build)
    {
        GameObject set = Instantiate(build);
        set.transform.position = transform.GetChild(1).transform.position;
        building = true;
        activeCell = false;        
    }
}
