/// <summary> 地图上的敌人与可破坏物：切换地图时隐藏/显示，重新开始时重置 </summary>
public interface IEnemy
{
    void F_隐藏();
    void F_显示();
    void F_重置();
}

/// <summary> 能被定身术定住的目标 </summary>
public interface I定身术
{
    void F_定身(float 时间);
}
