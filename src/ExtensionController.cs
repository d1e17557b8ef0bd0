/*
 * Gates extension behaviour on a cooldown. Action starts a cooldown of MaxCooldown.Value only once
 * the previous one has run out, and FixedUpdate counts it down by the physics step. Start must run
 * before Action, since it builds MaxCooldown.
 */
using UnityEngine;

public class ExtensionController : MonoBehaviour
{
    public string ExtensionID;
    public Extension Module => Data.GetExtension(ExtensionID);

    public double maxCooldown;

    public Stat MaxCooldown { get; private set; }
    public double Cooldown { get; private set; }

    protected virtual void Start()
    {
        MaxCooldown = new Stat(maxCooldown, false);
    }

    protected virtual void FixedUpdate()
    {
        Cooldown = Cooldown <= 0 ? 0 : Cooldown - Time.fixedDeltaTime;
    }

    public virtual void Action()
    {
        if (Cooldown <= 0) Cooldown = MaxCooldown.Value;
    }
}
