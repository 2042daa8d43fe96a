/*
 * Declares a component with no members, so attaching it adds no behaviour.
 */
using UnityEngine;
using ZendaRa;
using ZendaRa.StrategyGameKit;
public class EnergyAccelerator : MonoBehaviour {
}
