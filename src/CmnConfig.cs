using UnityEngine;

/// <summary>
/// Settings shared by the scenes: battle mode, language, joystick buttons and the pause flag.
/// </summary>
public class CmnConfig : MonoSingleton<CmnConfig>
{
    public enum BATTLE_MODE
    {
        PRACTICE = 0,
        NETWORK,
        REPLAY
    }

    public enum LANGUAGE
    {
        JP = 0,
        EN
    }

    public class GameSetting
    {
        public LANGUAGE language = LANGUAGE.JP;
    }

    /// <summary>
    /// Joystick button numbers. 0 and 1 are DECIDE's and CANCEL's.
    /// </summary>
    public class ControllerSetting
    {
        public int vertical = 2;
        public int sp = 3;
        public int atkLeft = 4;
        public int atkRight = 5;
        public int atkCenter = 6;
        public int pause = 7;
    }

    private BATTLE_MODE         m_battleMode = BATTLE_MODE.PRACTICE;
    private string              m_replayFileName = string.Empty;
    private GameSetting         m_gameSetting = new GameSetting();
    private ControllerSetting   m_controllerSetting = new ControllerSetting();
    private bool                m_isPause = false;

    // ========================================
    // プロパティ
    // ========================================
    public BATTLE_MODE battleMode
    {
        get { return m_battleMode; }
        set { m_battleMode = value; }
    }

    public string replayFileName
    {
        get { return m_replayFileName; }
        set { m_replayFileName = value; }
    }

    public GameSetting gameSetting
    {
        get { return m_gameSetting; }
    }

    public ControllerSetting controllerSetting
    {
        get { return m_controllerSetting; }
    }

    public bool isPause
    {
        get { return m_isPause; }
        set { m_isPause = value; }
    }
}
