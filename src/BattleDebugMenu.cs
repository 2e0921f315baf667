/*
 * A debug menu for choosing how a battle starts. Each frame it moves the cursor and lights the
 * marker for the chosen entry. When the player confirms, it writes the battle mode into the shared
 * CmnConfig, sets the mock or demo flags, and hides itself. Other code then reads isDecide,
 * cursor, isMock and isDemo.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleDebugMenu : MenuBase
{
    /// <summary>
    /// The order of these entries is the cursor value and also the index into m_goCursorList. MAX
    /// is the entry count (6) that is passed to UpdateMenu.
    /// </summary>
    public enum MENU
    {
        VS_CPU=0,
        VS_MOCK,
        VS_DEMO,
        VS_NET,
        REPLAY,
        EXIT,
        MAX
    }

    /// <summary>
    /// Needs at least MAX (6) markers, in MENU order, because SetCursor indexes entries 0 to 5.
    /// </summary>
    public List<GameObject> m_goCursorList;
    public UILabel          m_charaLabel;

    private int             m_cursor = 0;
    /// <summary>
    /// No cursor value is ever -1, so the first Update always runs SetCursor and lights the
    /// starting marker.
    /// </summary>
    private int             m_cursorHis = -1;
    /// <summary>
    /// Blocks a second confirm while the object is still active. OnEnable clears it, so the menu
    /// can be used again after it is shown again.
    /// </summary>
    private bool            m_isDecide = false;
    private bool            m_isMock=false;
    private bool            m_isDemo = false;

    // ========================================
    // Unity上のイベント
    // ========================================
    void Awake()
    {
        SetReverse(true);
    }

    // Use this for initialization
    void OnEnable()
    {
        OnEnableBase();
        m_isDecide = false;
    }
	
	// Update is called once per frame
	void Update ()
    {
        UpdateMenu(ref m_cursor, (int)MENU.MAX);

        // Marker objects are only switched when the cursor has actually moved.
        if (m_cursor != m_cursorHis)
        {
            SetCursor();
            m_cursorHis = m_cursor;
        }

        if (CmnInput.GetButtonDown(CmnInput.BUTTON.DECIDE))
        {
            // Hiding the object stops Update, but this guard keeps SetBattleMode from running
            // twice.
            if (m_isDecide == false)
            {
                // モードの設定
                SetBattleMode();

                // 閉じる
                gameObject.SetActive(false);
                m_isDecide = true;
            }
        }
	}

    // ========================================
    // プロパティ
    // ========================================
    public int cursor
    {
        get { return m_cursor; }
    }

    public bool isDecide
    {
        get { return m_isDecide; }
    }

    public bool isMock
    {
        get { return m_isMock; }
    }

    public bool isDemo
    {
        get { return m_isDemo; }
    }

    // ========================================
    // メソッド
    // ========================================
    private void SetCursor()
    {
        // Enables only the marker whose index equals m_cursor and disables the others.
        for (int i = 0; i < (int)MENU.MAX; i++)
        {
            m_goCursorList[i].SetActive(i == m_cursor);
        }
    }

    /// <summary>
    /// Converts m_cursor to MENU. Every mode except NETWORK and REPLAY writes PRACTICE, and the two
    /// flags tell those practice modes apart. For example, cursor 2 gives PRACTICE with isDemo true
    /// and isMock false.
    /// </summary>
    private void SetBattleMode()
    {
        switch ((MENU)m_cursor)
        {
        case MENU.VS_CPU:
            MonoSingleton<CmnConfig>.GetInstance().battleMode = CmnConfig.BATTLE_MODE.PRACTICE;
            m_isMock = false;
            m_isDemo = false;
            break;

        case MENU.VS_MOCK:
            MonoSingleton<CmnConfig>.GetInstance().battleMode = CmnConfig.BATTLE_MODE.PRACTICE;
            m_isMock = true;
            m_isDemo = false;
            break;

        case MENU.VS_DEMO:
            MonoSingleton<CmnConfig>.GetInstance().battleMode = CmnConfig.BATTLE_MODE.PRACTICE;
            m_isMock = false;
            m_isDemo = true;
            break;

        case MENU.VS_NET:
            MonoSingleton<CmnConfig>.GetInstance().battleMode = CmnConfig.BATTLE_MODE.NETWORK;
            m_isMock = false;
            m_isDemo = false;
            break;

        case MENU.REPLAY:
            MonoSingleton<CmnConfig>.GetInstance().battleMode = CmnConfig.BATTLE_MODE.REPLAY;
            // Replay always loads this one fixed file name.
            MonoSingleton<CmnConfig>.GetInstance().replayFileName = "IsReplay006_20141026_1437.dat";
            m_isMock = false;
            m_isDemo = false;
            break;

        case MENU.EXIT:
            // EXIT quits the application and leaves battleMode and both flags as they were.
            Application.Quit();
            break;
        }
    }
}
