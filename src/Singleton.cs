using UnityEngine;

/// <summary>
/// One T a scene: Instance is the one in the scene, else a new GameObject with T added.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    public static T Instance => FindObjectOfType<T>() ?? new GameObject(typeof(T).Name).AddComponent<T>();
}
