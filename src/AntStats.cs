/*
 * Groups an ant's health, damage and speed as Stat values and combines them with other stat sets
 * without changing either input. Each combine goes stat by stat through Stat.ApplyStat, and the
 * result comes from the plain constructor, so none of its stats is a multiplier.
 */
using System.Collections.Generic;
using UnityEngine;

public class AntStats
{
    public Stat Health { get; private set; }
    public Stat Damage { get; private set; }
    public Stat Speed { get; private set; }

    public AntStats() : this(default, default, default) { }

    public AntStats(double health, double damage, double speed)
    {
        Health = new Stat(health);
        Damage = new Stat(damage);
        Speed = new Stat(speed);
    }

    public AntStats ApplyStats(AntStats s)
    {
        // Adding or multiplying is decided by this set's stat, not by s; e.g. health 10 with a
        // bonus of 5 gives 15.
        double iHealth = Health.ApplyStat(s.Health).Value;
        double iDamage = Damage.ApplyStat(s.Damage).Value;
        double iSpeed = Speed.ApplyStat(s.Speed).Value;

        return new AntStats(iHealth, iDamage, iSpeed);
    }
    public AntStats ApplyStats(List<AntStats> stats)
    {
        // Starting from a copy means an empty list returns an equal but separate set.
        AntStats s = this.Copy();

        foreach (AntStats iS in stats)
            s = s.ApplyStats(iS);

        return s;
    }

    /// <summary>
    /// Stat is a struct, so the copy's stats are its own, multiplier flags included.
    /// </summary>
    public AntStats Copy()
    {
        return new AntStats { Health = Health, Damage = Damage, Speed = Speed };
    }

    public void ReduceHealth(double amount) 
    { 
        Health = new Stat(Health.Value - amount);
    }
}
