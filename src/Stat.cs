/*
 * One number that combines with another by multiplying or adding, as this stat's IsMultiplier
 * decides; the result is always additive. E.g. a multiplier 2 with 5 gives 10, an additive 2 gives
 * 7.
 */
using UnityEngine;

public struct Stat
{
    public double Value { get; set; }
    public bool IsMultiplier { get; private set; }
    public static Stat Get(double val)
    {

        return new Stat { Value = val };
    }

    public Stat ApplyStat(Stat s)
    {
        return IsMultiplier ? Get(s.Value * Value) : Get(s.Value + Value);
    }
    public Stat(double value, bool isMultiplier = false)
    {
        Value = value;
        IsMultiplier = isMultiplier;
    }
    public void SetValue(double value)
    {
        Value = value;
    }


}
