/*
 * Gives each MonoBehaviour subclass T one shared instance: Instance finds it lazily in the scene,
 * and Awake keeps the first registered component while destroying later duplicates.
 */
using UnityEngine;

public class SingletonMonoBehaviour<T> : MonoBehaviour
    where T : SingletonMonoBehaviour<T>
{

    // インスタンス
    protected static T instance;
    /// <summary>
    /// インスタンスアクセサ(読み取り専用)
    /// </summary>
    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                // FindObjectOfType skips inactive objects, so this can stay null and warn on every
                // access.
                instance = (T)FindObjectOfType(typeof(T));
                if (instance == null)
                {
                    Debug.LogWarning(typeof(T) + "is nothing");
                }
            }
            return instance;
        }
    }

    protected virtual void Awake()
    {
        // もしインスタンスが既に存在していたら破壊する
        CheckInstance();
    }

    // 存在チェック
    protected bool CheckInstance()
    {
        if (instance == null)
        {
            instance = (T)this;
            return true;
        }
        // True when the component found through Instance is this one.
        if (Instance == this)
        {
            return true;
        }

        // Removes only this component; its GameObject remains.
        Destroy(this);
        return false;
    }
}
