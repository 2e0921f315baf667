/*
 * On Awake, swaps the attached UISprite to its English variant (the base sprite name plus "En")
 * when the language setting is English. Otherwise it keeps the base sprite. The choice is made
 * once per Awake.
 */
using UnityEngine;

public class CmnSwitchLanguage : MonoBehaviour
{
    private const string STR_EN_FOOT = "En";

    private string m_sprName = string.Empty;

    void Awake ()
    {
        UISprite sprite = gameObject.GetComponent<UISprite>();

        // Captures the base name only once, so the "En" suffix is never added twice to the stored
        // name.
        if (string.IsNullOrEmpty(m_sprName))
        {
            m_sprName = sprite.spriteName;
        }

        if (MonoSingleton<CmnConfig>.GetInstance().gameSetting.language == CmnConfig.LANGUAGE.EN)
        {
            sprite.spriteName = m_sprName + STR_EN_FOOT;
        }
        else
        {
            sprite.spriteName = m_sprName;
        }
    }
}
