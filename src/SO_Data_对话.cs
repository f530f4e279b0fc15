/*
 * An asset of dialogues, looked up by type with a linear scan, plus dialog-box sprites looked up
 * by enum index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary> 所有对话，以及每个说话人的对话框图片(下标为 (int)Enum_对话框) </summary>
public class SO_Data_对话 : ScriptableObject
{
    public List<SO_Item_对话_一条对话> _List_对话 = new List<SO_Item_对话_一条对话>();
    public List<Sprite> _List_对话框 = new List<Sprite>();

    /// <summary> 没有这类对话时给一条空对话，界面会直接结束并回调 </summary>
    public SO_Item_对话_一条对话 F_得到一条对话(Enum_对话类型 对话类型)
    {
        foreach (var item in _List_对话)
        {
            if (item._对话类型 == 对话类型) return item;
        }
        // For a missing type, each call returns a new entry that carries the requested type and
        // has an empty line list.
        return new SO_Item_对话_一条对话 { _对话类型 = 对话类型 };
    }

    public Sprite F_得到对话框(Enum_对话框 对话框)
    {
        int i = (int)对话框;
        // An index at or past the end of the list gives null.
        return i < _List_对话框.Count ? _List_对话框[i] : null;
    }
}

/// <summary> 一段对话：几句话，结束后的回调事件 </summary>
[Serializable]
public class SO_Item_对话_一条对话
{
    public Enum_对话类型 _对话类型;
    public Enum_对话回调事件 _Enum_对话回调事件;
    public List<SO_Item_对话_一句> _List_对话内容 = new List<SO_Item_对话_一句>();
}

[Serializable]
public class SO_Item_对话_一句
{
    public Enum_对话框 _对话框ID;
    public string _Text;
}
