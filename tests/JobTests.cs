/*
 * Plays the game through GameScene's typed commands and its Run loop, and checks the player's
 * fields, the clocks and the screen text against the expected rules of mining, tapping, the store,
 * ad boosts and saving. SceneTest gives each test a new scene and its own PlayerPrefs file. Tests
 * run one at a time because Engine.roots, the PLAYERPREFS_FILE variable and Monetization.result
 * are static and shared by every scene.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Monetization;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays on a fresh scene from the example's builder, with its own PlayerPrefs file.
/// </summary>
public abstract class SceneTest : IDisposable
{
    /// <summary>
    /// A new temp path per test, deleted in Dispose, so no test loads another's save.
    /// </summary>
    readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
    protected readonly GameScene game;

    protected SceneTest()
    {
        // Set before GameScene is built, because building runs Start, and the load test shows that
        // Start reads the save.
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
        // Resets the ad result, which the skipped-ad test changes.
        Monetization.result = ShowResult.Finished;
        game = new GameScene();
    }

    /// <summary>
    /// Single throws unless exactly one active cell has this item name, so this works only while
    /// the store menu is open.
    /// </summary>
    protected CellManager Cell(string name) => Engine.Live<CellManager>().Single(c => c.objectContainer.objectName == name);

    public void Dispose() => File.Delete(prefs);
}

public class JobTests : SceneTest
{
    [Fact]
    public void NewGameHasOneBugAttackAndTheItemsRates()
    {
        Assert.Equal(1, game.player.bugAttack);
        Assert.Equal(0, game.player.emailAttack);
        Assert.Equal(0, game.player.bitcoins);
        Assert.Equal(1, game.player.miningRateperSec);
        Assert.Equal(0.5f, game.player.tapRateperSec);
        Assert.Contains("Mining Rate: 1.000B\nTapRate: Tap Rate: 0.500B", game.Screen());
    }

    [Fact]
    public void MiningAddsTheRateEachSecond()
    {
        // wait 10 runs Math.Round(10 / (1/64)) = 640 frames; at 1 coin a second that makes 10,
        // checked within 0.11.
        game.Command("wait 10");
        Assert.Equal(10, game.player.bitcoins, 0.11);
        Assert.Contains("Bitcoins: " + game.player.bitcoins.ToString("F3") + "B", game.Screen());
    }

    [Fact]
    public void TapCreditsTheTapRateAndThrowsACoin()
    {
        game.Run(3);
        var before = game.player.bitcoins;
        game.Command("tap");
        // The tap credits tapRateperSec, 0.5, at once, before any frame runs.
        Assert.Equal(before + 0.5f, game.player.bitcoins);
        // Instantiate with a position leaves the clone at the root, named with "(Clone)", so the
        // thrown coin is found among Engine.roots.
        var thrown = Engine.roots.Single(t => t.name == "FlyingCoin(Clone)");
        game.Run(0.25f);
        Assert.True(thrown.position.y > 0);
        // Instantiate points the clone's coinPos at the clone's own transform, not at the
        // template's.
        Assert.NotEqual(game.coinTemplate.transform, thrown.GetComponent<CoinDynamics>().coinPos);
        game.Run(3);
        // Three seconds later the clone is expected to be destroyed, which removes it from the
        // roots, while the template stays shown at y 0.
        Assert.DoesNotContain(thrown, Engine.roots);
        Assert.True(game.coinTemplate.activeInHierarchy);
        Assert.Equal(0, game.coinTemplate.transform.position.y);
    }

    [Fact]
    public void TerminalWritesEachFinishedHashAndCreditsIt()
    {
        Assert.Equal("welcome sir\nCurrent Bitcoins: 0\nCurrent rate: 1\n", game.terminal.terminalOuput.text);
        game.Run(12);
        // After 12 seconds, one hash of 10 characters is expected to be finished with its credit
        // of 1, and a second one in progress.
        Assert.Matches("^welcome sir\nCurrent Bitcoins: 0\nCurrent rate: 1\n[a-z0-9]{10} 100% \\+\\+ 1 b \n[a-z0-9]+ \\d+%$", game.terminal.terminalOuput.text);
        // 12 coins mined plus 1 credited for the finished hash.
        Assert.Equal(13, game.player.bitcoins, 0.11);
    }

    [Fact]
    public void StoreShowsACellPerItemTintedByAffordability()
    {
        var screen = game.Command("store");
        Assert.DoesNotContain("Bitcoins:", screen);
        Assert.Equal(15, screen.Split('\n').Length);
        // With 0 coins, the first cell's button has the grey disableButtonColor.
        Assert.StartsWith("Bug Attack | 1 | 27.183B | 1.000B/Sec | 0.500B/Tap | button RGBA(0.500", screen);
        game.Run(24);
        // After 24 seconds the coins are expected to cover Email's price, 25 as the buy test
        // shows, but not Bug Attack's 27.183.
        Assert.Equal(Cell("Email").activeButtonColor, Cell("Email").buttonbackground.color);
        Assert.Equal(Cell("Bug Attack").disableButtonColor, Cell("Bug Attack").buttonbackground.color);
        Assert.StartsWith("Bitcoins: ", game.Command("main"));
    }

    [Fact]
    public void BuyPaysTheRaisesTheCountAndRecalculatesTheRates()
    {
        // 26 seconds give enough for Email, which costs 25.
        game.Run(26);
        game.Command("store");
        var coins = game.player.bitcoins;
        Assert.Contains("Email | 1 | 67.957B | 2.000B/Sec | 1.000B/Tap", game.Command("buy Email"));
        Assert.Equal(coins - 25, game.player.bitcoins, 0.001);
        // The rates are expected to sum over owned items: Bug Attack's 1 and 0.5 plus Email's 2
        // and 1 give 3 and 1.5.
        Assert.Equal(3, game.player.miningRateperSec);
        Assert.Equal(1.5f, game.player.tapRateperSec);
        Assert.Contains("Mining Rate: 3.000B\nTapRate: Tap Rate: 1.500B", game.Command("main"));

        game.Command("store");
        // After paying 25, too few coins remain for Bug Attack, so this buy leaves its count and
        // its grey button as they were.
        game.Command("buy Bug Attack");
        Assert.Equal(1, game.player.bugAttack);
        Assert.Equal(Cell("Bug Attack").disableButtonColor, Cell("Bug Attack").buttonbackground.color);
        Assert.StartsWith("No item \"Nothing\"", game.Command("buy Nothing"));
    }

    [Fact]
    public void DoubleMiningRunsAnHourAfterTheAd()
    {
        game.Command("double rate");
        Assert.True(game.uiManager.clock1Active);
        // 1.1 seconds at the doubled rate of 2 make 2.2, within 0.21 of 2, and the clock shows one
        // second gone from the hour.
        Assert.Contains("DoubleMiningClock: 59:59", game.Command("wait 1.1"));
        Assert.Equal(2, game.player.bitcoins, 0.21);
        game.Run(3600);
        Assert.False(game.uiManager.clock1Active);
        // When the hour is over, the clock stops and seconds1 is back at 3600; the next second
        // mines only 1.
        Assert.Equal(3600, game.uiManager.seconds1);
        var coins = game.player.bitcoins;
        game.Run(1);
        Assert.Equal(coins + 1, game.player.bitcoins, 0.11);
    }

    [Fact]
    public void DoubleTapRunsAMinuteAfterTheAdAndNotAfterASkippedOne()
    {
        game.Command("double tap");
        game.Command("tap");
        // The doubled tap gives 2 × 0.5 = 1.
        Assert.Equal(1, game.player.bitcoins);
        game.Run(62);
        Assert.False(game.uiManager.clock2Active);
        Assert.Equal(60, game.uiManager.seconds2);

        // A skipped ad must not start the boost.
        Monetization.result = ShowResult.Skipped;
        game.Command("double tap");
        Assert.False(game.uiManager.clock2Active);
    }

    [Fact]
    public void KeyAPauseAndQuitEachSave()
    {
        foreach (var command in new[] { "key A", "pause", "quit" })
        {
            // Deleting the file first shows that each command writes the save itself.
            File.Delete(Environment.GetEnvironmentVariable("PLAYERPREFS_FILE"));
            game.Command(command);
            Assert.Contains("\"bugAttackSave\":1", PlayerPrefs.GetString("save"));
        }
    }

    [Fact]
    public void LoadRestoresTheSaveAndCreditsTheTimeAway()
    {
        game.Run(26);
        game.Command("store");
        game.Command("buy Email");
        game.Command("double rate");
        game.Command("key A");
        var saved = JsonUtility.FromJson<GameManager.SavableObject>(PlayerPrefs.GetString("save"));
        // Backdating the save by 300 seconds makes the next scene credit five minutes away.
        saved.timeOfSave = DateTime.Now.AddSeconds(-300).ToString(System.Globalization.CultureInfo.InvariantCulture);
        PlayerPrefs.SetString("save", JsonUtility.ToJson(saved));

        // A new GameScene clears the roots and loads from the same PLAYERPREFS_FILE.
        var loaded = new GameScene();
        Assert.Equal(1, loaded.player.emailAttack);
        Assert.Equal(3, loaded.player.miningRateperSec);
        Assert.True(loaded.uiManager.clock1Active);
        // 3600 less the 300 seconds away, with a few seconds of slack.
        Assert.InRange(loaded.uiManager.seconds1, 3297, 3300);
        // 300 seconds at the doubled rate of 3 add 300 × 2 × 3 = 1800.
        Assert.Equal(saved.bitcoinSave + 300 * 2 * 3, loaded.player.bitcoins, 6.1);
    }
}
