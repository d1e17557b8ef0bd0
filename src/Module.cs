/*
 * Plain data record for a module: its name, its ID, the IDs it conflicts with, its cost and the
 * AntStats bonus it gives. Every property is set once in the constructor and has a private setter.
 */
using System.Collections.Generic;
using UnityEngine;

public class Module
{
    public string Name { get; private set; }
    public string ID { get; private set; }

    public List<string> ConflictIDs { get; private set; }


    public double Cost { get; private set; }

    public AntStats Stats { get; private set; }

    public Module(string name, string iD, List<string> conflictIDs, double cost, AntStats stats)
    {
        Name = name;
        ID = iD;
        ConflictIDs = conflictIDs;
        Cost = cost;
        Stats = stats;
    }

    /// <summary>
    /// A copy that shares nothing a caller could change with this one.
    /// </summary>
    public Module Copy()
    {
        return new Module(Name, ID, new List<string>(ConflictIDs), Cost, Stats.Copy());
    }
}
