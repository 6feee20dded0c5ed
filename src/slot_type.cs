/// <summary>
/// Names the two kinds of slot, equip and inventory.
/// </summary>
public enum slot_type
{
    equip,
    inventory
}
