/*
 * Panel tests drive the settings, guide, shop, free-coin, sign-in and gold-slot panels by tapping,
 * sliding and swiping, then check the screen text, the player's coins and stars, and the printed
 * speaker, ad and store lines, including what a relaunch keeps.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PanelTests
{
    static string Text(string name)
    {
        return Object.FindObjectsOfType<Text>().Last(t => t.name == name).text;
    }

    [Fact]
    public void SettingsSwitchesSwapAndAreKeptHelpAndBackToLevel()
    {
        using (var play = new Play(Play.Seen("CurrentAnswer=cat")))
        {
            play.Do("tap Start", "tap OpenSetting");
            Assert.Contains("SoundButton \"音效 开\"", play.Screen);
            play.Do("tap SoundButton", "tap MusicButton", "tap VideoButton");
            Assert.Contains("SoundButton \"音效 关\"", play.Screen);
            Assert.Contains("MusicButton \"音乐 关\"", play.Screen);
            Assert.Contains("VideoButton \"震动 关\"", play.Screen);

            // The switches must survive a relaunch, so they are read again after opening settings
            // anew.
            play.Relaunch();
            play.Printed();
            play.Do("tap Start", "tap OpenSetting");
            Assert.Contains("SoundButton \"音效 关\"", play.Screen);
            Assert.Contains("MusicButton \"音乐 关\"", play.Screen);
            Assert.Contains("VideoButton \"震动 关\"", play.Screen);
            play.Do("tap Help");
            Assert.Contains("== GuidePanel ==", play.Screen);
            Assert.DoesNotContain("SettingPanel", play.Screen);

            play.Do("tap Close", "tap OpenSetting", "tap BackToLevel");
            // BackToLevel leaves the level: the start panel is the back canvas again and no
            // InputPanel remains.
            Assert.StartsWith("== StartPanel ==\n  [1] Start\n  [2] GoldReward\n", play.Screen);
            Assert.DoesNotContain("InputPanel", play.Screen);
            Assert.DoesNotContain("[speaker]", play.Printed());
        }
    }

    [Fact]
    public void SoundAndMusicPlayUnlessSwitchedOff()
    {
        using (var play = new Play(Play.Seen("CurrentAnswer=cat", "SoundOpen=1")))
        {
            play.Do("tap Start");
            // With SoundOpen=1 only the music plays; the enterLevel sound heard at default
            // settings is missing.
            Assert.Equal("[speaker] BGM (loop)\n", play.Printed());
            play.Do("tap OpenSetting", "tap MusicButton");
            // MusicOpen becomes 1 after the tap, and the empty output after the relaunch shows
            // that 1 keeps the music off.
            Assert.Equal(1, Player.main.MusicOpen);
            play.Relaunch();
            play.Do("tap Start");
            Assert.Equal("", play.Printed());
        }
    }

    [Fact]
    public void GuidePagesByArrowsAndSwipes()
    {
        using (var play = new Play("lastSignTime=" + System.DateTime.Now.Ticks, "CurrentAnswer=cat"))
        {
            play.Do("tap Start", "tap RightBtn");
            Assert.Contains("Guide2", play.Screen);
            Assert.DoesNotContain("LeftBtn (off)", play.Screen);
            play.Do("tap RightBtn");
            Assert.Contains("Guide3", play.Screen);
            Assert.Contains("RightBtn (off)", play.Screen);
            // A left swipe on the last page stays on Guide3.
            play.Do("swipe -200");
            Assert.Contains("Guide3", play.Screen);
            // The 200-pixel right swipe goes back one page, while the 50-pixel one is too short to
            // turn it.
            play.Do("swipe 200", "swipe 50");
            Assert.Contains("Guide2", play.Screen);
            play.Do("swipe 200");
            Assert.Contains("Guide1", play.Screen);
            Assert.Contains("LeftBtn (off)", play.Screen);
            play.Do("swipe -200");
            Assert.Contains("Guide2", play.Screen);
            play.Do("tap Close");
            Assert.DoesNotContain("GuidePanel", play.Screen);
        }
    }

    [Fact]
    public void UnpaidShopGivesNothingAndStaysUsable()
    {
        using (var play = new Play(Play.Seen("CurrentAnswer=cat")))
        {
            play.Do("tap Start", "tap AddCoinBtn");
            for (int i = 1; i <= 7; i++)
            {
                play.Do("tap Item" + i);
            }
            play.Do("tap NoADS", "tap Restore");
            Assert.Contains("[store] purchase.4999: not paid", play.Printed());
            Assert.Contains("] Item1 \"+500\"", play.Screen);
            Assert.Contains("] NoADS", play.Screen);
            // InputMask being off after the failed purchases means the shop still takes taps.
            Assert.False(UIManager.GetPanelScript<ShopPanel>().gameObject.FindChild("InputMask").activeSelf);
            Assert.Equal(200, Player.main.Coin);
            Assert.False(Player.main.NoAD);
            play.Do("tap Close");
            Assert.DoesNotContain("ShopPanel", play.Screen);
            // Because a purchase was tried, Close does not open ADTipPanel, unlike closing an
            // untried shop.
            Assert.DoesNotContain("ADTipPanel", play.Screen);
        }
    }

    [Fact]
    public void PaidItemsGiveCoinsItem1OnceNoADSAndRestoreRemoveAds()
    {
        using (var play = new Play(Play.Seen("CurrentAnswer=cat")))
        {
            // With no ids, Pay makes every later purchase paid without owning anything beforehand.
            play.Player.Scene.GetComponent<StoreStandIn>().Pay();
            play.Do("tap Start", "tap AddCoinBtn", "tap Item1", "tap Item2");
            // 200 + 500 for Item1 + 240 for Item2 = 940, and Item1 then leaves the shop for good.
            Assert.Equal(940, Player.main.Coin);
            Assert.Contains("CoinText \"940\"", play.Screen);
            Assert.DoesNotContain("Item1", play.Screen);
            play.Do("tap NoADS");
            Assert.True(Player.main.NoAD);
            Assert.Contains("[ad] remove Banner", play.Printed());
            Assert.DoesNotContain("NoADS", play.Screen);
            play.Do("tap Close", "tap AddCoinBtn");
            Assert.DoesNotContain("Item1", play.Screen);
            Assert.DoesNotContain("NoADS", play.Screen);
        }
        using (var play = new Play(Play.Seen("CurrentAnswer=cat")))
        {
            // Owning removeads.299 beforehand lets Restore alone turn ads off, through the store's
            // owned list.
            play.Player.Scene.GetComponent<StoreStandIn>().Pay("removeads.299");
            play.Do("tap Start", "tap AddCoinBtn", "tap Restore");
            Assert.True(Player.main.NoAD);
            Assert.DoesNotContain("NoADS", play.Screen);
        }
    }

    [Fact]
    public void ClosingTheShopUntriedOpensFreeCoinsWhichHasNoAd()
    {
        using (var play = new Play(Play.Seen("CurrentAnswer=cat")))
        {
            play.Do("tap Start", "tap AddCoinBtn", "tap Close");
            // Closing the shop without trying a purchase opens ADTipPanel.
            Assert.Contains("== ADTipPanel ==", play.Screen);
            play.Do("tap Close", "tap FreeCoin");
            Assert.Contains("CoinInfo", play.Screen);
            play.Do("tap Open");
            Assert.Contains("noad \"no ad\"", play.Screen);
            Assert.DoesNotContain("CoinInfo", play.Screen);
            play.Do("tap Close");
            Assert.DoesNotContain("ADTipPanel", play.Screen);
            Assert.Equal(200, Player.main.Coin);
        }
    }

    [Theory]
    [InlineData("SignDay=0", 15, 1)]
    [InlineData("SignDay=4", 120, 5)]
    public void SignInPaysByDayOfTheCycleMarksTheSlotAndCloses(string signDay, int pay, int slot)
    {
        using (var play = new Play(signDay))
        {
            // The slot is SignDay + 1: day 0 pays 15 into slot 1, and day 4 pays 120 into slot 5.
            GameObject hasGet = UIManager.GetPanelScript<SignInPanel>().gameObject.FindChild(slot.ToString()).FindChild("HasGet");
            Assert.Contains("Get \"领取\"", play.Screen);
            play.Do("tap Open");
            Assert.Equal(200 + pay, Player.main.Coin);
            Assert.True(hasGet.activeSelf);
            Assert.DoesNotContain("SignInPanel", play.Screen);
            play.Relaunch();
            // A relaunch on the same day does not show the sign-in panel again.
            Assert.DoesNotContain("SignInPanel", play.Screen);
        }
    }

    [Fact]
    public void ADExtraPaysTheExtraRewardOfTheLastSignIn()
    {
        using (var play = new Play())
        {
            // Player.Tap and ADExtra run no game time by themselves, unlike a command, so
            // GamePlayer.Run lets the reward land before Coin is read.
            play.Player.Tap("Open");
            UIManager.GetPanelScript<SignInPanel>().ADExtra();
            GamePlayer.Run(5);
            Assert.Equal(315, Player.main.Coin);
        }
    }

    [Fact]
    public void GoldSlotStakeIsClampedToTheBalance()
    {
        using (var play = new Play("Star=10"))
        {
            play.Do("tap Open", "tap GoldReward");
            Assert.Contains("Input1 \"0\" #E70000\n  Input2 \"0\" #E70000\n  Input3 \"0\" #E70000\n", play.Screen);
            Assert.Contains("] Btn_Spin (off)", play.Screen);
            play.Do("slide Slider 0.2");
            Assert.Contains("Input1 \"1\" #E70000\n  Input2 \"0\" #E70000\n  Input3 \"0\" #E70000\n", play.Screen);
            play.Do("slide Slider 1");
            // The digits show the stake in hundreds, tens and ones; 200 coins plus the 15 from
            // signing in clamp a full slide to 215 of a 500 maximum, which is the 0.43 shown, just
            // as 0.2 gave 100.
            Assert.Contains("<Slider 0.43>\n  Input1 \"2\" #E70000\n  Input2 \"1\" #E70000\n  Input3 \"5\" #E70000\n", play.Screen);
            Assert.DoesNotContain("LockImage", play.Screen);
            Assert.Contains("] Btn_Spin\n", play.Screen);
            // A spin costs 10 stars.
            Player.main.Star = 9;
            play.Do("slide Slider 0.2");
            // Below 10 stars Btn_Spin is off again, even with a stake set.
            Assert.Contains("] Btn_Spin (off)", play.Screen);
        }
    }

    [Fact]
    public void FullStakeLocksReelOneAndTheSpinPaysTheShownMultipliers()
    {
        using (var play = new Play(Play.Seen("Coin=600", "Star=30")))
        {
            play.Do("tap GoldReward", "slide Slider 1");
            // With 600 coins the full stake of 500 fits, the digits change colour from #E70000 to
            // #00E700, and reel one is locked.
            Assert.Contains("Input1 \"5\" #00E700\n  Input2 \"0\" #00E700\n  Input3 \"0\" #00E700\n  LockImage \"锁\"", play.Screen);
            var reels = new[] { "TR1", "TR2", "TR3", "TotleRate", "StarText" }.Select(name => Object.FindObjectsOfType<Text>().Single(t => t.name == name)).ToList();
            // A second tap and a Close during the spin neither spin again nor lose the stake.
            play.Player.Tap("Btn_Spin");
            play.Player.Tap("Btn_Spin");
            GamePlayer.Run(1);
            play.Player.Tap("Close");
            // Stars dropping from 30 to 20 shows that the second tap started no second spin, and
            // the payout below shows that Close during the spin did not lose it.
            play.Do("wait 7");
            Assert.Equal("x1.0", reels[0].text);
            // A reel's rate may be wrapped in red colour tags, which are stripped before parsing.
            var rates = reels.Take(3).Select(t => float.Parse(t.text.Replace("<color=red>", "").Replace("</color>", "").Replace("x", ""))).ToList();
            float total = rates[0] + rates[1] + rates[2];
            Assert.Equal("x" + total, reels[3].text);
            // 600 − 500 stake leaves 100; the payout is the stake times the summed rates, with the
            // total parsed from its own text as the panel shows it.
            Assert.Equal(100 + (int)(500 * float.Parse(total.ToString())), Player.main.Coin);
            Assert.Equal(20, Player.main.Star);
            Assert.DoesNotContain("GoldRewardPanel", play.Screen);
            // The closed panel no longer follows the stars.
            Player.main.Star = 5;
            Assert.Equal("20", reels[4].text);
        }
    }
}
