/// <summary>
/// Holds an extension's name, ID, cost and stats; Copy builds a new Extension from the same values,
/// calling Stats.Copy() for the stats, and Data.GetExtension returns such a copy.
/// </summary>
public class Extension
{
    public string Name { get; private set; }
    public string ID { get; private set; }
    public double Cost { get; private set; }
    public ExtensionStats Stats { get; private set; }

    public Extension(string name, string iD, double cost, ExtensionStats stats)
    {
        Name = name;
        ID = iD;
        Cost = cost;
        Stats = stats;
    }

    public Extension Copy()
    {
        return new Extension(Name, ID, Cost, Stats.Copy());
    }
}
