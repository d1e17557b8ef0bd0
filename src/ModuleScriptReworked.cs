/*
 * Holds a name and integer health, speed and damage values set in the inspector.
 */
using UnityEngine;

public class ModuleScriptReworked : MonoBehaviour
{

    public int Health;

    public int Speed;

    public int Damage;


    public string Name;
}
