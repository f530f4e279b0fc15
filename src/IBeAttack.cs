using UnityEngine;

public interface IBeAttack
{ public int _阵营 { get; set; }
    public Vector2 _BeAttack_Pos { get; set; }
    public float _BeAttack_击退力度 { get; set; }
    /// <summary>
    /// 命中接口
    /// </summary>
    /// <param name="atk_生命">攻击方生命伤害</param>
    /// <param name="atk_僵直">攻击方僵直值</param>
    /// <param name="atk_击退力度">攻击方击退力度</param>
    /// <param name="atk_Pos">攻击位置</param>
    /// <param name="atk_Is远程">是否远程攻击</param>
    public void BeAttack(float atk_生命,float atk_僵直,float atk_击退力度, Vector2 atk_Pos, bool atk_Is远程 = false);

    /// <summary>
    /// Default implementation returns false; implementers override it to reflect projectiles.
    /// </summary>
    public  bool _开启反弹弹道
    {
        get { return false; }
    }
}
