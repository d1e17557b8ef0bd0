/*
 * Keeps an ant's base stats, live stats and list of module ids; the total comes from folding each
 * module's catalogue stats from Data onto the base stats with ApplyStats. Start must run before
 * the module methods, since it creates the id list.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AntEntity : Entity
{
    public AntStats EnemyStats;
	public AntStats Stats { get; private set; }
	public AntStats BaseStats { get; private set; }
    [field: SerializeField] private List<string> ModuleIDs { get; set; }

    public List<AntStats> Effects { get; private set; }


	public AntStats GetModuleStats()
    {
		AntStats modulestats = new AntStats();

		// Each id is looked up in Data and its stats are applied in turn, so a duplicate id counts
		// once per occurrence.
		ModuleIDs.Select(m => Data.GetModule(m)).ToList().ForEach(m =>
        {
			modulestats = modulestats.ApplyStats(m.Stats);
		});

		return modulestats;
    }

	public AntStats GetTotalStats()
    {
		return BaseStats.ApplyStats(GetModuleStats());
	}

	public void AddModule(string moduleid)
    {
		Resources.Load("Prefabs/Modules/" + moduleid);

        ModuleIDs.Add(moduleid);
        
    }

	public void RemoveModule(string moduleid)
    {
		// List.Remove drops only the first matching id; an absent id leaves the list unchanged.
		ModuleIDs.Remove(moduleid);
	}


    public override void Damage(double damage)
    {
        Stats.ReduceHealth(damage);


    }

    protected override void Start()
    {
        ModuleIDs = new List<string>();
		// BaseStats and Stats are built as two separate objects, so Damage lowering Stats leaves
		// BaseStats as it was.
		BaseStats = new AntStats(4, 20, 10);
        
        Stats = new AntStats(4, 20, 10);
    }

    // Update is called once per frame
    protected override void Update()
    {
    }
}
