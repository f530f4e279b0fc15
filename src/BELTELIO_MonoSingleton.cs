using UnityEngine;

namespace BELTELIO
{
    /// <summary>
    /// 场景单例：Instance 是场景里第一个醒来的实例，没有就找场景里的，再没有就新建一个以类型命名的物体挂上它。
    /// 子类若写自己的 Awake，请 override 并调用 base.Awake()。
    /// </summary>
    public class BELTELIO_MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T _mInstance;

        public static T Instance
        {
            get
            {
                // A destroyed instance compares equal to null, so a new one is found or made.
                if (_mInstance == null)
                {
                    _mInstance = FindObjectOfType<T>();
                    if (_mInstance == null)
                    {
                        _mInstance = new GameObject(typeof(T).Name).AddComponent<T>();
                    }
                }
                return _mInstance;
            }
        }

        protected virtual void Awake()
        {
            if (_mInstance == null)
            {
                _mInstance = this as T;
            }
        }
    }
}
