/*
 * An asset holding a list of named clips, each entry pairing a name string with its AudioClip.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary> 音效表：AudioManager 按名字播放 </summary>
public class SO_Data_Audio : ScriptableObject
{
    public List<SO_Item_Audio> _List_Audio = new List<SO_Item_Audio>();
}

[Serializable]
public class SO_Item_Audio
{
    public string _音效名;
    public AudioClip _音效;
}
