/// <summary>
/// A chain of calculations on a base value of one number type: Result is the base after every
/// step added, Increment what the steps added to it.
/// </summary>
public interface IStatCalculator<T>
{
    T Base { get; }
    T Result { get; }
    T Increment { get; }
    void SetBase(T value);
    void Add(CalculationType calcType, T value);
}
