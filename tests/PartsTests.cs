/*
 * Exercises single game components, each inside an empty scene from Play.Scene whose disposal
 * restores the console, deletes the save folder and fails the test if anything was written as an
 * error. Components are built through Add, time is pushed forward with GamePlayer.Run or
 * EngineLoop.Step, and then the resulting angles, texts, files or flags are asserted. ServiceTests
 * follows the same pattern for the share hookup, config saving and the swapping of UI materials.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PartsTests
{
    /// <summary>
    /// Builds the object inactive so that set can fill the component's fields first. Unity runs
    /// startup code only when the object is switched on, so that code already sees the fields. With
    /// set null the component keeps its defaults.
    /// </summary>
    static T Add<T>(string name, Action<T> set = null) where T : Component
    {
        var go = new GameObject(name);
        go.SetActive(false);
        var component = go.AddComponent<T>();
        set?.Invoke(component);
        go.SetActive(true);
        return component;
    }

    [Fact]
    public void ClockHandsShowTheTimeAndMoveEachSecond()
    {
        using (Play.Scene())
        {
            var clock = Add<Clock>("Clock", c =>
            {
                c.hour = new GameObject("hour").transform;
                c.min = new GameObject("min").transform;
                c.sec = new GameObject("sec").transform;
            });
            // A tenth of a second lets the clock's update place the hands before they are read.
            GamePlayer.Run(0.1f);
            float second = clock.sec.eulerAngles.z;
            // Each expected angle is the time as a fraction of a full turn, negated. The hour uses
            // the hour within twelve, so at hour 0 or 12 the hand sits at 0.
            Assert.Equal(DateTime.Now.Hour % 12 / 12f * -360, clock.hour.eulerAngles.z);
            Assert.Equal(DateTime.Now.Minute / 60f * -360, clock.min.eulerAngles.z);
            // Sleeping a real second forces the wall-clock second to change, so the next run must
            // move the second hand away from the angle saved earlier.
            Thread.Sleep(1000);
            GamePlayer.Run(1);
            Assert.Equal(DateTime.Now.Second / 60f * -360, clock.sec.eulerAngles.z);
            Assert.NotEqual(second, clock.sec.eulerAngles.z);
        }
    }

    [Fact]
    public void BadFlowerTurnsForEverDazijiTypesAndStartsOverNumTextShortens()
    {
        using (Play.Scene())
        {
            // With maxRotate 90 and time 1, the angle is expected near 45 at half a second and
            // again one second later. The motion keeps going rather than settling at 90.
            var flower = Add<BadFlower>("Flower", f => { f.maxRotate = 90; f.time = 1; });
            GamePlayer.Run(0.5f);
            Assert.InRange(flower.transform.eulerAngles.z, 40, 50);
            GamePlayer.Run(1);
            Assert.InRange(flower.transform.eulerAngles.z, 40, 50);

            var text = new GameObject("Text").AddComponent<Text>();
            // Deactivating before adding Daziji lets inputString be set before its startup, which
            // is expected to show only the first letter at once.
            text.gameObject.SetActive(false);
            text.gameObject.AddComponent<Daziji>().inputString = "abc";
            text.gameObject.SetActive(true);
            Assert.Equal("a", text.text);
            GamePlayer.Run(0.25f);
            Assert.Equal("abc", text.text);
            float shown = 0;
            // Steps 0.05 s at a time until the full text is replaced, capped at two seconds so the
            // loop ends even if it never starts over. shown measures how long "abc" stayed up.
            for (; text.text == "abc" && shown < 2; shown += 0.05f) GamePlayer.Run(0.05f);
            Assert.Equal("a", text.text);
            Assert.InRange(shown, 1, 1.5);

            // Setting text is expected to shorten numbers of four or more digits to two decimals
            // and a suffix. 1234 / 1000 gives 1.23K, 2500000 gives 2.50M and 3000000000 gives
            // 3.00B, while 999 stays as written.
            var number = new GameObject("Number").AddComponent<NumText>();
            number.text = "999";
            Assert.Equal("999", number.text);
            number.text = "1234";
            Assert.Equal("1.23K", number.text);
            number.text = "2500000";
            Assert.Equal("2.50M", number.text);
            number.text = "3000000000";
            Assert.Equal("3.00B", number.text);
        }
    }

    [Fact]
    public void ChaptersShowOnceTheFrontIsCompleteAndTheDefaultIsTheOneInProgress()
    {
        using (Play.Scene())
        {
            // MaxLevel 5 is stored before Player.Init so the player starts with level 5 reached.
            PlayerPrefs.SetInt("MaxLevel", 5);
            Player.Init();
            Chapter front = null;
            var chapters = new Chapter[3];
            for (int i = 0; i < 3; i++)
            {
                // The chapters cover levels 1–5, 6–10 and 11–15. Each chapter takes the previous
                // one as Front, and the first has none.
                chapters[i] = Add<Chapter>("Chapter" + i, c => { c.Front = front; c.StartLevel = 5 * i + 1; c.EndLevel = 5 * i + 5; });
                chapters[i].gameObject.AddComponent<Button>();
                front = chapters[i];
            }
            var constellation = Add<Constellation>("Constellation", c => c.chapters = chapters);
            GamePlayer.Run(0.1f);
            // With level 5 reached, the first two chapters are expected visible and the third
            // hidden. A chapter shows once its front is complete.
            Assert.Equal(new[] { true, true, false }, chapters.Select(c => c.gameObject.activeSelf));
            Assert.True(constellation.SelectDefaultLevel());
            // Only the middle chapter is expected to count as in progress, and SelectDefaultLevel
            // succeeds.
            Assert.Equal(new[] { false, true, false }, chapters.Select(c => c.CheckProgress()));
            Assert.True(constellation.CanPlay());
            // Moving chapter 0's start past the reached level is expected to make CanPlay false.
            chapters[0].StartLevel = 7;
            Assert.False(constellation.CanPlay());
        }
    }

    [Fact]
    public void SetLevelInfoAndSetStarNameAndPlaceALinesSlots()
    {
        using (Play.Scene())
        {
            // The expected numbers put the last of five slots on "Line (3)" at level 20, so the
            // line's name takes part in the numbering.
            var line = new GameObject("Line (3)").AddComponent<Constellation>();
            for (int i = 0; i < 5; i++)
            {
                var slot = new GameObject("Slot").transform;
                slot.SetParent(line.transform);
                // Each slot gets four children: child 1 carries the Text and child 3 holds six
                // stars. This is the layout that SetLevelInfo and SetStar index into.
                for (int j = 0; j < 4; j++) new GameObject("Part").transform.SetParent(slot);
                slot.GetChild(1).gameObject.AddComponent<Text>();
                for (int j = 0; j < 6; j++) new GameObject("Star").transform.SetParent(slot.GetChild(3));
            }
            line.SetLevelInfo();
            line.SetStar();
            Transform last = line.transform.GetChild(4);
            Assert.Equal("L20", last.GetChild(0).name);
            Assert.Equal("20", last.GetChild(1).GetComponent<Text>().text);
            Assert.Equal(48, last.GetChild(1).GetComponent<Text>().resizeTextMaxSize);
            // Stars 3 and 5 of the last slot are expected at x 28 and -28.
            Assert.Equal(28, last.GetChild(3).GetChild(3).localPosition.x);
            Assert.Equal(-28, last.GetChild(3).GetChild(5).localPosition.x);
        }
    }

    [Fact]
    public void TestInputAddsASplinePointUnderTheCursorAndDragsIt()
    {
        using (Play.Scene())
        {
            var spline = new GameObject("Spline").AddComponent<CurvySpline>();
            var input = Add<TestInput>("Input", t => t.csroot = spline);
            // The asserts imply a screen centre of (540, 960) and 192 pixels per world unit. A
            // press at 540+192 is expected to add a point at world x 1.
            Input.SetMouse(true, new Vector3(540 + 192, 960, 0));
            EngineLoop.Step(0.02f);
            Assert.Equal(1, spline.transform.childCount);
            Assert.Equal(1, input.lastcs.transform.position.x, 3);
            // Moving while still pressed drags the last point: 384 pixels down lands at y -2.
            Input.SetMouse(true, new Vector3(540, 960 - 384, 0));
            EngineLoop.Step(0.02f);
            Assert.Equal(0, input.lastcs.transform.position.x, 3);
            Assert.Equal(-2, input.lastcs.transform.position.y, 3);
            // The release ends the drag, so the next press at the centre adds a second point at
            // (0, 0). The spline from (0, -2) to (0, 0) is then 2 long.
            Input.SetMouse(false, Vector3.zero);
            EngineLoop.Step(0.02f);
            Input.SetMouse(true, new Vector3(540, 960, 0));
            EngineLoop.Step(0.02f);
            Assert.Equal(2, spline.transform.childCount);
            Assert.Equal(2, spline.Length, 3);
        }
    }

    [Fact]
    public void AddbonusWritesTheLevelsWithTheirBonusWords()
    {
        // A unique temp folder holds the Resources folder passed to the scene, with LevelBuild.xml
        // beside it, where Addbonus is expected to write.
        string assets = Path.Combine(Path.GetTempPath(), "wordgame-assets-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(assets);
        string build = Path.Combine(assets, "LevelBuild.xml");
        // The file starts empty, so any level row found later was written by Addbonus.
        File.WriteAllText(build, "");
        using (Play.Scene(Path.Combine(assets, "Resources")))
        {
            Add<Addbonus>("Addbonus", a =>
            {
                a.textAsset = new TextAsset("<Object><level id=\"1\" letters=\"act\" answers=\"cat\" offset=\"2\" pos=\"0,0\" size=\"1\"/></Object>");
                a.textAsset2 = new TextAsset("<objects><o answers=\"cat\" bonuswords=\"act\"/></objects>");
            });
            GamePlayer.Run(0.1f);
            // The level whose answers are "cat" is expected to gain the bonuswords "act" from the
            // matching entry in textAsset2.
            Assert.Contains("<level id=\"1\" letters=\"act\" answers=\"cat\" offset=\"2\" pos=\"0,0\" size=\"1\" bonuswords=\"act\" />", File.ReadAllText(build));
        }
        // Play deletes only its own save folder, so the assets folder is removed here.
        Directory.Delete(assets, true);
    }
}

public class ServiceTests
{
    /// <summary>
    /// Records the parameter it receives so the test can check that TJSC.Share reached it.
    /// </summary>
    class Sharer : TJComponent, TJSCInterface
    {
        public TJSCParam shared;
        public System.Collections.Generic.List<RuntimePlatform> supportPlatforms { get { return null; } }
        public void Share(TJSCParam param) { shared = param; }
    }

    [Fact]
    public void ShareReachesTheShareComponentBesideIt()
    {
        using (Play.Scene())
        {
            var go = new GameObject("TJ");
            go.AddComponent<TJSC>();
            var sharer = go.AddComponent<Sharer>();
            var param = new TJSCParam { title = "t" };
            // The static Share is expected to find the TJSCInterface component on the same object
            // and pass along the very same instance.
            TJSC.Share(param);
            Assert.Same(param, sharer.shared);
        }
    }

    [Fact]
    public void SaveConfigWritesCSData()
    {
        using (var scene = Play.Scene())
        {
            Player.Init();
            Player.main.SaveConfig();
            // scene.Save is the temp save folder, and SaveConfig is expected to write CSData.dat
            // there.
            Assert.Contains("<CSData", File.ReadAllText(Path.Combine(scene.Save, "CSData.dat")));
        }
    }

    [Fact]
    public void HideMaterialThenRecoveryMaterialGiveBackTheStoredMaterials()
    {
        using (Play.Scene())
        {
            var panel = new GameObject("Panel").AddComponent<UIBase>();
            var image = new GameObject("Image").AddComponent<Image>();
            var icon = new GameObject("Icon").AddComponent<Image>();
            var underIcon = new GameObject("UnderIcon").AddComponent<Image>();
            image.transform.SetParent(panel.transform);
            icon.transform.SetParent(panel.transform);
            underIcon.transform.SetParent(icon.transform);
            // FindMaterial records the current materials before any swap, keyed by object name, as
            // MaterialDic["Image"] shows later.
            panel.FindMaterial(panel.transform);
            Material iconMaterial = underIcon.material;

            // Hiding is expected to give Image the hide material and a y angle of 90. The Image
            // under Icon keeps its own material.
            panel.HideMaterial(panel.transform, 0f, 0, 90);
            GamePlayer.Run(0.1f);
            Assert.Equal("UI/ImageEffect/Hide", image.material.name);
            Assert.Equal(90, image.transform.eulerAngles.y);
            Assert.Same(iconMaterial, underIcon.material);

            // Recovery is expected to restore the stored material and turn the Image to 45.
            panel.RecoveryMaterial(panel.transform, 0, 45);
            GamePlayer.Run(0.1f);
            Assert.Same(panel.MaterialDic["Image"], image.material);
            Assert.Equal(45, image.transform.eulerAngles.y);
        }
    }
}
