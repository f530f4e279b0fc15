/*
 * 虎先锋's chase state, which so far adds nothing to EnemyState_Boss.
 */
using UnityEngine;
using DG.Tweening;

public class EnemyState_虎先锋_追击 : EnemyState_Boss
{
}
