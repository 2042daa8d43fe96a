/*
 * AI subclass that declares no members of its own.
 */
using UnityEngine;
namespace ZendaRa.StrategyGameKit
{
    public class NormalAI : AI
    {
    }
}
