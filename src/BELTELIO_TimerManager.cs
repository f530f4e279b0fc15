using System;
using System.Collections.Generic;
using UnityEngine;

namespace BELTELIO
{
    /// <summary>
    /// 计时器：AddTimer 在游戏时间过去 time 秒后执行一次 action；同一个ID再加会替换旧的。
    /// 主人是已销毁的引擎物体时，计时器到点后不再执行。
    /// </summary>
    public class BELTELIO_TimerManager : BELTELIO_MonoSingleton<BELTELIO_TimerManager>
    {
        private class Timer
        {
            public object _Owner;
            public float _Time;
            public Action _Action;
        }

        private readonly Dictionary<int, Timer> _Dict_Timer = new Dictionary<int, Timer>();

        public void AddTimer(object owner, int id, float time, Action action)
        {
            _Dict_Timer[id] = new Timer { _Owner = owner, _Time = time, _Action = action };
        }

        public void RemoveTimer(int id)
        {
            _Dict_Timer.Remove(id);
        }

        private void Update()
        {
            if (_Dict_Timer.Count == 0) return;
            float dt = Time.deltaTime;
            foreach (int id in new List<int>(_Dict_Timer.Keys))
            {
                // An action run earlier in this loop may have removed or replaced this timer.
                if (!_Dict_Timer.TryGetValue(id, out Timer timer)) continue;
                timer._Time -= dt;
                if (timer._Time > 1e-4f) continue;
                // Removed before running, so the action can add a new timer under the same id.
                _Dict_Timer.Remove(id);
                if (timer._Owner is UnityEngine.Object obj && obj == null) continue;
                timer._Action?.Invoke();
            }
        }
    }
}
