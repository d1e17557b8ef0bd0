/// <summary>
/// Where a module sits on the ant. Nothing reads a value of it yet.
/// </summary>
public enum ModulePlacement
{
}
