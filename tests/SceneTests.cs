/*
 * Builds debug and common scenes through Scenes.Build, sometimes with arguments, runs frames of
 * input tokens through Frames.Run and checks the returned state string or Engine.Logged. The menu,
 * window and mover cases pin down how held input steps, how windows close with their answer, and
 * how movement adds up frame by frame. One case sets the private m_uvShiftSize by reflection to
 * change the scroll step.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class SceneTests
{
    [Fact]
    public void BattleDebugMenuDecidesMockReplayAndExit()
    {
        Func<string> menu = Scenes.Build("BattleDebugMenu");
        // From cursor 0, Vertical=-1 steps to 1, and Return then decides the mock practice entry.
        Assert.Equal("cursor=1 lit=Cursor1 shown=False isDecide=True isMock=True isDemo=False battleMode=PRACTICE replayFileName=",
                     Frames.Run(menu, "Vertical=-1", "Return"));

        menu = Scenes.Build("BattleDebugMenu");
        // Fourteen held frames give two steps, as in the MenuBase test: 0 wraps to 5, then to 4,
        // the replay entry with its file name.
        Assert.Equal("cursor=4 lit=Cursor4 shown=False isDecide=True isMock=False isDemo=False battleMode=REPLAY replayFileName=IsReplay006_20141026_1437.dat",
                     Frames.Run(menu, Enumerable.Repeat("Vertical=1", 14).Append("Return").ToArray()));

        menu = Scenes.Build("BattleDebugMenu");
        // One step up from 0 wraps to 5, and deciding that entry calls quit.
        Assert.StartsWith("cursor=5 lit=Cursor5 shown=False isDecide=True", Frames.Run(menu, "Vertical=1", "Return"));
        Assert.True(Engine.QuitCalled);
    }

    [Fact]
    public void SwitchLanguageAddsEnOnlyForEnglish()
    {
        // The sprite name gets En appended only when the language argument is EN.
        Assert.Equal("spriteName=btnEn", Frames.Run(Scenes.Build("CmnSwitchLanguage", "EN", "btn")));
        Assert.Equal("spriteName=btn", Frames.Run(Scenes.Build("CmnSwitchLanguage", "JP", "btn")));
    }

    [Fact]
    public void UvScrollStepsOnceASpan()
    {
        // Sixty-one empty frames give one step of 0.25 on y while x stays at 0.
        Assert.Equal("offset=(0.00, 0.25)", Frames.Run(Scenes.Build("CmnUvScroll"), Enumerable.Repeat("", 61).ToArray()));

        // A zero shift keeps that axis still.
        Func<string> scroll = Scenes.Build("CmnUvScroll");
        // m_uvShiftSize is private, so it is written through reflection on the scene's first
        // CmnUvScroll.
        typeof(CmnUvScroll).GetField("m_uvShiftSize", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Scenes.Find<CmnUvScroll>()[0], new Vector2(0.0f, 0.25f));
        Assert.Equal("offset=(0.00, 0.25)", Frames.Run(scroll, Enumerable.Repeat("", 61).ToArray()));
    }

    [Fact]
    public void WindowSelectTogglesAndClosesWithItsAnswer()
    {
        // The arguments are the window kind, the message key, the values filled into the text, and
        // the language.
        Func<string> window = Scenes.Build("CmnWindow", "SELECT", "LOBBY_ARRIVE_ENEMY", "Foo", "5", "EN");
        // The state is read without running a frame: the window opens with Cancel chosen and
        // BtnCancelEff lit.
        Assert.Equal("isOpen=True isOk=False text=You have a battle request from Foo (Lvl 5). shown=BtnOk,BtnCancel,BtnCancelEff", window());
        // After twelve idle frames, Horizontal=1 moves the choice to OK and lights BtnOkEff.
        Assert.Equal("isOpen=True isOk=True text=You have a battle request from Foo (Lvl 5). shown=BtnOk,BtnOkEff,BtnCancel",
                     Frames.Run(window, Enumerable.Repeat("", 12).Append("Horizontal=1").ToArray()));
        Assert.StartsWith("isOpen=False isOk=True", Frames.Run(window, "Return"));
        // The first log entry is skipped. The rest show the select sound, the close message and
        // the enter sound, in that order.
        Assert.Equal(new[] { "(sound) se_menu_select_02 after 0s", "Close Common Window. : SELECT", "(sound) se_menu_enter_01 after 0s" }, Engine.Logged.Skip(1));

        window = Scenes.Build("CmnWindow", "SELECT", "LOBBY_BATTLE_RANDOM");
        Frames.Run(window, Enumerable.Repeat("", 12).Append("Horizontal=-1").ToArray());
        // Escape closes with isOk false and plays the cancel sound. With no EN argument the text
        // is the Japanese message.
        Assert.StartsWith("isOpen=False isOk=False text=ランダムで対戦を申し込みますか？", Frames.Run(window, "Escape"));
        Assert.Equal("(sound) se_menu_cansel_02 after 0s", Engine.Logged.Last());
    }

    [Fact]
    public void WindowConfirmationClosesOnDecideAndMessageStaysOpen()
    {
        Func<string> window = Scenes.Build("CmnWindow", "CONFIRMATION", "SERIAL_SUCCESS");
        Assert.EndsWith("BtnCenterOk", window());
        // Return closes a confirmation window with isOk true.
        Assert.Equal("isOpen=False isOk=True text=認証に成功しました。 shown=BtnOkEff,BtnCancelEff,BtnCenterOk", Frames.Run(window, "Return"));

        window = Scenes.Build("CmnWindow", "MESSAGE", "NETWORK_WAITING_FOR_ENEMY", "EN");
        // A message window stays open through both Return and Escape.
        Assert.Equal("isOpen=True isOk=False text=Waiting for an opponent... shown=BtnOkEff,BtnCancelEff", Frames.Run(window, "Return", "Escape"));
    }

    [Fact]
    public void DebugColliderLogsATrigger()
    {
        Frames.Run(Scenes.Build("DebugCollider"), "trigger");
        Assert.Equal("hit hero trigger enter.", Engine.Logged.Single());
    }

    [Fact]
    public void DebugInputSelectsItsFieldAtStart()
    {
        Assert.Equal("isSelected=True", Frames.Run(Scenes.Build("DebugInput"), ""));
    }

    [Fact]
    public void DebugInputMoveMovesLiftsAndResets()
    {
        Func<string> mover = Scenes.Build("DebugInputMove");
        // Each axis frame moves 0.1: two right frames give x 0.2 and one back frame gives z -0.1.
        // The two Return frames leave y at 0.1.
        Assert.Equal("localPosition=(0.20, 0.10, -0.10) heading=(0.00, 0.00, 1.00)", Frames.Run(mover, "Horizontal=1 Vertical=-1", "Horizontal=1 Return", "Return"));
        // R brings the mover back to the origin. The enter, exit and trigger tokens each log one
        // line.
        Assert.Equal("localPosition=(0.00, 0.00, 0.00) heading=(0.00, 0.00, 1.00)", Frames.Run(mover, "R enter exit trigger"));
        Assert.Equal(new[] { "Enter", "Exit", "Trigger" }, Engine.Logged);
    }

    [Fact]
    public void DebugInputMoveRotTurnsDrivesAlongItsHeadingAndResets()
    {
        Func<string> tank = Scenes.Build("DebugInputMoveRot");
        // Fifteen turning frames give 30 degrees, because the heading (0.5, 0, 0.87) is sin and
        // cos of 30. Ten forward frames then move 0.1 along that heading: x 0.05 and z 0.09.
        Assert.Equal("localPosition=(0.05, 0.00, 0.09) heading=(0.50, 0.00, 0.87)",
                     Frames.Run(tank, Enumerable.Repeat("Horizontal=1", 15).Concat(Enumerable.Repeat("Vertical=1", 10)).ToArray()));
        Assert.Equal("localPosition=(0.00, 0.00, 0.00) heading=(0.00, 0.00, 1.00)", Frames.Run(tank, "R enter"));
        Assert.Equal("Enter", Engine.Logged.Single());
    }

    [Fact]
    public void FallTestFallsATenthAFrame()
    {
        // Three frames at 0.1 each give y -0.3.
        Assert.Equal("localPosition=(0.00, -0.30, 0.00) heading=(0.00, 0.00, 1.00)", Frames.Run(Scenes.Build("FallTest"), "", "", "exit"));
        Assert.Equal("Exit", Engine.Logged.Single());
    }

    [Fact]
    public void LaunchDebugSpawnsOneBulletUnderTheLauncherThatFliesOrStays()
    {
        Func<string> launcher = Scenes.Build("LaunchDebug");
        // Two A frames leave one bullet. Two more frames carry it from z 0.17 to 0.50.
        Assert.Equal("bullets=1 LaunchDebug(0.00, 1.00, 0.17)", Frames.Run(launcher, "A", "A"));
        Assert.Equal("bullets=1 LaunchDebug(0.00, 1.00, 0.50)", Frames.Run(launcher, "", ""));

        // A melee bullet never leaves z 0.
        Assert.Equal("bullets=1 LaunchDebug(0.00, 1.00, 0.00)", Frames.Run(Scenes.Build("LaunchDebug", "MELEE"), "A", "", ""));
    }

    [Fact]
    public void PauseTestFlipsTheFlagAndPausedActorsStandStill()
    {
        Func<string> pause = Scenes.Build("PauseTest");
        // Two A frames in a row leave the flag True, so the flag flipped only once. X then turns
        // it off.
        Assert.Equal("isPause=True", Frames.Run(pause, "A", "A"));
        Assert.Equal("isPause=False", Frames.Run(pause, "", "X"));

        Func<string> launcher = Scenes.Build("LaunchDebug");
        // With a PauseTest in the scene, the launched bullet stays at z 0, just as the melee one
        // does.
        new GameObject("Pause").AddComponent<PauseTest>();
        Assert.Equal("bullets=1 LaunchDebug(0.00, 1.00, 0.00)", Frames.Run(launcher, "A", "", ""));
    }
}
