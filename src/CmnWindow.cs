/*
 * A single shared pop-up window. Open fills in a message from the language table and shows the
 * buttons for the chosen mode. Update then waits for decide, cancel or left and right input, and
 * calls Close. Callers poll isOpen to learn when the window is gone and isOk to learn the answer.
 * MESSAGE mode has no input handling, so only a call to Close dismisses it.
 */
using UnityEngine;

public class CmnWindow : MonoSingleton<CmnWindow>
{
    public enum MODE
    {
        NO = 0,
        MESSAGE,            // 情報を出すだけのメッセージ
        CONFIRMATION,       // 決定ボタンでメッセージを押すだけ
        CANCEL,             // キャンセルボタンで閉じる
        SELECT,             // 左右ボタンで選択して決定
        MAX
    }

    /// <summary>
    /// Each value indexes both STR_LIST and STR_LIST_EN. Both tables must keep one entry per value
    /// from NO to VERSION_UP, in this order.
    /// </summary>
    public enum TYPE
    {
        NO = 0,
        LOBBY_ERROR_CONNECT_LOBBY,       // ロビーサーバーに接続できませんでした。
        LOBBY_ERROR_CONNECT_SERVER,      // サーバーに接続できません。
        LOBBY_ERROR_DISCONNECT_SERVER,   // サーバーとの接続が切断されました。
        LOBBY_ERROR_CONNECT_MATCHING,    // マッチングサーバーに接続することができません。
        LOBBY_CONFIRM_NAME,              // 「#Name#」でよろしいですか？
        LOBBY_BATTLE_RANDOM,             // ランダムで対戦を申し込みますか？
        LOBBY_BATTLE_NORMAL,             // #Name#さんに、対戦を申し込みますか？
        LOBBY_ARRIVE_ENEMY,              // #Name#さん(Lv#Level#)から対戦を挑まれました。
        LOBBY_ERROR_CANNOT_FIND_ENEMY,   // 対戦相手が見つかりません。
        LOBBY_ERROR_FAILED_TO_MATCHING,  // マッチングに失敗しました。
        NETWORK_WAITING_FOR_ENEMY,       // 対戦相手を待っています・・・
        NETWORK_ERROR_DISCONNECT,        // ネットワークが切断されました。
        NETWORK_ERROR_RIVAL_DISCONNECT,  // 対戦相手がネットワークを切断しました。
        RETURN_TO_MAINMENU,              // メインメニューに戻ります。よろしいですか？
        SERIAL_SUCCESS,                  // 認証に成功しました。
        SERIAL_ERROR_CONNECT,            // 認証サーバーに接続できません。
        SERIAL_ERROR_NEED_TO_ACTIVATE,   // ローカルモード起動回数限界を超えました。
        SERIAL_ERROR_TO_LOCALMODE,       // 認証サーバーに接続できませんでした。ローカルモードで起動します。
        SERIAL_ERROR_INVALID_SERIAL,     // シリアルが違います。
        VERSION_UP,                      // バージョンアップ
        MAX
    }

    public GameObject   m_goBtnOk;
    public GameObject   m_goBtnOkEff;
    public GameObject   m_goBtnCancel;
    public GameObject   m_goBtnCancelEff;
    public GameObject   m_goBtnCenterOk;
    public GameObject   m_goBtnCenterCancel;

    public UILabel      m_text;                      // メッセージの文字列

    /// <summary>
    /// This is the answer read through isOk. CONFIRMATION sets it to true and CANCEL sets it to
    /// false. In SELECT mode it is toggled by input.
    /// </summary>
    private bool                m_isOk = false;              // 選択肢は決定
    private MODE                m_mode = MODE.NO ;           // モード

    /// <summary>
    /// Uses real time since startup, so the toggle delay still works when the time scale is 0.
    /// </summary>
    private float               m_selectTime = 0.0f;         // 前回選択した時間
    /// <summary>
    /// Lines can contain the placeholders [value0001] and [value0002], which GetMessage replaces.
    /// </summary>
    private readonly string[]   STR_LIST = new string[]
    {
        string.Empty,
        "ロビーサーバーに接続できませんでした。\n[value0001]",
        "サーバーに接続できません。",
        "サーバーとの接続が切断されました。",
        "マッチングサーバーに接続することができません。",
        "「[value0001]」でよろしいですか？",
        "ランダムで対戦を申し込みますか？",
        "[value0001]さんに、対戦を申し込みますか？",
        "[value0001]さん(Lv[value0002])から対戦を挑まれました。",
        "対戦相手が見つかりません。",
        "マッチングに失敗しました。",
        "対戦相手を待っています・・・",
        "ネットワークが切断されました。",
        "対戦相手がネットワークを切断しました。",
        "メインメニューに戻ります。よろしいですか？",
        "認証に成功しました。",
        "認証サーバーに接続できません。",
        "ローカルモード起動回数限界を超えました。\nシリアルを確認してください。",
        "認証サーバーに接続できませんでした。\nローカルモードで起動します。",
        "シリアルが違います。\nシリアルを確認して下さい。",
        "新しいバージョンがリリースされています\nサポートページからバージョンアップしてください\n\nhttp://www.support.example/",
    };

    private readonly string[] STR_LIST_EN = new string[]
    {
        string.Empty,
        "Failed to connect to lobby server.\n[value0001]",
        "Failed to connect to server.",
        "Connection to server timed out.",
        "Failed to connect to matching server.",
        "Registering you as ”[value0001]”.\nIs this correct?",
        "Begin matchmaking for a random battle?",
        "Do you want to battle [value0001]?",
        "You have a battle request from [value0001] (Lvl [value0002]).",
        "Failed to find any opponents.",
        "Matchmaking failed.",
        "Waiting for an opponent...",
        "Network timed out.",
        "Opponent disconnected from battle.",
        "Would you like to return to the main menu?",
        "Success",
        "認証サーバーに接続できません。",
        "Error",
        "認証サーバーに接続できませんでした。\nローカルモードで起動します。",
        "Invalid your serial.",
        "A new version is available.\nPlease update to the latest version via the support page.\n\nhttp://www.support.example/",
    };

    private readonly float      SELECT_TIME = 0.2f;          // セレクトにかかる時間


    // ========================================
    // Unity上のイベント
    // ========================================
    void Awake()
    {
    }

    /// <summary>
    /// Activating the window from an inactive state runs this, so SELECT mode starts with cancel
    /// highlighted.
    /// </summary>
    void OnEnable()
    {
        m_isOk = false;
    }

    // Use this for initialization
    void Start ()
    {
        // Hides the window when it first starts. If Open runs before this Start, the window is
        // hidden again.
        if (gameObject.activeSelf)
        {
            gameObject.SetActive(false);
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
        switch (m_mode)
        {
        case MODE.SELECT:
            {
                // Holding the stick or arrow keys past half of the axis range flips the choice
                // once every SELECT_TIME (0.2 s). For example, holding for 0.5 s toggles the
                // choice about three times.
                if (Mathf.Abs(Input.GetAxis("Horizontal")) > 0.5f)
                {
                    if (m_selectTime + SELECT_TIME < Time.realtimeSinceStartup)
                    {
                        m_isOk = !m_isOk;

                        if (m_isOk)
                        {
                            m_goBtnOkEff.SetActive(true);
                            m_goBtnCancelEff.SetActive(false);
                        }
                        else
                        {
                            m_goBtnOkEff.SetActive(false);
                            m_goBtnCancelEff.SetActive(true);
                        }

                        m_selectTime = Time.realtimeSinceStartup;

                        SoundManager.GetInstance().PlaySe("se_menu_select_02", 0.0f);
                    }
                }

                // 決定
                if (CmnInput.GetButtonDown(CmnInput.BUTTON.DECIDE))
                {
                    // Close hides the object and resets m_mode, but the rest of this block still
                    // runs on the same frame. If cancel is also pressed on that frame, the stored
                    // answer ends up false.
                    Close();

                    if (m_isOk)
                    {
                        SoundManager.GetInstance().PlaySe("se_menu_enter_01", 0.0f);
                    }
                    else
                    {
                        SoundManager.GetInstance().PlaySe("se_menu_cansel_02", 0.0f);
                    }
                }

                // キャンセル
                if (CmnInput.GetButtonDown(CmnInput.BUTTON.CANCEL))
                {
                    // Cancel always counts as a no, whichever button was highlighted.
                    m_isOk = false;
                    Close();

                    SoundManager.GetInstance().PlaySe("se_menu_cansel_02", 0.0f);
                }
            }
            break;

        case MODE.CONFIRMATION:
        // Both modes close on decide and keep the answer that Open set. Pressing the cancel button
        // does nothing in CANCEL mode.
        case MODE.CANCEL:
            {
                // 決定
                if (CmnInput.GetButtonDown(CmnInput.BUTTON.DECIDE))
                {
                    Close();
                    SoundManager.GetInstance().PlaySe("se_menu_enter_01", 0.0f);
                }
            }
            break;
        }
    }

    // ========================================
    // プロパティ
    // ========================================
    public bool isOpen
    {
        get
        {
            // The window counts as open only while m_mode is not NO, which is reset by Close.
            return (m_mode != MODE.NO);
        }
    }

    public bool isOk
    {
        get
        {
            return m_isOk;
        }
    }

    // ========================================
    // メソッド
    // ========================================
    /// <summary>
    /// 共通ウィンドウを開く
    /// </summary>
    public void Open(MODE _mode, TYPE _type, string _val1="", string _val2="")
    {
        if (gameObject.activeSelf == false)
        {
            gameObject.SetActive(true);
        }

        string message = GetMessage(_type, _val1, _val2);

        switch (_mode)
        {
        case MODE.MESSAGE:
            {
                m_goBtnOk.SetActive(false);
                m_goBtnCancel.SetActive(false);
                m_goBtnCenterOk.SetActive(false);
                m_goBtnCenterCancel.SetActive(false);
            }
            break;

        case MODE.CONFIRMATION:
            {
                m_goBtnOk.SetActive(false);
                m_goBtnCancel.SetActive(false);
                m_goBtnCenterOk.SetActive(true);
                m_goBtnCenterCancel.SetActive(false);

                m_isOk = true;
            }
            break;

        case MODE.CANCEL:
            {
                m_goBtnOk.SetActive(false);
                m_goBtnCancel.SetActive(false);
                m_goBtnCenterOk.SetActive(false);
                m_goBtnCenterCancel.SetActive(true);

                m_isOk = false;
            }
            break;

        case MODE.SELECT:
            {
                m_goBtnOk.SetActive(true);
                m_goBtnCancel.SetActive(true);
                m_goBtnCenterOk.SetActive(false);
                m_goBtnCenterCancel.SetActive(false);

                // Highlights whichever answer m_isOk currently holds.
                m_goBtnOkEff.SetActive(m_isOk);
                m_goBtnCancelEff.SetActive(!m_isOk);
            }
            break;
        }

        m_text.text = message;
        // The mode is stored last. Update keys off this value from the next frame on.
        m_mode = _mode;

        Log.Info("Open Common Window. : " + m_mode);
    }

    /// <summary>
    /// 共通ウィンドウを閉じる
    /// </summary>
    public void Close()
    {
        // A second call to Close returns here, so closing an already closed window is harmless.
        if (isOpen == false)
        { 
            return;
        }

        Log.Info("Close Common Window. : " + m_mode);

        gameObject.SetActive(false);
        m_mode = MODE.NO;
    }

    /// <summary>
    /// 文字列の取得
    /// </summary>
    private string GetMessage(TYPE _type, string _val1, string _val2)
    {
        string message = string.Empty;

        if (MonoSingleton<CmnConfig>.GetInstance().gameSetting.language == CmnConfig.LANGUAGE.EN)
        {
            message = STR_LIST_EN[(int)_type];
        }
        else
        {
            message = STR_LIST[(int)_type];
        }

        message = message.Replace(STR_VALUE_1, _val1);
        message = message.Replace(STR_VALUE_2, _val2);

        return message;
    }

    private const string STR_VALUE_1 = "[value0001]";
    private const string STR_VALUE_2 = "[value0002]";
}
