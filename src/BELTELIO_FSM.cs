using System;
using System.Collections.Generic;
using UnityEngine;

namespace BELTELIO
{
    /// <summary> 状态机里一个状态的三个时机 </summary>
    public interface IState
    {
        void OnEnter();
        void OnExit();
        void OnUpdate();
    }

    /// <summary> 状态共享的数据 </summary>
    public interface IStateData
    {
    }

    /// <summary>
    /// 带数据的状态：Init 记下数据并返回自身，便于 AddState(key, new X().Init(data))。
    /// </summary>
    public class BELTELIO_State<TState, TData> : IState
        where TState : BELTELIO_State<TState, TData>
        where TData : IStateData
    {
        public TData _Data;

        public virtual TState Init(TData data)
        {
            _Data = data;
            return (TState)this;
        }

        public virtual void OnEnter() { }
        public virtual void OnExit() { }
        public virtual void OnUpdate() { }
    }

    /// <summary>
    /// 按键存放状态；ChangeState 退出旧状态、进入新状态（同一状态也重新进入），并通知 OnStateChange(旧, 新)。
    /// </summary>
    public class BELTELIO_FSM<TKey, TState> where TState : class, IState
    {
        public Dictionary<TKey, TState> states = new Dictionary<TKey, TState>();
        public TState currState { get; private set; }
        public TKey currStateName { get; private set; }
        public event Action<TKey, TKey> OnStateChange;

        bool _已进入;
        /// <summary>The first state added is the one the machine starts in, before any ChangeState (which does not exit it).</summary>
        public void AddState(TKey key, TState state)
        {
            states[key] = state;
            if (currState == null)
            {
                currState = state;
                currStateName = key;
            }
        }

        public void ChangeState(TKey key)
        {
            if (!states.TryGetValue(key, out TState next))
            {
                Debug.LogError($"状态机没有状态>>{key}");
                return;
            }
            TKey last = currStateName;
            if (_已进入) currState?.OnExit();
            _已进入 = true;
            currState = next;
            currStateName = key;
            // Raised before OnEnter, so a change made inside OnEnter is reported after this one.
            OnStateChange?.Invoke(last, key);
            next.OnEnter();
        }

        public void OnUpdate()
        {
            currState?.OnUpdate();
        }
    }
}
