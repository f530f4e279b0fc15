/*
 * A C_弹道 whose _命中销毁 is false, so normal hits leave it alive.
 */
using UnityEngine;

public class C_弹道_血龙卷 : C_弹道
{
    protected override bool _命中销毁
    {
        get { return false; }
    }
}
