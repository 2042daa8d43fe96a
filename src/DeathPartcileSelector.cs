/*
 * Tints the attached ParticleSystem's start colour by team: white for opponents, black for any
 * other team, looking the component up on each call.
 */
using ZendaRa.StrategyGameKit;
using UnityEngine;

public class DeathPartcileSelector : MonoBehaviour
{
    public void SetTeamType(TeamType teamType) {
        ParticleSystem.MainModule main = base.gameObject.GetComponent<ParticleSystem>().main;
        if (teamType == TeamType.Opponent) {
            main.startColor = new ParticleSystem.MinMaxGradient(Color.white);
        } else {
            main.startColor = new ParticleSystem.MinMaxGradient(Color.black);
        }
    }
}
