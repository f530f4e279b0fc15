/*
 * Holds the scene references that an enemy's AI and states use, such as rigidbody, animator, hit
 * checker, sprites and prefabs for specific enemies. It also hosts animation-event callbacks that
 * play sounds, spawn the ground-slap effect or shake the camera. It runs the shared death
 * sequence: a jump away from the hit, a fall, five blinks, then deactivation.
 */
using BELTELIO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyMono组件 : MonoBehaviour
{
    public Rigidbody2D _Rb2D;
    public Animator _Ani;
    public C_攻击判断 _C_攻击判断;
    public GameObject _GO_定身术特效;//请勿使用SetActive=false，事先放入状态直接激活即可(放在Enemy身上也不行)(空物体挂载到父脚本的Enemy身上才行)
    public SpriteRenderer _SR_Model;
    public SpriteRenderer _SR_影子;
    public Collider2D _Co2D_自身碰撞器;
    public Transform _Tsf_移动目标;
    public Transform _Tsf_HP;
    public Enum_EnemyName _EnemyName;
    [Header("可有可无，用于限制活动范围")]
    public C_活动范围 _C_活动范围;
    [Header("狼弓手用于射击")]
    public C_弹道_弓箭 _弓箭Prefab;
    [Header("幽魂(金池)")]
    public GameObject _拍地板特效Prefab;
    [Header("金池长老")]
    public bool _Is飞升;
    public Enemy_生成_金池_僵尸 _僵尸生成器;
    public GameObject _GO_飞升光环;
    public SpriteRenderer _SR_功德金光;
    public SpriteRenderer _SR_光圈;
    public AudioSource _AudioS_金池长老入场;
    [Header("猴子猴孙")]
    public GameObject _GO_完美闪避残影Prefab;
    public GameObject _GO_烟雾特效Prefab;
    public Player_蓄力特效 _Player_蓄力特效;
    public ParticleSystem _PS_识破特效;
    [Header("虎先锋")]
    public C_弹道_剑气 _C_弹道_剑气Prefab;
    public C_弹道_血龙卷 _C_弹道_血龙卷Prefab;
    [Header("沙二郎")]
    public EnemyAI_沙国王 _EnemyAI_沙国王Prefab;
    [Header("沙国王")]
    public C_弹道_石头 _石头Prefab;
    public UnityEngine.Rendering.SortingGroup _SortingGroup;
    [Header("大呱呱2")]
    public C_弹道_弓箭 _小闪电Prefab;
    public C_攻击判断 _落雷Prefab;
    public Transform _Tsf_嘴巴;
    #region 死亡
    protected Coroutine _Cor_死亡;
    /// <summary>
    /// A death coroutine already running is stopped first, so only one sequence runs.
    /// </summary>
    public void F_死亡(Vector2 beAttack_Pos)
    {
        if (_Cor_死亡 != null)
        {
            StopCoroutine(_Cor_死亡);
        }
        _Cor_死亡 = StartCoroutine(Cor_死亡(beAttack_Pos));
    }
    protected IEnumerator Cor_死亡(Vector2 beAttack_Pos)
    {
        _Ani.Play("死亡前跳跃");
        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_小妖死亡();
        // Launches the body away from the hit point at 18 units per second horizontally; when the
        // x positions are equal, normalized gives zero and there is no push.
        _Rb2D.velocity = 18 * new Vector2(transform.position.x - beAttack_Pos.x, 0).normalized;
        // Faces the attacker: scale x is 1 when the attacker is to the right.
        transform.localScale = new Vector3(beAttack_Pos.x > transform.position.x ? 1 : -1, 1f, 1f);
        yield return new WaitForSeconds(0.5f);
        // After 0.5 s the collider is turned off and movement stops, so the body no longer
        // collides.
        _Co2D_自身碰撞器.enabled = false;
        _Rb2D.velocity = Vector2.zero;
        _Ani.Play("倒地");
        yield return new WaitForSeconds(1f);
        // One wait object is reused for all ten 0.1 s steps, giving five off/on blinks over about
        // one second.
        var waitForSeconds = new WaitForSeconds(0.1f);
        for (int i = 0; i < 5; i++)
        {
            _SR_Model.SetAlpha(0);
            _SR_影子.SetAlpha(0);
            yield return waitForSeconds;
            _SR_Model.SetAlpha(1);
            _SR_影子.SetAlpha(1);
            yield return waitForSeconds;
        }
        // Cleared before deactivation, because deactivating the object stops its coroutines and
        // this line would otherwise never run.
        _Cor_死亡 = null;
        yield return null;
        gameObject.SetActive(false);
    }

    #endregion
    public void F_Ani_Paly_AudioC_轻击()
    {
        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_玩家_轻攻击();
    }
    public void F_Ani_Paly_AudioC_重击()
    {
        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_玩家_重攻击();
    }
    public void F_Ani_Paly_AudioC_砸地()
    {
        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_砸地();
    }
    public void F_Ani_生成拍地板特效(float size)
    {
        GameObject GO = Instantiate(_拍地板特效Prefab, transform.position, Quaternion.identity);
        // Scales x and y evenly by the animation event's float; the two-argument Vector3 sets z to
        // 0.
        GO.transform.localScale = new Vector3(size, size);
    }
    public void F_Ani_屏幕震动(float 持续时间)
    {
        BELTELIO_MonoSingleton<CameraController>.Instance.F_屏幕震动(持续时间, 0.15f, 12);
    }
    public void F_Ani_Play_攻击音效1()
    {
        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_Boss攻击();
    }
    public void F_Ani_Play_大风车()
    {
        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_大风车();
    }
    public void F_Ani_Play_呱呱跳砸()
    {
        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_呱呱跳砸();
    }
    public void F_Ani_Play_呱呱跳()
    {
        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Ani_Play_呱呱跳();
    }
}
