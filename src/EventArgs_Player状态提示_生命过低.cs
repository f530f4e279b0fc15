/*
 * Broadcasts whether the player's 生命 is too low, keyed by _EventID.
 */
using BELTELIO;
using UnityEngine;
public class EventArgs_Player状态提示_生命过低 : BELTELIO_EventArgs
    {
        public static int _EventID => typeof(EventArgs_Player状态提示_生命过低).GetHashCode();
        public bool _Is过低 { get; private set; }

        /// <summary>
        /// 状态提示
        /// </summary>
        /// <param name="过低"></param>
        public static void Trigger(bool 过低)
        {
            // The same event carries both true and false, so listeners must read _Is过低 rather than
            // treat the event itself as one state.
            var args = new EventArgs_Player状态提示_生命过低();
            args._Is过低 = 过低;
            BELTELIO_MonoSingleton<BELTELIO_EventManager>.Instance.Trigger(_EventID, args);
        }
    }
