using UnityEngine;
using Xunit;
using Xunit.Abstractions;
public class ScratchTests
{
    readonly ITestOutputHelper o;
    public ScratchTests(ITestOutputHelper o) { this.o = o; }
    [Fact]
    public void Scratch()
    {
        Scene.Open();
        var pc = Scene.StartGame();
        Scene.Get<GameManager>().F_解锁_身外身法();
        Scene.Do("spawn Enemy/EnemyAI_狼剑客 7 0", "wait 1.1", "key 3", "wait 0.7");
        var w = new System.IO.StringWriter(); System.Console.SetError(w);
        var c = Object.FindObjectsOfType<EnemyAI_猴子猴孙>()[0];
        var all = Object.FindObjectsOfType<EnemyAI_猴子猴孙>(); o.WriteLine(string.Join(",", System.Array.ConvertAll(all, x => System.Array.IndexOf(all, x._FSM.currState._Data._Mono).ToString())));
        o.WriteLine($"same data {c._FSM.currState._Data == c._Data} ani {c._FSM.currState._Ani == c._Data._Mono组件._Ani} {c._Data._Mono组件._Ani.gameObject.name} {c._Data._Mono组件.gameObject.name} {c.name} {c._Data._Mono == c} {c._FSM.currState._Data._Mono.name} {c._FSM.currState._Data._Mono.gameObject.activeInHierarchy} {c._FSM.currState._Data._Mono.transform.position}");
        for (int i = 0; i < 3; i++) { o.WriteLine($"{c.transform.position} {c._FSM.currStateName} dir {c._Data._Dir} v {c._Data._Mono组件._Rb2D.velocity} rbpos {c._Data._Mono组件._Rb2D.position} {c._Data._Mono组件._Rb2D.gameObject == c.gameObject} ani {c._Data._Mono组件._Ani.currentState} sees {c._Data._Is视野范围内_敌对单位}"); Scene.Do("wait 0.02"); }
        o.WriteLine(w.ToString().Substring(0, System.Math.Min(3000, w.ToString().Length)));
    }
}
