using System;
using System.Collections.Generic;

namespace BELTELIO
{
    /// <summary> 事件参数的基类；每个子类用 _EventID 标识自己，并用静态 Trigger 发出 </summary>
    public class BELTELIO_EventArgs : EventArgs
    {
    }

    /// <summary> 按事件ID订阅、退订和触发 </summary>
    public class BELTELIO_EventManager : BELTELIO_MonoSingleton<BELTELIO_EventManager>
    {
        private readonly Dictionary<int, Action<BELTELIO_EventArgs>> _Dict_Event = new Dictionary<int, Action<BELTELIO_EventArgs>>();

        public void Subscribe(int eventID, Action<BELTELIO_EventArgs> action)
        {
            _Dict_Event.TryGetValue(eventID, out var old);
            _Dict_Event[eventID] = old + action;
        }

        public void UnSubscribe(int eventID, Action<BELTELIO_EventArgs> action)
        {
            if (!_Dict_Event.TryGetValue(eventID, out var old)) return;
            old -= action;
            if (old == null) _Dict_Event.Remove(eventID);
            else _Dict_Event[eventID] = old;
        }

        public void Trigger(int eventID, BELTELIO_EventArgs args)
        {
            // The delegate is copied out first, so handlers may subscribe or unsubscribe while it runs.
            if (_Dict_Event.TryGetValue(eventID, out var action))
            {
                action?.Invoke(args);
            }
        }
    }
}
