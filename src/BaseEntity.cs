using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Base stats plus stats from attached extensions.
/// </summary>
public class BaseEntity : MonoBehaviour
{
    public List<string> PlayerIDs { get; private set; } = new List<string>();

	public ExtensionStats Stats { get; private set; }
	public ExtensionStats BaseStats { get; private set; }

	private List<string> ExtensionIDs { get; set; }

	public ExtensionStats GetExtensionStats()
	{
		ExtensionStats extstats = new ExtensionStats();

		ExtensionIDs.Select(e => Data.GetExtension(e)).ToList().ForEach(e =>
		{
			extstats = extstats.ApplyStats(e.Stats);
		});

		return extstats;
	}

	public ExtensionStats GetTotalStats()
	{
		// Total stats are base stats with extension stats applied on top.
		return BaseStats.ApplyStats(GetExtensionStats());
	}

	public void AddExtension(string extensionid)
	{
		ExtensionIDs.Add(extensionid);
	}

	public void RemoveExtension(string extensionid)
	{
		ExtensionIDs.Remove(extensionid);
	}



	// Start is called before the first frame update
	void Start()
    {
        // The base has no stats of its own, so BaseStats starts at zero.
        ExtensionIDs = new List<string>();
        BaseStats = new ExtensionStats();
        Stats = new ExtensionStats();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
