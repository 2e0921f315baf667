using UnityEngine;

/// <summary>
/// Base of the game's behaviours. Actors that move by GetDeltaTime stand still while CmnConfig.isPause
/// is set.
/// </summary>
public class CmnBase : MonoBehaviour
{
    protected float GetDeltaTime()
    {
        if (MonoSingleton<CmnConfig>.GetInstance().isPause)
        {
            return 0.0f;
        }
        return Time.deltaTime;
    }
}
