using System;
using UnityEngine;
using Xunit;

public class LaunchTests
{
    [Fact]
    public void LaunchShowsStartWithSignInOverItAndPlaysMusic()
    {
        using (var play = new Play())
        {
            string screen = play.Screen;
            // Screen lists canvases by sortingOrder, back to front, so SignInPanel coming after
            // StartPanel puts it in front.
            Assert.Contains("== StartPanel ==\n  [1] Start\n  [2] GoldReward\n== SignInPanel ==", screen);
            Assert.Contains("[speaker] BGM (loop)", play.Printed());
            Assert.Equal(20, TemplateManager.GetTemplateData<LevelInfoData>().GetAll().Length);
        }
    }

    [Fact]
    public void StartOpensTheFirstLevelWithTheGuideOverIt()
    {
        using (var play = new Play("lastSignTime=" + DateTime.Now.Ticks, "CurrentAnswer=cat"))
        {
            play.Do("tap Start");
            string screen = play.Screen;
            Assert.Contains("LevelText \"关卡  1\"", screen);
            // Level 1: three slots, the first a tip; five letter buttons, the word's among them.
            Assert.Contains("AnswerPrefab(Clone) \"c\" #FFFFFF80\n  [5] AnswerPrefab(Clone) \"\"\n  [6] AnswerPrefab(Clone) \"\"\n  [7] InputPrefab", screen);
            Assert.Equal(5, screen.Split("InputPrefab(Clone)").Length - 1);
            foreach (char c in "cat") Assert.Contains("InputPrefab(Clone) \"" + c + "\"", screen);
            // Button numbers run on from canvas to canvas, and the closing $ makes GuidePanel the
            // last, front canvas.
            Assert.Matches("== GuidePanel ==\n  Text \"游戏指引\"\n  Guide1 \".*\"\n  \\[14\\] LeftBtn \\(off\\)\n  \\[15\\] RightBtn\n  \\[16\\] Close\n$", screen);
            Assert.Contains("[speaker] enterLevel", play.Printed());
        }
        // A repeated letter has one button, and the extra letters still make up the level's five.
        using (var play = new Play(Play.Seen("CurrentAnswer=all")))
        {
            play.Do("tap Start");
            Assert.Equal(5, play.Screen.Split("InputPrefab(Clone)").Length - 1);
        }
    }

    [Fact]
    public void ASignInOrFirstRunOnThisDayOfAnEarlierYearIsNotToday()
    {
        // Only the year differs from today, so a check on month and day alone would take this date
        // for today.
        string yearAgo = DateTime.Now.AddYears(-1).Ticks.ToString();
        using (var play = new Play("lastSignTime=" + yearAgo, "GameFirstTime=" + yearAgo))
        {
            Assert.Contains("== SignInPanel ==", play.Screen);
            Assert.False(Player.main.CheckFirstDay());
        }
    }
}
