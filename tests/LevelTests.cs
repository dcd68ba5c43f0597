/*
 * Level tests open a level on a known word, spell words into it and read the slot rows and letter
 * buttons back from the screen text to check recorded colours, clearing, the win, hints and
 * shuffling.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// Collects each answer slot's quoted letter and optional colour in screen order, whether or
    /// not the slot is a numbered button; a fresh three-slot level with its tip gives "c" #FFFFFF80
    /// "" "".
    /// </summary>
    static string Slots(string screen)
    {
        return string.Join(" ", Regex.Matches(screen, @"AnswerPrefab\(Clone\) (""\w*""(?: #\w+)?)").Select(m => m.Groups[1].Value));
    }

    [Fact]
    public void AnotherWordIsRecordedInColourAndANonWordClears()
    {
        using (var play = new Play(Play.Seen("CurrentAnswer=cat")))
        {
            play.Do("tap Start");
            play.Spell("act");
            string screen = play.Screen;
            // The live row, cleared, then the recorded one: a and c are in the word but not in their
            // slots, t is in its slot.
            Assert.Equal("\"c\" #FFFFFF80 \"\" \"\" \"a\" #FF0000 \"c\" #FF0000 \"t\" #00FF00", Slots(screen));
            Assert.Contains("[speaker] correct", play.Printed());

            play.Spell("tac");
            Assert.Contains("[speaker] wrong", play.Printed());
            // A non-word leaves the recorded row as it was, and the live row is cleared again.
            Assert.Equal("\"c\" #FFFFFF80 \"\" \"\" \"a\" #FF0000 \"c\" #FF0000 \"t\" #00FF00", Slots(play.Screen));
        }
    }

    [Fact]
    public void TappingAFilledSlotEmptiesItAndTheSlotsAfterIt()
    {
        using (var play = new Play(Play.Seen("CurrentAnswer=cat")))
        {
            play.Do("tap Start");
            play.Spell("ca");
            Assert.Equal("\"c\" \"a\" \"\"", Slots(play.Screen));
            // The first numbered AnswerPrefab is the first slot of the live row, so emptying from
            // there leaves only the tip.
            play.Do("tap " + Regex.Match(play.Screen, @"\[(\d+)\] AnswerPrefab").Groups[1].Value);
            Assert.Equal("\"c\" #FFFFFF80 \"\" \"\"", Slots(play.Screen));
        }
    }

    [Fact]
    public void ALetterOutsideTheWordIsGrayAndDimsItsButtons()
    {
        using (var play = new Play(Play.Seen("CurrentAnswer=cat")))
        {
            play.Do("tap Start");
            char extra = Regex.Matches(play.Screen, @"InputPrefab\(Clone\) ""(\w)""").Select(m => m.Groups[1].Value[0]).First(c => !"cat".Contains(c));
            // Adding the word to the three-letter list lets it count as a word, so the row is
            // recorded and coloured.
            DicCheck.instance.answers3.Add(extra + "at");
            play.Spell(extra + "at");
            string screen = play.Screen;
            Assert.Contains("AnswerPrefab(Clone) \"" + extra + "\" #808080", screen);
            Assert.Contains("InputPrefab(Clone) \"" + extra + "\" #FFFFFF80", screen);
        }
    }

    [Fact]
    public void TheWordWinsPaysACoinAWordAndContinuesToTheNextLevel()
    {
        using (var play = new Play(Play.Seen("CurrentAnswer=cat")))
        {
            play.Do("tap Start");
            play.Spell("act");
            play.Spell("cat");
            string screen = play.Screen;
            // Two words were spelled, so the 200 starting coins become 202; the win also shows the
            // Clear image at full alpha and, below level 14, no ad.
            Assert.Contains("WordCount \":2\"\n  PowerCount \"+2\"", screen);
            Assert.Contains("CoinText \"202\"", screen);
            Assert.Contains("] ContinueBtn\n", screen);
            Assert.Equal(1, Object.FindObjectsOfType<UnityEngine.UI.Image>().Single(i => i.name == "Clear").color.a);
            Assert.DoesNotContain("[ad]", play.Printed());

            play.Do("tap ContinueBtn");
            string word = PlayerPrefs.GetString("CurrentAnswer");
            Assert.Equal(3, word.Length);
            Assert.Contains("LevelText \"关卡  2\"", play.Screen);
            // The next level's first slot already holds its tip, as in level 1.
            Assert.StartsWith("\"" + word[0] + "\" #FFFFFF80 \"\" \"\"", Slots(play.Screen));
        }
    }

    [Theory]
    [InlineData("NoAD=0", true)]
    [InlineData("NoAD=1", false)]
    public void FromLevel14TheWinShowsTheInterstitialUnlessAdsAreRemoved(string noAd, bool shown)
    {
        // MaxLevel=13 makes this win level 14; NoAD=1 suppresses the interstitial, but the level
        // still counts.
        using (var play = new Play(Play.Seen("CurrentAnswer=apple", "MaxLevel=13", noAd)))
        {
            play.Do("tap Start");
            play.Spell("apple");
            Assert.Equal(shown, play.Printed().Contains("[ad] show Insert"));
            Assert.Equal(14, PlayerPrefs.GetInt("MaxLevel"));
        }
    }

    [Fact]
    public void HintCosts120CoinsForTheNextLetterElseOpensTheShop()
    {
        using (var play = new Play(Play.Seen("CurrentAnswer=cat")))
        {
            // 200 − 120 = 80 coins; the second Hint, with 80 below 120, opens the shop and changes
            // neither the coins nor the slots.
            play.Do("tap Start", "tap Hint");
            Assert.Contains("CoinText \"80\"", play.Screen);
            Assert.Equal("\"c\" #FFFFFF80 \"a\" #FFFFFF80 \"\"", Slots(play.Screen));
            play.Do("tap Hint");
            Assert.Contains("== ShopPanel ==", play.Screen);
            Assert.Equal(80, Player.main.Coin);
            Assert.Equal("\"c\" #FFFFFF80 \"a\" #FFFFFF80 \"\"", Slots(play.Screen));
        }
    }

    [Fact]
    public void HintIsOffOnceEverySlotHasItsTip()
    {
        // 240 buys two hints at 120 each, which fill a and t after the given c and leave 0 coins.
        using (var play = new Play(Play.Seen("CurrentAnswer=cat", "Coin=240")))
        {
            play.Do("tap Start", "tap Hint", "tap Hint");
            Assert.Equal("\"c\" #FFFFFF80 \"a\" #FFFFFF80 \"t\" #FFFFFF80", Slots(play.Screen));
            Assert.Contains("] Hint (off)", play.Screen);
            Assert.Equal(0, Player.main.Coin);
        }
    }

    [Fact]
    public void ShuffleSwapsTheLetterButtons()
    {
        using (var play = new Play(Play.Seen("CurrentAnswer=cat")))
        {
            play.Do("tap Start");
            string before = Letters(play.Screen), after = before;
            // Shuffle may give back the same order, so it is retried up to ten times; the sorted
            // comparison checks that the same letters remain.
            for (int i = 0; i < 10 && after == before; i++)
            {
                play.Do("tap SHUFFLE");
                after = Letters(play.Screen);
            }
            Assert.NotEqual(before, after);
            Assert.Equal(before.OrderBy(c => c), after.OrderBy(c => c));
        }
    }

    static string Letters(string screen)
    {
        // Joins the letter button labels in screen order, top to bottom and then left to right.
        return string.Concat(Regex.Matches(screen, @"InputPrefab\(Clone\) ""(\w)""").Select(m => m.Groups[1].Value));
    }
}
