/*
 * Static catalogue of modules and extensions; each lookup returns Copy() of the entry with the
 * matching ID.
 */
using System.Collections.Generic;

public class Data
{
	private static List<Module> modules = new List<Module>()
	{
		new Module("Test module", "test_module", new List<string>(), 15, new AntStats(1, 1, 1)),
		new Module("Module 1", "111", new List<string>(), 16, new AntStats(3, 0, 0)),
		new Module("Module 2", "222", new List<string>(), 17, new AntStats(0, 2, 2))
	};

	private static List<Extension> extensions = new List<Extension>()
	{
		new Extension("Test module", "test_module", 15, new ExtensionStats(1, 1))
	};

	public static Module GetModule(string id)
	{
		// List.Find returns null for an unknown id, so the id must be in the list for Copy to
		// succeed.
		return modules.Find(m => m.ID == id).Copy();
	}

	public static Extension GetExtension(string id)
	{
		return extensions.Find(e => e.ID == id).Copy();
	}

}
