/*
 * Tracks the last enemy reported inside its trigger and fires enlarged bullets at it after a
 * delay. Update aims the shoot point every frame, and OnTriggerStay counts down and fires.
 */
using UnityEngine;

public class TurretExtension : MonoBehaviour
{
    [SerializeField] private float shootDelay;
    [SerializeField] float shootDelayCoolDown;
    [SerializeField] Transform target;
    [SerializeField] Transform shootPoint;
    [SerializeField] private GameObject bullet;
    private bool detected;
    private Vector3 direction;

    void Start()
    {
        shootDelayCoolDown = shootDelay;
    }


    void Update()
    {
        // Turns toward the target's offset from the turret; target must be set before the first
        // Update.
        Vector3 targetDirection = Vector3.RotateTowards(transform.forward, target.position - transform.position, 90f, 5f);
        shootPoint.transform.rotation = Quaternion.LookRotation(targetDirection);
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Enemy")
        {
            // The countdown runs only while an enemy is inside, once per enemy per physics step,
            // so several enemies drain it faster.
            shootDelayCoolDown -= Time.deltaTime;

            target = other.gameObject.transform;
            if (shootDelayCoolDown <= 0)
            {
                Shoot();
                shootDelayCoolDown = shootDelay;
            }

        }
       
    }

    private void Shoot()
    {
        GameObject inst = Instantiate(bullet, shootPoint.transform.position, Quaternion.identity);
        inst.transform.localScale *= 2;
        // The impulse grows with distance: an enemy 10 units away adds 10 toward it, plus 15 along
        // the turret's facing.
        inst.GetComponent<Rigidbody>().AddForce(target.transform.position - transform.position, ForceMode.Impulse);
        inst.GetComponent<Rigidbody>().AddForce(transform.forward * 15f, ForceMode.Impulse);
    }


}
