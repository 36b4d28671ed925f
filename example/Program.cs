using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: does the host's part. It opens the main menu, reads commands line by line, turns each
/// into the input or click Unity would deliver, steps frames of 0.02 s and answers with one status line.
/// </summary>
public static class Program
{
    const float Frame = 0.02f;
    const string Usage = "usage: play | menu | exit | hover N | leave N | click | buy NAME | cancel | drag X1 X2 | press left|right | release left|right | wait S";
    static bool quit;

    public static void Main()
    {
        // Any command that raises Application.quitting sets this, so Status reports quit and the
        // loop stops before reading another line.
        Application.quitting += () => quit = true;
        Scenes.Open();
        Console.WriteLine(Status());
        string line;
        // A null from ReadLine (end of input) also ends the loop.
        while (!quit && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Run(line));
        }
    }

    /// <summary>Carries out one command, then steps a frame (wait: S seconds of frames) and tells the status.</summary>
    public static string Run(string line)
    {
        // Repeated spaces are dropped, so an empty or blank line gives the command "" and returns
        // Usage.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = words.Length > 0 ? words[0] : "";
        string arg = words.Length > 1 ? words[1] : "";
        // The scene is read before the command runs, so Game-only commands are refused in the menu
        // scene.
        bool game = SceneManager.GetActiveScene().name == "Game";
        int steps = 1;
        float x1, x2;
        switch (command)
        {
            case "play": Scenes.menu.PlayGame(); break;
            case "menu": Scenes.menu.OpenMenu(); break;
            case "exit": Scenes.menu.Exit(); break;
            // The string overload of Cell gives null for a non-number or an index outside 0 to
            // cells.Length - 1, which fails the guard and returns Usage.
            case "hover" when game && Cell(arg) != null: Cell(arg).SendMessage("OnMouseEnter"); break;
            case "leave" when game && Cell(arg) != null: Cell(arg).SendMessage("OnMouseExit"); break;
            // The button is held for exactly one step, so GetMouseButtonDown is true in that frame
            // only; the trailing step after the switch then sees it up.
            case "click":
                Input.SetMouseButton(true);
                Engine.Step(Frame);
                Input.SetMouseButton(false);
                break;
            // The guard admits only names in Scenes.Buildings; for example "buy House" invokes
            // BuildHouse on the shop by reflection.
            case "buy" when game && Scenes.Buildings.Contains(arg): typeof(ShopController).GetMethod("Build" + arg).Invoke(Scenes.shop, null); break;
            case "cancel" when game: Scenes.shop.Cancel(); break;
            case "drag" when words.Length == 3 && Number(arg, out x1) && Number(words[2], out x2):
                Input.SetMouseButton(true);
                // Six pointer positions in fifths from x1 to x2, one frame each with the button
                // held; for example "drag 0 100" visits 0, 20, 40, 60, 80 and 100.
                for (int i = 0; i <= 5; i++)
                {
                    Input.mousePosition = new Vector3(x1 + (x2 - x1) * i / 5, 0, 0);
                    Engine.Step(Frame);
                }
                Input.SetMouseButton(false);
                break;
            // The handler is called directly with an empty event, and no frame is stepped here,
            // only the single trailing step.
            case "press" when game && Side(arg) != null: Side(arg).OnPointerDown(new PointerEventData()); break;
            case "release" when game && Side(arg) != null: Side(arg).OnPointerUp(new PointerEventData()); break;
            // Frames are S / 0.02 rounded, with at least one: "wait 0" steps 1 frame and "wait
            // 7.5" steps 375; a negative or unparsable S returns Usage.
            case "wait" when Number(arg, out x1) && x1 >= 0: steps = Math.Max(1, (int)Math.Round(x1 / Frame)); break;
            default: return Usage;
        }
        // Every accepted command ends with at least one frame, so each command takes some game
        // time.
        for (int i = 0; i < steps; i++)
        {
            Engine.Step(Frame);
        }
        return Status();
    }

    /// <summary>The active scene; in Game also what the player sees of the HUD, the shop, the cells, the camera and the player.</summary>
    public static string Status()
    {
        string scene = SceneManager.GetActiveScene().name;
        // Outside Game, or after quitting, only the scene name is given, because the objects held
        // in Scenes may belong to an earlier Game load.
        if (scene != "Game" || quit)
        {
            return "scene " + scene + (quit ? " | quit" : "");
        }
        var shop = Scenes.shop;
        // The error objects sit under the shop panel, so they can count as shown only while the
        // panel is active.
        var shown = new[] { Scenes.resources.moneyMessage, Scenes.resources.eatMessage, Scenes.resources.stoneMessage, shop.errorResources, shop.errorMeria }
            .Where(o => o.activeInHierarchy).Select(o => o.name).ToList();
        var status = new List<string>
        {
            "scene Game",
            "HUD:" + Scenes.resources.resourcesText.text,
            shop.shopPanel.activeSelf ? "shop open" : "shop closed",
            shop.buttonUI.activeSelf ? "buttons shown" : "buttons hidden",
            "shows " + (shown.Count > 0 ? string.Join(",", shown) : "nothing"),
            "buildings " + Scenes.resources.building,
            "cells " + string.Join(" ", Scenes.cells.Select(Cell)),
            "camera " + Scenes.view.transform.position.x.ToString("0.##", CultureInfo.InvariantCulture),
            "player " + Scenes.player.transform.position.x.ToString("0.##", CultureInfo.InvariantCulture)
                + " (left " + Scenes.left.transform.position.y + ", right " + Scenes.right.transform.position.y + ")",
        };
        if (shop.shopPanel.activeSelf)
        {
            // PriceSets[i] belongs to Buildings[i], so House (set "1") is listed with the texts of
            // moneyText1, eatText1 and stoneText1, joined by slashes.
            status.Add("prices " + string.Join(" ", Scenes.Buildings.Select((name, i) => name + " "
                + string.Join("/", Scenes.PriceKinds.Select(kind => Scenes.Label(kind, Scenes.PriceSets[i]).text)))));
        }
        return string.Join(" | ", status);
    }

    /// <summary>A cell as the player sees it: its highlight, then # built, ~ water, * active.</summary>
    static string Cell(BuildManager cell)
    {
        // Child 0 is the Highlight image that Scenes adds first; colours are compared exactly, so
        // any colour other than green or red is reported as white.
        var color = cell.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().color;
        return (color == Color.green ? "green" : color == Color.red ? "red" : "white")
            + (cell.building ? "#" : "") + (cell.water ? "~" : "") + (cell.activeCell ? "*" : "");
    }

    static GameObject Cell(string number)
    {
        return int.TryParse(number, out int n) && n >= 0 && n < Scenes.cells.Length ? Scenes.cells[n].gameObject : null;
    }

    static Button Side(string side)
    {
        return side == "left" ? Scenes.left : side == "right" ? Scenes.right : null;
    }

    static bool Number(string text, out float value)
    {
        // The invariant culture makes "0.5" parse whatever the machine's locale;
        // NumberStyles.Float also accepts a sign and an exponent.
        return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }
}
