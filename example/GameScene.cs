using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part for the game: builds the scene as the Unity Inspector wires it, runs its
/// frames, and turns typed commands into the clicks, keys and events that a player gives.
/// </summary>
public class GameScene
{
    /// <summary>
    /// The length of one frame in seconds.
    /// </summary>
    public const float frame = 1f / 64;

    public readonly GameManager gameManager;
    public readonly Player player;
    public readonly UIManager uiManager;
    public readonly TerminalOutManager terminal;
    public readonly GameObject coinTemplate;

    public GameScene()
    {
        Engine.roots.Clear();

        var mainMenu = new GameObject("MainMenu");
        var coinLabel = Child<Text>("Bitcoins", mainMenu);
        var rateLabel = Child<Text>("MiningRate", mainMenu);
        var tapRateLabel = Child<Text>("TapRate", mainMenu);
        var clock1 = Child<Text>("DoubleMiningClock", mainMenu);
        var clock2 = Child<Text>("DoubleTapClock", mainMenu);
        var terminalText = Child<Text>("Terminal", mainMenu);
        var coinButton = Child<BicoinMultiplier>("Coin", mainMenu);
        var coin = Child<CoinDynamics>("FlyingCoin", mainMenu);
        coin.CoinPhysics = coin.gameObject.AddComponent<Rigidbody2D>();
        coin.coinPos = coin.transform;
        coin.outofFramePos = Child<Transform>("OutOfFrame", mainMenu);
        coin.outofFramePos.position = new Vector3(0, -6, 0);
        coinTemplate = coin.gameObject;

        var storeMenu = new GameObject("StoreMenu");
        var cellGenerator = Child<CellGenerator>("Cells", storeMenu);

        // The cell prefab is an asset, outside the running scene.
        var cell = new GameObject("Cell").AddComponent<CellManager>();
        Engine.roots.Remove(cell.transform);
        cell.objectImage = Child<Image>("Icon", cell.gameObject);
        cell.objectNameLabel = Child<Text>("Name", cell.gameObject);
        cell.objectAmountLabel = Child<Text>("Amount", cell.gameObject);
        cell.objectPriceLabel = Child<Text>("Price", cell.gameObject);
        cell.objectRateLabel = Child<Text>("Rate", cell.gameObject);
        cell.objectTapRateLabel = Child<Text>("TapRate", cell.gameObject);
        cell.buttonbackground = Child<Image>("BuyButton", cell.gameObject);
        cell.activeButtonColor = new Color(0, 0.8f, 0, 1);
        cell.disableButtonColor = new Color(0.5f, 0.5f, 0.5f, 1);

        var managers = new GameObject("Managers");
        gameManager = managers.AddComponent<GameManager>();
        player = managers.AddComponent<Player>();
        var adManager = managers.AddComponent<Admanager>();
        uiManager = managers.AddComponent<UIManager>();
        terminal = managers.AddComponent<TerminalOutManager>();

        gameManager.mainMenue = mainMenu;
        gameManager.storeMenue = storeMenu;
        gameManager.MainPlayer = player;
        gameManager.uiManager1 = uiManager;
        player.uiManager = uiManager;
        adManager.uiMangerDelaget = uiManager;
        uiManager.BitcoincountLabel = coinLabel;
        uiManager.RatePerSecLabel = rateLabel;
        uiManager.TapRatePerSecLabel = tapRateLabel;
        uiManager.clockCountDown1 = clock1;
        uiManager.clockCountDown2 = clock2;
        uiManager.displayObjects = Items();
        uiManager.cellGeneratorDelegate = cellGenerator;
        uiManager.adManagerDelegate = adManager;
        cellGenerator.player1 = player;
        cellGenerator.cellPrefab = cell.gameObject;
        coinButton.coin = coinTemplate;
        coinButton.p1 = player;
        terminal.terminalOuput = terminalText;
        terminal.player2 = player;

        // Both menus are active while every object starts, so that the store's cells are built;
        // then the scene opens on the main menu.
        Engine.Frame(0);
        Engine.Frame(0);
        gameManager.goToMain();
    }

    static T Child<T>(string name, GameObject parent) where T : Component
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child.GetComponent<T>() ?? child.AddComponent<T>();
    }

    /// <summary>
    /// The shop's item assets, one a row of Items.csv: objectName, aRate, aTapRate, aCost.
    /// </summary>
    static Objects[] Items() =>
        File.ReadLines(Path.Combine(AppContext.BaseDirectory, "Items.csv")).Skip(1).Select(line =>
        {
            var cells = line.Split(',');
            var item = ScriptableObject.CreateInstance<Objects>();
            item.name = item.objectName = cells[0];
            item.aRate = float.Parse(cells[1], CultureInfo.InvariantCulture);
            item.aTapRate = float.Parse(cells[2], CultureInfo.InvariantCulture);
            item.aCost = float.Parse(cells[3], CultureInfo.InvariantCulture);
            return item;
        }).ToArray();

    /// <summary>
    /// What is on screen: the text of every Text on an active object and, for each shop cell, its
    /// labels and button colour in one line, in scene order.
    /// </summary>
    public string Screen() => string.Join("\n", Engine.Live<Component>().Select(c =>
        c is CellManager cell ? string.Join(" | ", new[] { cell.objectNameLabel, cell.objectAmountLabel, cell.objectPriceLabel, cell.objectRateLabel, cell.objectTapRateLabel }.Select(label => label.text)) + " | button " + cell.buttonbackground.color
        : c is Text label && label.GetComponentInParent<CellManager>() == null ? label.name + ": " + label.text : null).Where(line => line != null));

    /// <summary>
    /// Carries out one typed command as the click, key or event that Unity would deliver, and
    /// returns what the player sees after it.
    /// </summary>
    public string Command(string line)
    {
        var words = line.Trim().Split(' ', 2);
        var argument = words.Length > 1 ? words[1].Trim() : "";
        string said = null;
        switch (words[0])
        {
            case "tap":
                var coin = Engine.Live<BicoinMultiplier>().FirstOrDefault();
                if (coin != null) coin.makeAndThrow(); else said = "The coin is not on screen.";
                break;
            case "store": gameManager.goToStore(); break;
            case "main": gameManager.goToMain(); break;
            case "buy":
                var cell = Engine.Live<CellManager>().FirstOrDefault(c => c.objectContainer.objectName == argument);
                if (cell != null) cell.buyButton(); else said = "No item \"" + argument + "\" in the open store.";
                break;
            case "double" when argument == "rate": uiManager.doubleRate(); break;
            case "double" when argument == "tap": uiManager.doubleTap(); break;
            case "key" when Enum.TryParse<KeyCode>(argument, out var key): Engine.Frame(frame, key); break;
            case "wait" when float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds): Run(seconds); break;
            case "pause": Engine.Send("OnApplicationPause", true); break;
            case "quit": Engine.Send("OnApplicationQuit"); break;
            default: said = "Commands: tap, store, main, buy <item name>, double rate, double tap, key A, wait <seconds>, pause, quit"; break;
        }
        return (said == null ? "" : said + "\n") + Screen();
    }

    public void Run(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / frame); i++)
        {
            Engine.Frame(frame);
        }
    }
}
