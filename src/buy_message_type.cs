/// <summary>
/// Five message kinds valued 0 to 4; buy is the default value.
/// </summary>
public enum buy_message_type
{
    buy,
    upgrade,
    enter,
    use,
    equip
}
