/*
 * Enemy-side input type that adds no members to BaseInput.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;

public class EnemyInput : BaseInput
{

}
