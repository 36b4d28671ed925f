/*
 * Simulates one house's population against the shared resource controller. Start adds this house's
 * capacity and one building to the city totals, and each frame runs four separate timers. One
 * resident arrives every residentAdd seconds while there is room, food is charged every eatUse
 * seconds, money is paid every taxAdd seconds, and one resident dies every residentDead seconds.
 * Each change to resident is also applied to the controller's resident count, so the city total
 * follows every house.
 */
using UnityEngine;


public class House : MonoBehaviour
{
    public int resident;
    public int maxResident;
    public int residentAdd;
    private float residentTime;
    public int eat;
    public int eatUse;
    private float eatTime;
    public int residentDead;
    private float deadTime;
    public int tax;
    public int taxAdd;
    private float taxTime;
    GameObject resources;
    void Start()
    {
        resources = GameObject.FindGameObjectWithTag("resourceController");
        resources.GetComponent<RecourcesController>().maxResident += maxResident;
        resources.GetComponent<RecourcesController>().building += 1;
    }

    void Update()
    {
        if (resident < 0)
        {
            resident = 0;
        }
            ResidentAdd();
        Eat();
        Tax();
        Dead();
    }
    void ResidentAdd()
    {
        residentTime = residentTime + 1f * Time.deltaTime;
        if (residentTime >= residentAdd)
        {
            // Two limits must both hold: the city-wide cap, which House and Meria raise in Start,
            // and this house's own maxResident.
            if (resources.GetComponent<RecourcesController>().resident < resources.GetComponent<RecourcesController>().maxResident && resident < maxResident)
            {
                resident += 1;
                resources.GetComponent<RecourcesController>().resident += 1;
            }
            residentTime = 0;
        }
    }
    void Eat()
    {
        eatTime = eatTime + 1f * Time.deltaTime;
        if (eatTime >= eatUse)
        {
            // Food cost is residents times eat; for example, 4 residents eating 2 each cost 8 per
            // period.
            int addEat = resident * eat;
            if(addEat <= resources.GetComponent<RecourcesController>().eat)
            {
                resources.GetComponent<RecourcesController>().eat -= addEat;
            }
            else
            {
                // When food is short, residents starve one at a time, each lowering the cost by eat,
                // until the cost fits the stock; the food itself is not deducted in this branch.
                while(addEat > resources.GetComponent<RecourcesController>().eat)
                {
                    resident -= 1;
                    resources.GetComponent<RecourcesController>().resident -= 1;
                    addEat -= eat;
                }
            }
            eatTime = 0;
        }
    }
    void Tax()
    {
        taxTime = taxTime + 1f * Time.deltaTime;
        if (taxTime >= taxAdd)
        {
            // Income scales with current residents, so an empty house pays nothing that period.
            int addTax = resident * tax;
            resources.GetComponent<RecourcesController>().money += addTax;
            taxTime = 0;
        }
    }
    void Dead()
    {
        deadTime = deadTime + 1f * Time.deltaTime;
        // One resident dies each residentDead seconds while the house has any left.
        if(deadTime >= residentDead)
        {
            if (resident > 0)
            {
                resident -= 1;
                resources.GetComponent<RecourcesController>().resident -= 1;
            }
            deadTime = 0;
        }
        
    }
}
