/*
 * Item type that ScrollPanel requests from the pool; it adds nothing to LoopScrollRectItem.
 */
using UnityEngine;
namespace ZendaRa
{
    public class ScrollPanelItem : LoopScrollRectItem
    {

    }
}
