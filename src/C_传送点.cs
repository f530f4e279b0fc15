using UnityEngine;

/// <summary> 地图上的传送落点，按ID查找 </summary>
public class C_传送点 : MonoBehaviour
{
    public int _传送点ID;
}
