/*
 * Each frame reads MHealth, MSpeed and MDamage from the ModuleController on the assigned module
 * object and writes them to three text labels, so module must be set and must carry that
 * component.
 */
using UnityEngine;
using TMPro;

public class ModuleIdentification : MonoBehaviour
{
    public float health;
    public float speed;
    public float damage;
    public TMP_Text _health;
    public TMP_Text _speed;
    public TMP_Text _damage;
    public GameObject module;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        health = module.GetComponent<ModuleController>().MHealth;
        speed = module.GetComponent<ModuleController>().MSpeed;
        damage = module.GetComponent<ModuleController>().MDamage;
        _health.text = "Health:" + health.ToString();
        _speed.text = "Speed:" + speed.ToString();
        _damage.text = "Damage:" + damage.ToString();
    }
}
