/*
 * Broadcasts a status tip through the event manager, carrying the tip text and the Transform of
 * the player UI it belongs to.
 */
using BELTELIO;
using UnityEngine;
public class EventArgs_Player状态提示 : BELTELIO_EventArgs
    {
        public static int _EventID => typeof(EventArgs_Player状态提示).GetHashCode();
        public string _Tips { get; private set; }
        public Transform _Tsf_PlayerUI { get; private set; }

        /// <summary>
        /// 状态提示
        /// </summary>
        /// <param name="tips"></param>
        /// <param name="tsf_PlayerUI"></param>
        public static void Trigger(string tips,Transform tsf_PlayerUI)
        {
            // A fresh args object is built on each call and filled through the private setters, so
            // a listener cannot change the text or target.
            var args = new EventArgs_Player状态提示();
            args._Tips = tips;
            args._Tsf_PlayerUI = tsf_PlayerUI;
            BELTELIO_MonoSingleton<BELTELIO_EventManager>.Instance.Trigger(_EventID, args);
        }
    }
