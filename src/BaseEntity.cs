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

		// ExtensionIDs is never assigned here, so it is null until something sets it.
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
	}

	public void RemoveExtension(string extensionid)
	{
	}



	// Start is called before the first frame update
	void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
