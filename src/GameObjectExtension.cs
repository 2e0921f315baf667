using UnityEngine;

public static class GameObjectExtension
{
    /// <summary>
    /// GetComponent that logs an error naming T and the object when the component is missing.
    /// </summary>
    public static T GetSafeComponent<T>(this GameObject _obj) where T : Component
    {
        T component = _obj.GetComponent<T>();
        if (component == null)
        {
            Log.Error("Expected to find component of type " + typeof(T) + " but found none on " + _obj.name);
        }
        return component;
    }
}
