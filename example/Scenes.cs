using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The two scenes, built in code as the stand-in loads them: in Unity they come from scene files.
/// The Game scene's objects are kept here for the commands and the tests.
/// </summary>
public static class Scenes
{
    /// <summary>The shop's price sets, in the order of the buildings' names.</summary>
    public static readonly string[] Buildings = { "Meria", "House", "House2", "Block", "Mill", "Factory", "Pole", "Skyscraper", "NuclearPlant", "House3" };
    public static readonly string[] PriceSets = { "", "1", "3", "4", "5", "2", "6", "7", "8", "9" };
    public static readonly string[] PriceKinds = { "money", "eat", "stone" };

    public static Menu menu;
    public static RecourcesController resources;
    public static ShopController shop;
    public static BuildManager[] cells;
    public static Camera view;
    public static Player player;
    public static Button left;
    public static Button right;

    static Scenes()
    {
        SceneManager.buildOrder.AddRange(new[] { "Menu", "Game" });
        SceneManager.sceneLoaded += Build;
    }

    /// <summary>Loads the first scene in build order, the main menu.</summary>
    public static void Open()
    {
        SceneManager.LoadScene(0);
    }

    /// <summary>The label of one price: kind is money, eat or stone.</summary>
    public static Text Label(string kind, string set)
    {
        return (Text)typeof(ShopController).GetField(kind + "Text" + set).GetValue(shop);
    }

    static void Build(Scene scene)
    {
        menu = new GameObject("Menu").AddComponent<Menu>();
        if (scene.name == "Game")
        {
            BuildGame();
        }
    }

    static void BuildGame()
    {
        var hud = new GameObject("Resources") { tag = "resourceController" };
        resources = hud.AddComponent<RecourcesController>();
        resources.resourcesText = Child<Text>("ResourcesText", hud);
        resources.moneyMessage = Child("money-warning", hud);
        resources.eatMessage = Child("food-warning", hud);
        resources.stoneMessage = Child("stone-warning", hud);
        resources.money = 100;
        resources.eat = 30;
        resources.stone = 20;

        var shopPanel = new GameObject("ShopPanel");
        shopPanel.SetActive(false);
        var buttonUI = new GameObject("ButtonUI");
        var allCell = new GameObject("AllCell");
        cells = new BuildManager[5];
        for (int i = 0; i < cells.Length; i++)
        {
            var cell = Child("Cell" + i, allCell);
            Child<Image>("Highlight", cell);
            Child("Place", cell).transform.position = new Vector3(i * 100, 50, 0);
            cells[i] = cell.AddComponent<BuildManager>();
            cells[i].shopPanel = shopPanel;
            cells[i].buttonUI = buttonUI;
            cells[i].water = i == 3;
        }

        // Prefabs sit under an inactive holder, so only their copies run.
        var prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        shop = new GameObject("Shop").AddComponent<ShopController>();
        shop.meria = Prefab<Meria>("Meria", prefabs, m => { });
        shop.house = Prefab<House>("House", prefabs, h => Lives(h, 4, 3));
        shop.house2 = Prefab<House>("House2", prefabs, h => Lives(h, 6, 4));
        shop.house3 = Prefab<House>("House3", prefabs, h => Lives(h, 8, 5));
        shop.block = Prefab<House>("Block", prefabs, h => Lives(h, 16, 6));
        shop.skyscraper = Prefab<House>("Skyscraper", prefabs, h => Lives(h, 40, 8));
        shop.pole = Prefab<Pole>("Pole", prefabs, p => { p.eat = 3; p.tax = 2; p.taxAdd = 4; });
        shop.mill = Prefab<Pole>("Mill", prefabs, p => { p.eat = 5; p.tax = 3; p.taxAdd = 4; });
        shop.factory = Prefab<Factory>("Factory", prefabs, f => { f.stone = 2; f.tax = 3; f.taxAdd = 4; });
        shop.nuclearPlant = Prefab<Factory>("NuclearPlant", prefabs, f => { f.stone = 10; f.tax = 5; f.taxAdd = 4; });
        shop.shopPanel = shopPanel;
        shop.buttonUI = buttonUI;
        shop.allCell = allCell;
        shop.resourcesPanel = hud;
        shop.errorResources = Child("resources-error", shopPanel);
        shop.errorResources.SetActive(false);
        shop.errorMeria = Child("meria-error", shopPanel);
        shop.errorMeria.SetActive(false);
        // Money, food and stone of each set, in the order of Buildings and PriceKinds; Unity fills these fields from
        // the scene file by name, and so does this.
        int[,] prices = { { 30, 0, 0 }, { 20, 0, 5 }, { 35, 2, 10 }, { 60, 5, 25 }, { 25, 1, 5 },
            { 40, 3, 10 }, { 15, 0, 2 }, { 150, 20, 60 }, { 300, 50, 100 }, { 50, 4, 15 } };
        for (int i = 0; i < PriceSets.Length; i++)
        {
            for (int k = 0; k < PriceKinds.Length; k++)
            {
                typeof(ShopController).GetField(PriceKinds[k] + "Price" + PriceSets[i]).SetValue(shop, prices[i, k]);
                typeof(ShopController).GetField(PriceKinds[k] + "Text" + PriceSets[i]).SetValue(shop, Child<Text>(PriceKinds[k] + "Text" + PriceSets[i], shopPanel));
            }
        }

        var cameraObject = new GameObject("Main Camera");
        cameraObject.AddComponent<UnityEngine.Camera>();
        view = cameraObject.AddComponent<Camera>();
        view.speed = 5;

        var body = new GameObject("Player");
        body.AddComponent<Rigidbody2D>();
        player = body.AddComponent<Player>();
        left = Child<Button>("Left", buttonUI);
        right = Child<Button>("Right", buttonUI);
        player.left = left.gameObject;
        player.right = right.gameObject;
    }

    /// <summary>A house's values: one moves in every 2 s, they eat 1 each every 5 s, pay every 7 s, one dies every 11 s.</summary>
    static void Lives(House house, int maxResident, int tax)
    {
        house.maxResident = maxResident;
        house.residentAdd = 2;
        house.eat = 1;
        house.eatUse = 5;
        house.tax = tax;
        house.taxAdd = 7;
        house.residentDead = 11;
    }

    static GameObject Prefab<T>(string name, GameObject holder, Action<T> set) where T : MonoBehaviour
    {
        var prefab = Child(name, holder);
        set(prefab.AddComponent<T>());
        return prefab;
    }

    static GameObject Child(string name, GameObject parent)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    static T Child<T>(string name, GameObject parent) where T : Component
    {
        return Child(name, parent).AddComponent<T>();
    }
}
