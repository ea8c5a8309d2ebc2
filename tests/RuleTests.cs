/*
 * Checks single rules of the game outside normal play: crediting time away through valueAsigner,
 * mining over long frames, the clock format and the terminal's hash characters.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : SceneTest
{
    [Fact]
    public void TimeAwayIsCreditedAtTheRateThatRanThen()
    {
        // Each call loads a save with 0 bitcoins, a rate of 3 a second and a save time 300 seconds
        // back, so player.bitcoins is replaced, not added to.
        float Away(int secondsLeft, bool boost)
        {
            var save = new GameManager.SavableObject { minePerSecSave = 3, seconds1Left = secondsLeft, clock1ative = boost, seconds2Left = 60, timeOfSave = DateTime.Now.ToString(System.Globalization.CultureInfo.InvariantCulture) };
            game.gameManager.valueAsigner(save, Convert.ToDateTime(save.timeOfSave, System.Globalization.CultureInfo.InvariantCulture).AddSeconds(300));
            return game.player.bitcoins;
        }

        Assert.Equal(900, Away(3600, false));
        Assert.False(game.uiManager.clock1Active);
        // 100 boosted seconds at 6 plus 200 at 3 give 600 + 600 = 1200; the boost ends and its
        // clock resets to 3600.
        Assert.Equal(1200, Away(100, true));
        Assert.False(game.uiManager.clock1Active);
        Assert.Equal(3600, game.uiManager.seconds1);
        // All 300 seconds boosted give 1800 and leave 3000 − 300 = 2700 on the clock.
        Assert.Equal(1800, Away(3000, true));
        Assert.True(game.uiManager.clock1Active);
        Assert.Equal(2700, game.uiManager.seconds1);
    }

    [Fact]
    public void LongFramesMineAsMuchAsShortOnes()
    {
        for (int i = 0; i < 40; i++)
        {
            // 40 frames of 0.25 s make 10 s, the same as the 640 short frames of wait 10.
            Engine.Frame(0.25f);
        }
        Assert.Equal(10, game.player.bitcoins, 0.11);
    }

    [Fact]
    public void ClocksShowZeroPaddedSeconds()
    {
        game.Command("double tap");
        game.uiManager.seconds2 = 126;
        // 126 drops to 125 during the wait, shown as 2:05.
        Assert.Contains("DoubleTapClock: 2:05\n", game.Command("wait 1.1"));
    }

    [Fact]
    public void HashCharactersSpanAToZAndZeroToNine()
    {
        // 3000 draws are expected to hit each of the 36 characters.
        var drawn = Enumerable.Range(0, 3000).Select(i => game.terminal.randomChar()).ToHashSet();
        Assert.Equal("0123456789abcdefghijklmnopqrstuvwxyz", string.Concat(drawn.OrderBy(c => c)));
    }
}
