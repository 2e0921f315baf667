/*
 * Tests the shared game rules: singleton lookup, menu cursor stepping, input mapping, the spec
 * table and the sound manager. Each test starts from Engine.Reset or a scene built by
 * Scenes.Build, and reads its result from Frames.Run or Engine.Logged, so the order of frames and
 * calls is part of each expectation. Menu is a minimal MenuBase subclass that forwards OnEnable
 * and Update to the base and gives UpdateMenu three entries to cycle through.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MonoSingletonTests
{
    [Fact]
    public void FindsTheInactiveInstanceMakesOneWhenNoneAndANewOneAfterAReset()
    {
        Engine.Reset();
        GameObject go = new GameObject("Config");
        // The instance sits on an inactive object, yet GetInstance still returns it instead of
        // making another.
        go.SetActive(false);
        CmnConfig config = go.AddComponent<CmnConfig>();
        Assert.Same(config, CmnConfig.GetInstance());

        // After a reset the old instance no longer counts. GetInstance makes a new one on an
        // active object and returns that same one on later calls.
        Engine.Reset();
        CmnConfig made = CmnConfig.GetInstance();
        Assert.NotSame(config, made);
        Assert.True(made.gameObject.activeSelf);
        Assert.Same(made, CmnConfig.GetInstance());
    }
}

public class MenuBaseTests
{
    /// <summary>
    /// Gives UpdateMenu three entries, 0 to 2, and lets the test switch the order through
    /// SetReverse.
    /// </summary>
    private class Menu : MenuBase
    {
        public int m_cursor = 0;
        public void Reverse() { SetReverse(true); }
        void OnEnable() { OnEnableBase(); }
        void Update() { UpdateMenu(ref m_cursor, 3); }
    }

    [Fact]
    public void StepsOnceAGapWrapsBothWaysAndReverses()
    {
        Engine.Reset();
        Menu menu = new GameObject("Menu").AddComponent<Menu>();
        Func<string> cursor = () => menu.m_cursor.ToString();

        // Holding Vertical=1 for two frames steps the cursor once, from 0 to 1. Twelve more held
        // frames give one more step, to 2.
        Assert.Equal("1", Frames.Run(cursor, "Vertical=1", "Vertical=1"));
        Assert.Equal("2", Frames.Run(cursor, Enumerable.Repeat("Vertical=1", 12).ToArray()));
        // After re-enabling, the next press steps at once, and from 2 it wraps to 0.
        menu.gameObject.SetActive(false);
        menu.gameObject.SetActive(true);
        Assert.Equal("0", Frames.Run(cursor, "Vertical=1"));
        menu.gameObject.SetActive(false);
        menu.gameObject.SetActive(true);
        // Going down from 0 wraps to the last entry, 2.
        Assert.Equal("2", Frames.Run(cursor, "Vertical=-1"));
        // With reverse set, Vertical=1 moves the other way, from 2 to 1.
        menu.Reverse();
        menu.gameObject.SetActive(false);
        menu.gameObject.SetActive(true);
        Assert.Equal("1", Frames.Run(cursor, "Vertical=1"));
    }
}

public class CmnInputTests
{
    [Fact]
    public void ButtonsFollowTheirKeysAndTheConfiguredJoystickButtons()
    {
        Func<string> input = Scenes.Build("CmnInput");

        // A key shows in both lists on its first frame and only as held after that. ANY joins
        // whenever another button is active.
        Assert.Equal("down=DECIDE,ANY held=DECIDE,ANY", Frames.Run(input, "Return"));
        Assert.Equal("down= held=DECIDE,ANY", Frames.Run(input, "Return"));
        // Five tokens in one frame give five buttons, all down together because none was held the
        // frame before.
        Assert.Equal("down=CANCEL,VERTICAL,ATK_L,ATK_R,ATK_C,ANY held=CANCEL,VERTICAL,ATK_L,ATK_R,ATK_C,ANY", Frames.Run(input, "JoystickButton1 Z S X D"));
        Assert.Equal("down=SP,ANY held=SP,ANY", Frames.Run(input, "JoystickButton3"));
        // With sp moved to joystick button 9, pressing buttons 3 and 9 together still gives a
        // single SP entry.
        CmnConfig.GetInstance().controllerSetting.sp = 9;
        Assert.Equal("down=SP,ANY held=SP,ANY", Frames.Run(input, "JoystickButton3 JoystickButton9"));
        Assert.Equal("down=CANCEL,SP,ANY held=CANCEL,SP,ANY", Frames.Run(input, "A"));
        Assert.Equal("down=CANCEL,PAUSE,ANY held=CANCEL,PAUSE,ANY", Frames.Run(input, "Escape"));
    }
}

public class CmnSpecTests
{
    [Fact]
    public void SpecsComeBackByTypeAndATypeOutsideTheTableIsLogged()
    {
        Engine.Reset();
        CmnSpec spec = CmnSpec.GetInstance();

        Assert.Equal(10.0f, spec.GetBulletSpec(BulletSpec.TYPE.SHOT).speed);
        Assert.True(spec.GetBulletSpec(BulletSpec.TYPE.MELEE).isClosed);
        Assert.Equal(100, spec.GetActorSpec(ActorSpec.TYPE.PLAYER).hp);
        Assert.Equal(2, spec.GetNbBulletSpecs());
        Assert.Equal(1, spec.GetNbActorSpecs());

        // MAX lies outside the table, which holds two bullet types and one actor type, so the
        // lookup logs an error and then throws.
        Assert.Throws<KeyNotFoundException>(() => spec.GetBulletSpec(BulletSpec.TYPE.MAX));
        Assert.Equal("Error: Can't find bullet type: MAX", Engine.Logged.Single());
    }
}

public class SoundManagerTests
{
    [Fact]
    public void PlaysTheNamedClipAndLogsAnUnknownName()
    {
        Engine.Reset();
        SoundManager sound = SoundManager.GetInstance();
        sound.m_seList.Add(new AudioClip { name = "se_a" });

        // The clip is found by name in m_seList, and the play is logged with its delay. se_b is
        // not in the list, so it only logs an error.
        sound.PlaySe("se_a", 2.0f);
        sound.PlaySe("se_b", 0.0f);
        Assert.Equal(new[] { "(sound) se_a after 2s", "Error: Can't find se: se_b" }, Engine.Logged);
    }
}
