// The scripts' scenes, built out of the project's classes as a Unity scene holds them: objects made
// inactive, components added and their fields set, then activated. The example host and the tests both
// run them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// Resets the engine and builds the scene named by _args[0]. Returns what prints the scene's state,
    /// or null for an unknown scene.
    /// </summary>
    public static Func<string> Build(params string[] _args)
    {
        Engine.Reset();
        string arg = _args.Length > 1 ? _args[1] : null;
        GameObject go = Inactive(_args[0]);

        switch (_args[0])
        {
        case "BattleDebugMenu":
            {
                BattleDebugMenu menu = go.AddComponent<BattleDebugMenu>();
                menu.m_goCursorList = Enumerable.Range(0, 6).Select(i => new GameObject("Cursor" + i)).ToList();
                CmnConfig config = CmnConfig.GetInstance();
                return Show(go, () => string.Format("cursor={0} lit={1} shown={2} isDecide={3} isMock={4} isDemo={5} battleMode={6} replayFileName={7}",
                    menu.cursor, string.Join(",", menu.m_goCursorList.FindAll(c => c.activeSelf).Select(c => c.name)),
                    go.activeSelf, menu.isDecide, menu.isMock, menu.isDemo, config.battleMode, config.replayFileName));
            }

        case "CmnInput":
            go.AddComponent<CmnInput>();
            return Show(go, () => "down=" + Buttons(CmnInput.GetButtonDown) + " held=" + Buttons(CmnInput.GetButton));

        case "CmnSwitchLanguage":
            {
                CmnConfig.GetInstance().gameSetting.language = (arg == "EN") ? CmnConfig.LANGUAGE.EN : CmnConfig.LANGUAGE.JP;
                UISprite sprite = go.AddComponent<UISprite>();
                sprite.spriteName = (_args.Length > 2) ? _args[2] : "title";
                go.AddComponent<CmnSwitchLanguage>();
                return Show(go, () => "spriteName=" + sprite.spriteName);
            }

        case "CmnUvScroll":
            {
                Renderer renderer = go.AddComponent<Renderer>();
                renderer.sharedMaterial = new Material();
                go.AddComponent<CmnUvScroll>();
                return Show(go, () => "offset=" + renderer.sharedMaterial.GetTextureOffset("_MainTex"));
            }

        case "CmnWindow":
            return CmnWindowScene(go, _args);

        case "DebugCollider":
            go.AddComponent<DebugCollider>();
            return Pose(go);

        case "DebugInput":
            {
                UIInput input = go.AddComponent<UIInput>();
                go.AddComponent<DebugInput>().m_input = input;
                return Show(go, () => "isSelected=" + input.isSelected);
            }

        case "DebugInputMove":
            go.AddComponent<DebugInputMove>();
            return Pose(go);

        case "DebugInputMoveRot":
            go.AddComponent<DebugInputMoveRot>();
            return Pose(go);

        case "FallTest":
            go.AddComponent<FallTest>();
            return Pose(go);

        case "LaunchDebug":
            {
                GameObject bullet = Inactive("Bullet");
                bullet.AddComponent<BulletController>();
                LaunchDebug launcher = go.AddComponent<LaunchDebug>();
                launcher.m_bulletPrefab = Engine.Prefab(bullet);
                launcher.m_type = (arg == null) ? BulletSpec.TYPE.SHOT : Enum.Parse<BulletSpec.TYPE>(arg);
                go.transform.localPosition = new Vector3(0.0f, 1.0f, 0.0f);
                return Show(go, () =>
                {
                    BulletController[] bullets = Find<BulletController>();
                    return "bullets=" + bullets.Length + string.Concat(bullets.Select(b => " " + b.transform.parent.gameObject.name + b.transform.position));
                });
            }

        case "PauseTest":
            go.AddComponent<PauseTest>();
            return Show(go, () => "isPause=" + CmnConfig.GetInstance().isPause);

        case "NetworkControllerDebug":
            {
                GameObject player = Inactive("Player");
                player.AddComponent<NetworkView>();
                player.AddComponent<NetworkPlayerDebug>();
                go.AddComponent<NetworkControllerDebug>().m_prefab = Engine.Prefab(player);
                return Show(go, () => string.Join(" ", Engine.Drawn)
                    + string.Concat(Find<NetworkPlayerDebug>().Select(p => " player" + p.transform.position + " hp=" + p.m_hp)));
            }

        case "PhotonControllerDebug":
            {
                GameObject prefab = Inactive("PhotonDebugPrefab");
                prefab.AddComponent<PhotonView>();
                PhotonActorDebug actor = prefab.AddComponent<PhotonActorDebug>();
                prefab.AddComponent<PhotonNetworkDebug>().m_actor = actor;
                Engine.Prefab(prefab, "Prefabs/Debug/PhotonDebugPrefab");
                go.AddComponent<PhotonControllerDebug>();
                return Show(go, () => string.Join(" ", Engine.Drawn)
                    + string.Concat(Find<PhotonActorDebug>().Select(a => " player" + a.transform.position + " hp=" + a.m_hp + " isControllable=" + a.isControllable)));
            }
        }
        return null;
    }

    /// <summary>
    /// CmnWindow MODE TYPE [VAL1] [VAL2] [EN]: the window, hidden by its first frame, then opened as a
    /// caller opens it.
    /// </summary>
    private static Func<string> CmnWindowScene(GameObject _go, string[] _args)
    {
        SoundManager sound = new GameObject("SoundManager").AddComponent<SoundManager>();
        foreach (string se in new[] { "se_menu_select_02", "se_menu_enter_01", "se_menu_cansel_02" })
        {
            sound.m_seList.Add(new AudioClip { name = se });
        }

        CmnWindow window = _go.AddComponent<CmnWindow>();
        FieldInfo[] buttons = typeof(CmnWindow).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Where(f => f.FieldType == typeof(GameObject)).ToArray();
        foreach (FieldInfo f in buttons)
        {
            f.SetValue(window, new GameObject(f.Name.Substring("m_go".Length)));
        }
        window.m_text = new GameObject("Text").AddComponent<UILabel>();

        List<string> values = _args.Skip(3).ToList();
        if (values.LastOrDefault() == "EN")
        {
            CmnConfig.GetInstance().gameSetting.language = CmnConfig.LANGUAGE.EN;
            values.RemoveAt(values.Count - 1);
        }
        Show(_go, null);
        Engine.Frame();

        CmnWindow.GetInstance().Open(Enum.Parse<CmnWindow.MODE>(_args[1]), Enum.Parse<CmnWindow.TYPE>(_args[2]),
                                     values.ElementAtOrDefault(0) ?? "", values.ElementAtOrDefault(1) ?? "");
        return () => string.Format("isOpen={0} isOk={1} text={2} shown={3}", window.isOpen, window.isOk, window.m_text.text.Replace("\n", "\\n"),
            string.Join(",", buttons.Select(f => (GameObject)f.GetValue(window)).Where(b => b.activeSelf).Select(b => b.name)));
    }

    private static GameObject Inactive(string _name)
    {
        GameObject go = new GameObject(_name);
        go.SetActive(false);
        return go;
    }

    private static Func<string> Show(GameObject _go, Func<string> _state)
    {
        _go.SetActive(true);
        return _state;
    }

    private static Func<string> Pose(GameObject _go)
    {
        return Show(_go, () => "localPosition=" + _go.transform.localPosition + " heading=" + (_go.transform.rotation * new Vector3(0.0f, 0.0f, 1.0f)));
    }

    private static string Buttons(Func<CmnInput.BUTTON, bool> _isPressed)
    {
        return string.Join(",", Enum.GetValues<CmnInput.BUTTON>().Where(_isPressed));
    }

    public static T[] Find<T>() where T : Component
    {
        return Resources.FindObjectsOfTypeAll(typeof(T)).Cast<T>().ToArray();
    }
}
