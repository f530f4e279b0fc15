/*
 * Broadcasts a chapter prompt carrying a 章节ID through the event manager.
 */
using BELTELIO;
using UnityEngine;
public class EventArgs_章节提示 : BELTELIO_EventArgs
    {
        public static int _EventID => typeof(EventArgs_章节提示).GetHashCode();
        /// <summary>
        /// Unlike the other args types, this setter is public, so any listener can change the ID
        /// seen by listeners called after it.
        /// </summary>
        public int _章节ID {get;  set;}

        /// <summary>
        /// 章节提示
        /// </summary>
        public static void Trigger(int 章节ID)
        {
            var args = new EventArgs_章节提示();
            args._章节ID = 章节ID;
            BELTELIO_MonoSingleton<BELTELIO_EventManager>.Instance.Trigger(_EventID, args);
        }
    }
