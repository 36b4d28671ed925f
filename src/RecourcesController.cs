/*
 * Holds the shared city totals that buildings and the shop add to and take from. Each frame it
 * redraws the resource text, clamps food and residents at zero, and toggles the warning objects.
 */
using UnityEngine;
using UnityEngine.UI;


public class RecourcesController : MonoBehaviour
{
    public Text resourcesText;
    [Header("Resources")]
    public int money;
    public int eat;
    private int maxEat;
    public int stone;
    private int maxStone;
    public int resident;
    public int maxResident;
    public int building;
    [Header("Error message")]
    public GameObject moneyMessage;
    public GameObject eatMessage;
    public GameObject stoneMessage;
    void Update()
    {
        // The label is built before the clamps below, so a negative value can appear for one
        // frame.
        resourcesText.text = "  Монеты: " + money.ToString() + "   Еды: " + eat.ToString() + "  Камней: " + stone.ToString() + "   Жителей: " + resident.ToString()+"/"+maxResident;
        if (eat < 0)
        {
            eat = 0;
        }
        if (resident < 0)
        {
            resident = 0;
        }
        
        // The money warning appears below 10 coins, while the stone warning uses zero as its
        // threshold.
        if (money < 10)
        {
            moneyMessage.SetActive(true);
        }
        else
        {
            moneyMessage.SetActive(false);
        }

        if (eat < 0)
        {
            eatMessage.SetActive(true);
        }
        else
        {
            eatMessage.SetActive(false);
        }

        if (stone < 0)
        {
            stoneMessage.SetActive(true);
        }
        else
        {
            stoneMessage.SetActive(false);
        }
    }
}
