/*
 * Gives a GameObject flat stat bonuses and a cooldown. Start turns maxCooldown into the
 * MaxCooldown Stat. FixedUpdate counts Cooldown down to zero by the physics step. Use restarts
 * Cooldown only once it has run out.
 */
using UnityEngine;

public class ModuleController : MonoBehaviour
{
    public string ModuleID;

    public Module Module { get { return Data.GetModule(ModuleID); } }

    public float MHealth;
    public float MDamage;
    public float MSpeed;

    public string OwnerID;

    public Stat MaxCooldown { get; private set; }
    public double Cooldown { get; private set; }

    public ModulePlacement ModulePlacement;

    public double maxCooldown;


    protected virtual void Start()
    {
        MaxCooldown = new Stat(maxCooldown);
    }

    protected virtual void FixedUpdate()
    {
        Cooldown = Cooldown <= 0 ? 0 : Cooldown - Time.fixedDeltaTime;
    }

    public virtual void Use()
    {
        if (Cooldown > 0)
            return;


        Cooldown = MaxCooldown.Value;
    }
}
