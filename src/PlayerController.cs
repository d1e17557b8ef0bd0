/*
 * Moves the player with a Rigidbody and handles pickups and hits. Update reads input and aims
 * shootPoint at the point under the mouse. FixedUpdate turns the player toward the input direction
 * and sets velocity to Speed along its facing. OnTriggerEnter collects resources and modules by
 * tag and counts enemy bullet hits. Shootin on the same object overwrites Speed, Health and Damage
 * every frame.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class PlayerController : MonoBehaviour
{
    [SerializeField] public float Speed;
    [SerializeField] public float Health;
    [SerializeField] public float Damage;
    private Vector2 moduleRotation;
    [SerializeField] private float RotationSpeed;

    [SerializeField] private List<GameObject> modulesList = new List<GameObject>();

    /// <summary>
    /// Counts enemy bullet hits and is never reset, so the tenth hit in total destroys the player.
    /// </summary>
    int toDestroy;

    public float ResourceAmount;

    private TMP_Text _health;
    private TMP_Text _damage;
    private TMP_Text _speed;

    [SerializeField] private GameObject bullet;
    [SerializeField] private GameObject closeCombat;

    [SerializeField] private Transform shootPoint;

    private Rigidbody rb;

    private Vector3 playerMovement;


    // Start is called before the first frame update
    void Start()
    {
        rb = gameObject.GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        // Normalised so diagonal input moves no faster than straight input.
        playerMovement = new Vector3(Input.GetAxisRaw("Horizontal"), 0f, Input.GetAxisRaw("Vertical")).normalized;

        RaycastHit hit;
        // Only a hit within 100 units turns shootPoint; otherwise it keeps its last aim.
        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 100f))
        {
            shootPoint.LookAt(hit.point);
        }
        
    }

    private void FixedUpdate()
    {
        // With no input, no force or turn is applied, so the body keeps whatever velocity physics
        // leaves it.
        if (playerMovement == Vector3.zero)
            return;

        var targetRotation = Quaternion.LookRotation(playerMovement);
        // Turns at most RotationSpeed degrees per second toward the input direction.
        targetRotation = Quaternion.RotateTowards(transform.rotation, targetRotation, RotationSpeed * Time.fixedDeltaTime);
        // VelocityChange with Speed times forward minus the current velocity sets the velocity
        // straight to Speed along the current facing, vertical part included. E.g. Speed 5, facing
        // +z, velocity (1,0,0): the change is (-1,0,5).
        rb.AddForce(transform.forward * Speed - rb.velocity, ForceMode.VelocityChange);
        rb.MoveRotation(targetRotation);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Resource")
        {
            // Each pickup adds 0.5, so two pickups pay for one wood purchase in ResourcesShop.
            ResourceAmount += 0.5f;
            Destroy(other.gameObject);

           

        }
        if (other.gameObject.tag == "Module")
        {
            modulesList.Add(other.gameObject);

            gameObject.GetComponent<AntEntity>().AddModule(other.gameObject.name);

            // The module is disabled rather than destroyed, so the object kept in modulesList
            // stays usable.
            other.gameObject.SetActive(false);
        }

        if (other.gameObject.tag == "EnemyBullet")
        {
            

            GetComponent<AntEntity>().Damage(other.GetComponent<EnemyBullet>().Damage);
            Debug.Log("Worked");
            toDestroy = toDestroy + 1;
            Debug.Log(toDestroy);
           
        }


        // Checked on every trigger contact, but only enemy bullets raise the count.
        if(toDestroy >= 10)
        {
            Destroy(gameObject);
        }

    }
}
