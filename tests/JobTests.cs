/*
 * Checks the game's behaviour end to end by sending the console commands through Program.Run
 * against the scene that Scenes builds. Each test starts from a fresh Game scene: Scenes.Open
 * clears every loaded object and the play command builds the scene again with the starting stock
 * of 100 money, 30 food and 20 stone. Because every command steps at least one 0.02 s frame, the
 * expected values are traced from the timers and prices set in Scenes. Static state in Scenes and
 * GameObject.loaded is shared, which is why tests cannot overlap.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in keeps one scene at a time, so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of ../shared/JOBS.md, on the scene the start builds, driven by the start's commands.
/// </summary>
public class JobTests
{
    static string Run(string command) => Program.Run(command);

    static RecourcesController Resources => Scenes.resources;

    /// <summary>
    /// Reloading the menu first drops the objects of any earlier Game scene, so each call starts
    /// clean.
    /// </summary>
    static void Play()
    {
        Scenes.Open();
        Run("play");
    }

    /// <summary>Opens the shop on a cell and buys there; returns the placed building.</summary>
    static GameObject Buy(string name, int cell = 0)
    {
        Run("hover " + cell);
        Run("click");
        Run("buy " + name);
        // The prefabs made in Scenes have no children, so the clone of a successful purchase is
        // the newest object; Copy adds any children after their parent.
        return GameObject.loaded.Last();
    }

    /// <summary>
    /// Child 0 of a cell is its Highlight image and child 1 its Place marker, in the order Scenes
    /// adds them.
    /// </summary>
    static Color Highlight(int cell) => Scenes.cells[cell].transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().color;

    [Fact]
    public void PlayLoadsTheNextSceneInBuildOrder()
    {
        Scenes.Open();
        Run("play");
        // Index 1 is Game in the build order that Scenes registers.
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void MenuLoadsTheMenuScene()
    {
        Play();
        Run("menu");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ExitQuits()
    {
        bool quit = false;
        System.Action seen = () => quit = true;
        Application.quitting += seen;
        Scenes.Open();
        Run("exit");
        Application.quitting -= seen;
        Assert.True(quit);
    }

    [Fact]
    public void DragMovesTheCameraOppositeEasedAndClamped()
    {
        Play();
        Run("drag 0 100");
        float x = Scenes.view.transform.position.x;
        // Just after the drag the camera is still easing toward -100.
        Assert.InRange(x, -99.9f, -1);
        Run("wait 3");
        Assert.Equal(-100, Scenes.view.transform.position.x, 1);
        Run("drag 0 -1000");
        Run("wait 5");
        // The targets without limits would be 900 and -2262, so 738 and -345 are the expected
        // right and left bounds.
        Assert.Equal(738, Scenes.view.transform.position.x, 1);
        Run("drag 0 3000");
        Run("wait 5");
        Assert.Equal(-345, Scenes.view.transform.position.x, 1);
    }

    [Fact]
    public void ButtonsLiftAndWalkThePlayer()
    {
        Play();
        Run("press right");
        Assert.Equal(20, Scenes.right.transform.position.y);
        // The single frame of the press command moves the player 4 units, which is 200 units per
        // second.
        Assert.Equal(4, Scenes.player.transform.position.x, 3);
        Run("release right");
        Assert.Equal(0, Scenes.right.transform.position.y);
        Run("press left");
        Run("wait 1");
        Run("release left");
        Run("wait 1");
        // Press left and its 50 frames of wait move the player -4 and -200 from 4, and after
        // release the wait leaves it where it is.
        Assert.Equal(4 - 4 - 200, Scenes.player.transform.position.x, 1);

        // A button at a height that 20 up and down does not bring back exactly still stops the player.
        Scenes.Open();
        Scenes.menu.PlayGame();
        Scenes.right.transform.position = new Vector2(0, 0.1f);
        // Even "wait 0" steps one frame, letting the new scene's Start calls run before the press.
        Run("wait 0");
        Run("press right");
        Run("release right");
        Run("wait 1");
        Assert.Equal(4, Scenes.player.transform.position.x, 3);
    }

    [Fact]
    public void LeftWinsOverRight()
    {
        Play();
        Run("press right");
        Run("press left");
        // Press right moves +4 in its frame, and the press left frame moves -4 with both held, so
        // 0 shows that left is taken.
        Assert.Equal(0, Scenes.player.transform.position.x, 3);
    }

    [Fact]
    public void HoverAndClickPickACell()
    {
        Play();
        Run("hover 0");
        Assert.Equal(Color.green, Highlight(0));
        Run("click");
        Assert.True(Scenes.shop.shopPanel.activeSelf);
        Assert.True(Scenes.cells[0].activeCell);
        Assert.False(Scenes.shop.buttonUI.activeSelf);
        Run("leave 0");
        Assert.Equal(Color.white, Highlight(0));
    }

    [Fact]
    public void WaterAndBuiltCellsOpenNoShop()
    {
        Play();
        Run("hover 3");
        Run("click");
        Assert.False(Scenes.shop.shopPanel.activeSelf);
        Buy("House");
        Run("leave 0");
        Run("hover 0");
        // A built cell turns red on hover instead of green.
        Assert.Equal(Color.red, Highlight(0));
        Run("click");
        Assert.False(Scenes.shop.shopPanel.activeSelf);
    }

    [Fact]
    public void HoverDoesNothingWhileTheShopIsOpen()
    {
        Play();
        Run("hover 0");
        Run("click");
        Run("hover 1");
        // Cell 1 stays white because the shop is open.
        Assert.Equal(Color.white, Highlight(1));
    }

    [Theory]
    [InlineData("Meria", 30, 0, 0)]
    [InlineData("House", 20, 0, 5)]
    [InlineData("House2", 35, 2, 10)]
    [InlineData("House3", 50, 4, 15)]
    [InlineData("Block", 60, 5, 25)]
    [InlineData("Mill", 25, 1, 5)]
    [InlineData("Factory", 40, 3, 10)]
    [InlineData("Pole", 15, 0, 2)]
    [InlineData("Skyscraper", 150, 20, 60)]
    [InlineData("NuclearPlant", 300, 50, 100)]
    public void BuyingPlacesChargesAndCloses(string name, int money, int eat, int stone)
    {
        Play();
        // With 1000 of each, every building is affordable, so only the price is checked.
        Resources.money = Resources.eat = Resources.stone = 1000;
        var placed = Buy(name, 2);
        Assert.Equal(name + "(Clone)", placed.name);
        // Cell 2's Place marker is at x 200 and y 50, as Scenes sets it.
        Assert.Equal(Scenes.cells[2].transform.GetChild(1).position.x, placed.transform.position.x);
        Assert.Equal(50, placed.transform.position.y);
        Assert.True(Scenes.cells[2].building);
        Assert.Equal((1000 - money, 1000 - eat, 1000 - stone), (Resources.money, Resources.eat, Resources.stone));
        Assert.False(Scenes.shop.shopPanel.activeSelf);
        Assert.Equal(1, Resources.building);
    }

    [Fact]
    public void ASecondTownHallShowsTheMeriaError()
    {
        Play();
        Buy("Meria", 0);
        Buy("Meria", 1);
        Assert.True(Scenes.shop.errorMeria.activeInHierarchy);
        // 100 less the first hall's 30; the second hall charged nothing.
        Assert.Equal(70, Resources.money);
        Assert.False(Scenes.cells[1].building);
    }

    [Fact]
    public void AShortPurchaseShowsTheErrorAndChangesNothing()
    {
        Play();
        // A refused purchase must add no object to the scene.
        var before = GameObject.loaded.Count;
        Buy("NuclearPlant");
        Assert.True(Scenes.shop.errorResources.activeInHierarchy);
        Assert.Equal((100, 30, 20), (Resources.money, Resources.eat, Resources.stone));
        Assert.False(Scenes.cells[0].building);
        Assert.Equal(before, GameObject.loaded.Count);
    }

    [Fact]
    public void CancelClosesTheShop()
    {
        Play();
        Buy("NuclearPlant");
        Run("cancel");
        Assert.False(Scenes.shop.errorResources.activeSelf);
        Assert.False(Scenes.shop.errorMeria.activeSelf);
        Assert.False(Scenes.shop.shopPanel.activeSelf);
        Assert.True(Scenes.shop.buttonUI.activeSelf);
        Assert.False(Scenes.cells[0].activeCell);
    }

    [Fact]
    public void EveryPriceIsOnItsLabel()
    {
        Play();
        foreach (var set in Scenes.PriceSets)
        {
            foreach (var kind in Scenes.PriceKinds)
            {
                // Each price field's number must appear as its label's text.
                Assert.Equal(typeof(ShopController).GetField(kind + "Price" + set).GetValue(Scenes.shop).ToString(), Scenes.Label(kind, set).text);
            }
        }
    }

    [Fact]
    public void TheHudShowsTheTotalsWarnsAndClamps()
    {
        Play();
        (Resources.money, Resources.eat, Resources.stone, Resources.resident, Resources.maxResident) = (5, -3, -1, -2, 4);
        Run("wait 0.02");
        // The text shows the raw -3 and -2, while eat and resident then read 0, so the text is
        // written before those two are clamped.
        Assert.Equal("  Монеты: 5   Еды: -3  Камней: -1   Жителей: -2/4", Resources.resourcesText.text);
        Assert.Equal((0, 0), (Resources.eat, Resources.resident));
        // Money 5 is under 10 and stone -1 is below 0, so both warnings show; stone 0 then hides
        // its warning.
        Assert.True(Resources.moneyMessage.activeSelf);
        Assert.True(Resources.stoneMessage.activeSelf);
        Resources.stone = 0;
        Run("wait 0.02");
        Assert.False(Resources.stoneMessage.activeSelf);
    }

    [Fact]
    public void TheMoneyWarningShowsUnderTenAndHidesAtTen()
    {
        Play();
        Resources.money = 9;
        Run("wait 0.02");
        Assert.True(Resources.moneyMessage.activeSelf);
        Resources.money = 10;
        Run("wait 0.02");
        Assert.False(Resources.moneyMessage.activeSelf);
    }

    [Fact]
    public void AHouseGrowsEatsPaysAndLoses()
    {
        Play();
        var house = Buy("House").GetComponent<House>();
        Assert.Equal((4, 1), (Resources.maxResident, Resources.building));
        // Residents arrive at 2, 4 and 6 s; at 5 s two eat 1 each (28 left); at 7 s three pay 3
        // each (100 - 20 + 9).
        Run("wait 7.5");
        Assert.Equal((3, 3), (house.resident, Resources.resident));
        Assert.Equal(30 - 2, Resources.eat);
        Assert.Equal(100 - 20 + 3 * 3, Resources.money);
        // By about 11.5 s a fourth resident arrives at 8 s, four eat 4 at 10 s, and one dies at 11
        // s, leaving 3.
        Run("wait 4");
        Assert.Equal((3, 3), (house.resident, Resources.resident));
        Assert.Equal(30 - 2 - 4, Resources.eat);
    }

    [Fact]
    public void AHouseStopsAtItsOwnCapAndAtTheTownCap()
    {
        Play();
        var house = Buy("House").GetComponent<House>();
        Resources.maxResident = 100;
        // Five arrivals fall within 10.5 s and the first death comes at 11 s, so the house's own
        // cap of 4 holds; the second house stops at the town cap of 2.
        Run("wait 10.5");
        Assert.Equal(4, house.resident);
        Play();
        house = Buy("House").GetComponent<House>();
        Resources.maxResident = 2;
        Run("wait 10.5");
        Assert.Equal(2, house.resident);
    }

    [Fact]
    public void ResidentsStarveWhenFoodIsShort()
    {
        Play();
        var house = Buy("House").GetComponent<House>();
        Run("wait 4.5");
        Resources.eat = 1;
        // At 5 s two residents need food with only 1 in store; one is lost and the store stays at
        // 1.
        Run("wait 1");
        Assert.Equal((1, 1), (house.resident, Resources.resident));
        Assert.Equal(1, Resources.eat);

        // Each starving resident takes its whole eat off the cost: 2 residents at 2 each, 2 food.
        Play();
        house = Buy("House").GetComponent<House>();
        house.eat = 2;
        Run("wait 4.5");
        Resources.eat = 2;
        Run("wait 1");
        Assert.Equal((1, 1), (house.resident, Resources.resident));
    }

    [Fact]
    public void DeathInAnEmptyHouseTakesNoOneElse()
    {
        Play();
        Buy("Meria");
        Run("leave 0");
        var house = Buy("House", 1).GetComponent<House>();
        // The town hall's resident fills the cap of 1, so the house never fills, and its death
        // timer at 11 s takes no one.
        Resources.maxResident = 1;
        Run("wait 11.5");
        Assert.Equal((0, 1), (house.resident, Resources.resident));
    }

    [Fact]
    public void AFactoryAddsStone()
    {
        Play();
        Buy("Factory");
        Assert.Equal(1, Resources.building);
        Run("wait 4.5");
        // The 10 taken off is the factory's stone price from Scenes; the rest is what the factory
        // adds within 4.5 s.
        Assert.Equal(20 - 10 + 2 * 3, Resources.stone);
    }

    [Fact]
    public void AFieldAddsFood()
    {
        Play();
        Buy("Pole");
        Assert.Equal(1, Resources.building);
        Run("wait 4.5");
        Assert.Equal(30 + 3 * 2, Resources.eat);
    }

    [Fact]
    public void ATownHallBringsAResident()
    {
        Play();
        Buy("Meria");
        // A town hall adds one resident, one place and one building.
        Assert.Equal((1, 1, 1), (Resources.resident, Resources.maxResident, Resources.building));
    }
}
