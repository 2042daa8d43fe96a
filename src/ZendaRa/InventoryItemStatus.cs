/*
 * Five item states: disabled, or in or out of the inventory or the target group.
 */
namespace ZendaRa
{
    public enum InventoryItemStatus
    {
        DISABLE,
        IN_INVENTORY,
        OUT_INVENTORY,
        IN_TARGET_GROUP,
        OUT_TARGET_GROUP
    }
}
