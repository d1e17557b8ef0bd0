/*
 * Uses the same combine pattern as AntStats with only health and damage. ApplyStats builds a new
 * set from each Stat's ApplyStat. The list overload folds bonuses in order, starting from a copy.
 * ReduceHealth swaps in a new plain Stat.
 */
using System.Collections.Generic;
using UnityEngine;

public class ExtensionStats
{
    public Stat Health { get; private set; }
    public Stat Damage { get; private set; }

    public ExtensionStats() : this(default, default) { }

    public ExtensionStats(double health, double damage)
    {
        Health = new Stat(health);
        Damage = new Stat(damage);
    }

    public ExtensionStats ApplyStats(ExtensionStats s)
    {
        double iHealth = Health.ApplyStat(s.Health).Value;
        double iDamage = Damage.ApplyStat(s.Damage).Value;

        return new ExtensionStats(iHealth, iDamage);
    }
    public ExtensionStats ApplyStats(List<ExtensionStats> stats)
    {
        ExtensionStats s = this.Copy();

        foreach (ExtensionStats iS in stats)
            s = s.ApplyStats(iS);

        return s;
    }
    public ExtensionStats Copy()
    {
        return new ExtensionStats { Health = Health, Damage = Damage };
    }

    public void ReduceHealth(double amount)
    {
        // Nothing clamps the result, so health can go below zero.
        Health = new Stat(Health.Value - amount);
    }
}
