/// <summary>
/// Four number types valued 0 to 3, with Int as the default.
/// </summary>
public enum NumberDataType
{
    Int,
    Ulong,
    Float,
    BigInteger
}
