/*
 * Runs the build shop. Each frame it writes every building's money, food and stone price into its
 * labels, and its public methods serve as button handlers. A build method compares the resource
 * panel's totals with that building's price and shows the resource error if any total falls short.
 * Otherwise it walks allCell's children, finds the cell that BuildManager marked active and not
 * yet built, has that cell place the prefab, and deducts the price. Cancel then hides the panel
 * and the errors, restores the button UI and clears the active flag.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ShopController : MonoBehaviour
{
    /// <summary>
    /// Prefabs placed by the matching Build method; each goes to BuildManager.setBuild, which
    /// instantiates it at the cell's second child.
    /// </summary>
    [Header("Build")]
    public GameObject meria;
    public GameObject house;
    public GameObject house2;
    public GameObject block;
    public GameObject mill;
    public GameObject factory;
    public GameObject pole;
    public GameObject nuclearPlant;
    public GameObject skyscraper;
    public GameObject house3;
    [Header("Other")]
    public GameObject shopPanel;
    public GameObject buttonUI;
    public GameObject allCell;
    public GameObject resourcesPanel;
    /// <summary>
    /// Set once the meria has been placed and never cleared in this class, so later BuildMeria
    /// calls only show errorMeria.
    /// </summary>
    public bool meriaBuild = false;
    [Header("ErrorMessage")]
    public GameObject errorResources;
    public GameObject errorMeria;
    [Header("Price Build Meria")]
    public int moneyPrice;
    public int eatPrice;
    public int stonePrice;
    public Text moneyText;
    public Text eatText;
    public Text stoneText;
    [Header("Price Build House")]
    public int moneyPrice1;
    public int eatPrice1;
    public int stonePrice1;
    public Text moneyText1;
    public Text eatText1;
    public Text stoneText1;
    [Header("Price Build House2")]
    public int moneyPrice3;
    public int eatPrice3;
    public int stonePrice3;
    public Text moneyText3;
    public Text eatText3;
    public Text stoneText3;
    [Header("Price Build Block")]
    public int moneyPrice4;
    public int eatPrice4;
    public int stonePrice4;
    public Text moneyText4;
    public Text eatText4;
    public Text stoneText4;
    [Header("Price Build Mill")]
    public int moneyPrice5;
    public int eatPrice5;
    public int stonePrice5;
    public Text moneyText5;
    public Text eatText5;
    public Text stoneText5;
    [Header("Price Build Factory")]
    public int moneyPrice2;
    public int eatPrice2;
    public int stonePrice2;
    public Text moneyText2;
    public Text eatText2;
    public Text stoneText2;
    [Header("Price Build Pole")]
    public int moneyPrice6;
    public int eatPrice6;
    public int stonePrice6;
    public Text moneyText6;
    public Text eatText6;
    public Text stoneText6;
    [Header("Price Build Skyscraper")]
    public int moneyPrice7;
    public int eatPrice7;
    public int stonePrice7;
    public Text moneyText7;
    public Text eatText7;
    public Text stoneText7;
    [Header("Price Build Nuclear Plant")]
    public int moneyPrice8;
    public int eatPrice8;
    public int stonePrice8;
    public Text moneyText8;
    public Text eatText8;
    public Text stoneText8;
    [Header("Price Build House3")]
    public int moneyPrice9;
    public int eatPrice9;
    public int stonePrice9;
    public Text moneyText9;
    public Text eatText9;
    public Text stoneText9;

    void Start()
    {
    }

    /// <summary>
    /// Copies every price into its label each frame, so a price changed in the Inspector during
    /// play shows at once. All 30 Text fields must be assigned.
    /// </summary>
    void Update()
    {
        moneyText.text = moneyPrice.ToString();
        eatText.text = eatPrice.ToString();
        stoneText.text = stonePrice.ToString();

        moneyText1.text = moneyPrice1.ToString();
        eatText1.text = eatPrice1.ToString();
        stoneText1.text = stonePrice1.ToString();

        moneyText2.text = moneyPrice2.ToString();
        eatText2.text = eatPrice2.ToString();
        stoneText2.text = stonePrice2.ToString();

        moneyText3.text = moneyPrice3.ToString();
        eatText3.text = eatPrice3.ToString();
        stoneText3.text = stonePrice3.ToString();

        moneyText4.text = moneyPrice4.ToString();
        eatText4.text = eatPrice4.ToString();
        stoneText4.text = stonePrice4.ToString();

        moneyText5.text = moneyPrice5.ToString();
        eatText5.text = eatPrice5.ToString();
        stoneText5.text = stonePrice5.ToString();

        moneyText6.text = moneyPrice6.ToString();
        eatText6.text = eatPrice6.ToString();
        stoneText6.text = stonePrice6.ToString();

        moneyText7.text = moneyPrice7.ToString();
        eatText7.text = eatPrice7.ToString();
        stoneText7.text = stonePrice7.ToString();

        moneyText8.text = moneyPrice8.ToString();
        eatText8.text = eatPrice8.ToString();
        stoneText8.text = stonePrice8.ToString();

        moneyText9.text = moneyPrice9.ToString();
        eatText9.text = eatPrice9.ToString();
        stoneText9.text = stonePrice9.ToString();
    }

    /// <summary>
    /// Closes the shop, either from a button or after a build attempt. It hides both errors and the
    /// panel, brings back the button UI, and clears activeCell on the first child found with it
    /// set, stopping the search there.
    /// </summary>
    public void Cancel()
    {
        errorMeria.SetActive(false);
        errorResources.SetActive(false);
        shopPanel.SetActive(false);
        buttonUI.SetActive(true);
        // Each child of allCell is read through GetComponent<BuildManager>, so every child needs
        // that component for this loop to run.
        for (int i = 0; i < allCell.transform.childCount; i++)
        {
            if (allCell.transform.GetChild(i).GetComponent<BuildManager>().activeCell == true)
            {
                allCell.transform.GetChild(i).GetComponent<BuildManager>().activeCell = false;
                break;
            }
        }        
    }

    /// <summary>
    /// Places the meria on the active cell, but only if it has not been built yet and all three
    /// totals cover its price.
    /// </summary>
    public void BuildMeria()
    {
        // A second meria is refused before any resource check, and the panel stays open with
        // errorMeria showing.
        if (meriaBuild)
        { 
            errorMeria.SetActive(true);
            return;
        }
        
        // Each resource is checked on its own. For example, money 50, food 20 and stone 5 against
        // a price of 40, 10 and 10 fails on stone alone, which shows the resource error and leaves
        // the panel open.
        if (resourcesPanel.GetComponent<RecourcesController>().money < moneyPrice || resourcesPanel.GetComponent<RecourcesController>().eat < eatPrice || resourcesPanel.GetComponent<RecourcesController>().stone < stonePrice)
        {
            errorResources.SetActive(true);
        }
        else
        {
            for (int i = 0; i < allCell.transform.childCount; i++)
            {
                // Only a cell that is both active and unbuilt gets the prefab. setBuild then sets
                // building to true and activeCell to false, so the same cell cannot match again.
                if (allCell.transform.GetChild(i).GetComponent<BuildManager>().activeCell == true && allCell.transform.GetChild(i).GetComponent<BuildManager>().building == false)
                {
                    allCell.transform.GetChild(i).GetComponent<BuildManager>().setBuild(meria);
                    // The flag and the charge come after placement, so if no cell qualifies,
                    // nothing is spent and meriaBuild stays false.
                    meriaBuild = true;
                    resourcesPanel.GetComponent<RecourcesController>().money -= moneyPrice;
                    resourcesPanel.GetComponent<RecourcesController>().eat -= eatPrice;
                    resourcesPanel.GetComponent<RecourcesController>().stone -= stonePrice;
                }
            }
            // Once the price check passes, Cancel closes the shop whether or not a cell was found.
            Cancel();
        }
        
    }
    /// <summary>
    /// Places the house prefab at the suffix-1 prices, using the same check, placement and charge
    /// as BuildMeria but with no once-only flag.
    /// </summary>
    public void BuildHouse()
    {
        // Only a strictly smaller total is refused. With money 100 and moneyPrice1 100 the check
        // passes, and the charge leaves money at 0.
        if (resourcesPanel.GetComponent<RecourcesController>().money < moneyPrice1 || resourcesPanel.GetComponent<RecourcesController>().eat < eatPrice1 || resourcesPanel.GetComponent<RecourcesController>().stone < stonePrice1)
        {
            errorResources.SetActive(true);
        }
        else
        {
            for (int i = 0; i < allCell.transform.childCount; i++)
            {
                if (allCell.transform.GetChild(i).GetComponent<BuildManager>().activeCell == true && allCell.transform.GetChild(i).GetComponent<BuildManager>().building == false)
                {
                    allCell.transform.GetChild(i).GetComponent<BuildManager>().setBuild(house);
                    // Charging happens per placed cell, so each placement lowers money, food and
                    // stone by exactly the suffix-1 prices.
                    resourcesPanel.GetComponent<RecourcesController>().money -= moneyPrice1;
                    resourcesPanel.GetComponent<RecourcesController>().eat -= eatPrice1;
                    resourcesPanel.GetComponent<RecourcesController>().stone -= stonePrice1;
                }
            }
            // Cancel also hides any errorResources left over from an earlier failed attempt.
            Cancel();
        }
    }
    /// <summary>
    /// Places house2 at the suffix-3 prices, which appear in the Inspector under the House2 header.
    /// </summary>
    public void BuildHouse2()
    {
        if (resourcesPanel.GetComponent<RecourcesController>().money < moneyPrice3 || resourcesPanel.GetComponent<RecourcesController>().eat < eatPrice3 || resourcesPanel.GetComponent<RecourcesController>().stone < stonePrice3)
        {
            errorResources.SetActive(true);
        }
        else
        {
            for (int i = 0; i < allCell.transform.childCount; i++)
            {
                // The loop reads every child of allCell even after a placement; a built cell no
                // longer matches because setBuild has cleared its activeCell.
                if (allCell.transform.GetChild(i).GetComponent<BuildManager>().activeCell == true && allCell.transform.GetChild(i).GetComponent<BuildManager>().building == false)
                {
                    allCell.transform.GetChild(i).GetComponent<BuildManager>().setBuild(house2);
                    resourcesPanel.GetComponent<RecourcesController>().money -= moneyPrice3;
                    resourcesPanel.GetComponent<RecourcesController>().eat -= eatPrice3;
                    resourcesPanel.GetComponent<RecourcesController>().stone -= stonePrice3;
                }
            }
            Cancel();
        }
    }
    /// <summary>
    /// Places the block prefab at the suffix-4 prices.
    /// </summary>
    public void BuildBlock()
    {
        // On failure only errorResources appears; the panel stays open so another building can be
        // chosen, and the cell keeps its active flag.
        if (resourcesPanel.GetComponent<RecourcesController>().money < moneyPrice4 || resourcesPanel.GetComponent<RecourcesController>().eat < eatPrice4 || resourcesPanel.GetComponent<RecourcesController>().stone < stonePrice4)
        {
            errorResources.SetActive(true);
        }
        else
        {
            for (int i = 0; i < allCell.transform.childCount; i++)
            {
                if (allCell.transform.GetChild(i).GetComponent<BuildManager>().activeCell == true && allCell.transform.GetChild(i).GetComponent<BuildManager>().building == false)
                {
                    allCell.transform.GetChild(i).GetComponent<BuildManager>().setBuild(block);
                    resourcesPanel.GetComponent<RecourcesController>().money -= moneyPrice4;
                    resourcesPanel.GetComponent<RecourcesController>().eat -= eatPrice4;
                    resourcesPanel.GetComponent<RecourcesController>().stone -= stonePrice4;
                }
            }
            Cancel();

        }
    }
    /// <summary>
    /// Places the mill prefab at the suffix-5 prices.
    /// </summary>
    public void BuildMill()
    {
        // A price of 0 in any resource passes that part of the check whenever the total is zero or
        // more.
        if (resourcesPanel.GetComponent<RecourcesController>().money < moneyPrice5 || resourcesPanel.GetComponent<RecourcesController>().eat < eatPrice5 || resourcesPanel.GetComponent<RecourcesController>().stone < stonePrice5)
        {
            errorResources.SetActive(true);
        }
        else
        {
            for (int i = 0; i < allCell.transform.childCount; i++)
            {
                if (allCell.transform.GetChild(i).GetComponent<BuildManager>().activeCell == true && allCell.transform.GetChild(i).GetComponent<BuildManager>().building == false)
                {
                    allCell.transform.GetChild(i).GetComponent<BuildManager>().setBuild(mill);
                    resourcesPanel.GetComponent<RecourcesController>().money -= moneyPrice5;
                    resourcesPanel.GetComponent<RecourcesController>().eat -= eatPrice5;
                    resourcesPanel.GetComponent<RecourcesController>().stone -= stonePrice5;
                }
            }
            Cancel();

        }
    }
    /// <summary>
    /// Places the factory prefab at the suffix-2 prices, which appear under the Factory header
    /// rather than a second group.
    /// </summary>
    public void BuildFactory()
    {
        // For example, money 30 against moneyPrice2 40 fails here even when food and stone are
        // plentiful.
        if (resourcesPanel.GetComponent<RecourcesController>().money < moneyPrice2 || resourcesPanel.GetComponent<RecourcesController>().eat < eatPrice2 || resourcesPanel.GetComponent<RecourcesController>().stone < stonePrice2)
        {
            errorResources.SetActive(true);
        }
        else
        {
            for (int i = 0; i < allCell.transform.childCount; i++)
            {
                if (allCell.transform.GetChild(i).GetComponent<BuildManager>().activeCell == true && allCell.transform.GetChild(i).GetComponent<BuildManager>().building == false)
                {
                    allCell.transform.GetChild(i).GetComponent<BuildManager>().setBuild(factory);
                    resourcesPanel.GetComponent<RecourcesController>().money -= moneyPrice2;
                    resourcesPanel.GetComponent<RecourcesController>().eat -= eatPrice2;
                    resourcesPanel.GetComponent<RecourcesController>().stone -= stonePrice2;
                }
            }
            // After this, the cell's BuildManager reports building true, so hovering it turns red
            // and clicks no longer reopen the shop.
            Cancel();
        }
    
    }
    /// <summary>
    /// Places the pole prefab at the suffix-6 prices.
    /// </summary>
    public void BuildPole()
    {
        if (resourcesPanel.GetComponent<RecourcesController>().money < moneyPrice6 || resourcesPanel.GetComponent<RecourcesController>().eat < eatPrice6 || resourcesPanel.GetComponent<RecourcesController>().stone < stonePrice6)
        {
            errorResources.SetActive(true);
        }
        else
        {
            for (int i = 0; i < allCell.transform.childCount; i++)
            {
                if (allCell.transform.GetChild(i).GetComponent<BuildManager>().activeCell == true && allCell.transform.GetChild(i).GetComponent<BuildManager>().building == false)
                {
                    // The placed object appears at the cell's second child, not at the cell's own
                    // position.
                    allCell.transform.GetChild(i).GetComponent<BuildManager>().setBuild(pole);
                    resourcesPanel.GetComponent<RecourcesController>().money -= moneyPrice6;
                    resourcesPanel.GetComponent<RecourcesController>().eat -= eatPrice6;
                    resourcesPanel.GetComponent<RecourcesController>().stone -= stonePrice6;
                }
            }
            Cancel();
        }
    }
    /// <summary>
    /// Places the skyscraper prefab at the suffix-7 prices.
    /// </summary>
    public void BuildSkyscraper()
    {
        if (resourcesPanel.GetComponent<RecourcesController>().money < moneyPrice7 || resourcesPanel.GetComponent<RecourcesController>().eat < eatPrice7 || resourcesPanel.GetComponent<RecourcesController>().stone < stonePrice7)
        {
            errorResources.SetActive(true);
        }
        else
        {
            for (int i = 0; i < allCell.transform.childCount; i++)
            {
                if (allCell.transform.GetChild(i).GetComponent<BuildManager>().activeCell == true && allCell.transform.GetChild(i).GetComponent<BuildManager>().building == false)
                {
                    allCell.transform.GetChild(i).GetComponent<BuildManager>().setBuild(skyscraper);
                    // Totals are only lowered here after the check above, so money, food and stone
                    // cannot drop below zero through this method.
                    resourcesPanel.GetComponent<RecourcesController>().money -= moneyPrice7;
                    resourcesPanel.GetComponent<RecourcesController>().eat -= eatPrice7;
                    resourcesPanel.GetComponent<RecourcesController>().stone -= stonePrice7;
                }
            }
            Cancel();
        }
    }
    /// <summary>
    /// Places the nuclear plant prefab at the suffix-8 prices.
    /// </summary>
    public void BuildNuclearPlant()
    {
        if (resourcesPanel.GetComponent<RecourcesController>().money < moneyPrice8 || resourcesPanel.GetComponent<RecourcesController>().eat < eatPrice8 || resourcesPanel.GetComponent<RecourcesController>().stone < stonePrice8)
        {
            errorResources.SetActive(true);
        }
        else
        {
            for (int i = 0; i < allCell.transform.childCount; i++)
            {
                // The cell must have been clicked while green, which sets activeCell, and must
                // still be unbuilt to receive the prefab.
                if (allCell.transform.GetChild(i).GetComponent<BuildManager>().activeCell == true && allCell.transform.GetChild(i).GetComponent<BuildManager>().building == false)
                {
                    allCell.transform.GetChild(i).GetComponent<BuildManager>().setBuild(nuclearPlant);
                    resourcesPanel.GetComponent<RecourcesController>().money -= moneyPrice8;
                    resourcesPanel.GetComponent<RecourcesController>().eat -= eatPrice8;
                    resourcesPanel.GetComponent<RecourcesController>().stone -= stonePrice8;
                }
            }
            Cancel();
        }
    }
    /// <summary>
    /// Places the third house prefab at the suffix-9 prices, the last group in the Inspector.
    /// </summary>
    public void BuildHouse3()
    {
        if (resourcesPanel.GetComponent<RecourcesController>().money < moneyPrice9 || resourcesPanel.GetComponent<RecourcesController>().eat < eatPrice9 || resourcesPanel.GetComponent<RecourcesController>().stone < stonePrice9)
        {
            errorResources.SetActive(true);
        }
        else
        {
            for (int i = 0; i < allCell.transform.childCount; i++)
            {
                if (allCell.transform.GetChild(i).GetComponent<BuildManager>().activeCell == true && allCell.transform.GetChild(i).GetComponent<BuildManager>().building == false)
                {
                    allCell.transform.GetChild(i).GetComponent<BuildManager>().setBuild(house3);
                    resourcesPanel.GetComponent<RecourcesController>().money -= moneyPrice9;
                    resourcesPanel.GetComponent<RecourcesController>().eat -= eatPrice9;
                    resourcesPanel.GetComponent<RecourcesController>().stone -= stonePrice9;
                }
            }
            // Showing the button UI again here undoes BuildManager hiding it while the panel was
            // open.
            Cancel();
        }
    }
}
