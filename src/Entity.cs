/*
 * Base component for game entities: Damage, Start and Update are empty virtual hooks for
 * subclasses, and OnDeath destroys the whole GameObject.
 */
using UnityEngine;

public class Entity : MonoBehaviour
{
    private AntStats EStats;

    public Stat Health { get; }
    public Stat DamageValue { get; }

    public string BaseID { get; private set; }

    public virtual void Damage(double damage)
    {

    }


    public virtual void OnDeath()
    {
        Destroy(gameObject);
    }

   
    protected virtual void Start()
    {

    }

    protected virtual void Update()
    {

    }
}
