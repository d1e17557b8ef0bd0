/*
 * Drives an enemy that heads for either the base or the player, picked at random, following grid
 * paths from Pathfinder. Every fifth frame it recomputes the path and, unless a noticed target is
 * already in range, switches to the nearest object with a listed tag or falls back to its default
 * target. Outside attack range it steers along the path; inside it, it brakes and fires bullets on
 * a delay. Player and turret bullets lower Health, and at zero it gives the player one resource
 * and is destroyed.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using System.Linq;
using TMPro;
public class EnemyAITest : MonoBehaviour
{
    [SerializeField] private float Speed;
    [SerializeField] private float Health;
    [SerializeField] private float RotationSpeed;
    private AntStats enemyStats;
    [SerializeField] private float attackDelay;

    [SerializeField] private float noticeRangeRadius;
    [SerializeField] private float attackRangeRadius;
    [SerializeField] private List<string> TargetTags = new List<string>();
    public GameObject shootpoint;

    public TMP_Text healthtext;

    public GameObject DefaultTarget;
    public GameObject Target;
    [SerializeField] bool isCloseCombat;
    public GameObject player;
    public GameObject bullet;

    public List<GameObject> targets = new List<GameObject>();

    List<Vector3> path = new List<Vector3>();

    public float damage { get; set; }

    private bool alreadyAttacked;

    private Rigidbody rb;

    // Start is called before the first frame update
    void Start()
    {
        // Both a BaseController and a PlayerController must exist in the scene; the integer
        // Random.Range excludes 2, so the pick is index 0 or 1.
        targets.Add(FindObjectOfType<BaseController>().gameObject);
        targets.Add(FindObjectOfType<PlayerController>().gameObject);
        Target = targets[UnityEngine.Random.Range(0, 2)];

        rb = GetComponent<Rigidbody>();
        // enemyStats is a snapshot taken here; hits lower the Health field, not this object.
        enemyStats = new AntStats(Health, damage, Speed);

        DefaultTarget = Target;

        path = new Pathfinder().FindPath(transform.position, Target.transform.position, 3.5f, 5).Select(n => n.Coordinates).ToList();
    }

    // Update is called once per frame
    void Update()
    {

        healthtext.text = "Health:" + Health.ToString();

        if (Health <= 0)
        {
            FindObjectOfType<PlayerController>().ResourceAmount += 1;
            Destroy(gameObject);
        }

        Debug.Log(enemyStats.Health.Value);
    }

    public void FixedUpdate()
    {
        // A destroyed target leaves the one still standing, if any.
        if (Target == null)
            Target = DefaultTarget = targets.Find(t => t != null) ?? Target;

        // Only a target other than the default counts as noticed, so chasing the default target
        // never stops the search below.
        bool targetInNoticeRange = (Target.transform.position - transform.position).magnitude <= noticeRangeRadius && Target != DefaultTarget;
        bool targetInAttackRange = (Target.transform.position - transform.position).magnitude < attackRangeRadius;

        if (Time.frameCount % 5 == 0)
        {
            // Calculate new path each 5 frames to save performance
            path = new Pathfinder().FindPath(transform.position, Target.transform.position, 4, 5).Select(n => n.Coordinates).ToList();

            // Check for new target
            if (!targetInNoticeRange)
            {
                // Colliders within the notice radius are kept when their tag is in TargetTags and
                // they are not already the target.
                var TargetsNear = Physics.OverlapSphere(this.transform.position, noticeRangeRadius).Where(t =>
                    TargetTags.Any(tt => tt == t.tag)
                    && t.gameObject != Target).ToList();

                if (TargetsNear.Count > 0)
                {
                    // The nearest noticed target wins.
                    TargetsNear = TargetsNear.OrderBy(c => (c.transform.position - this.transform.position).sqrMagnitude).ToList();
                    Target = TargetsNear[0].gameObject;

                }
                else
                {
                    Target = DefaultTarget;
                }
            }
        }



        // Move or attack target
        if (!targetInAttackRange)
        {
            // FindPath leaves out the start cell, so index 1 is the second cell ahead; a one-cell
            // path uses index 0, and an empty path, returned when the start is already within the
            // deviation, gives -1.
            int targetIndex = Mathf.Min(path.Count - 1, 1);

            // Ignore pathfinding if there is no way to target
            if (targetIndex < 0)
            {
                MoveToTarget(Target.transform.position);
            }
            else
            {
                MoveToTarget(path[targetIndex]);
            }
        }
        else 
        {
            // Halving the velocity each physics step bleeds off speed while attacking.
            rb.velocity = rb.velocity/2;
            AttackTarget();

        }
    }

    private void AttackTarget()
    {

        if (!alreadyAttacked)
        {
            GameObject inst = Instantiate(bullet, shootpoint.transform.position,Quaternion.identity);
            Rigidbody bulletRb = inst.GetComponent<Rigidbody>();
            // The bullet gets an impulse of 40 along the enemy's facing and 10 upward.
            bulletRb.AddForce(transform.forward * 40f, ForceMode.Impulse);
            bulletRb.AddForce(transform.up * 10f, ForceMode.Impulse);
            

            alreadyAttacked = true;
            // Invoke calls ResetAttack by name after attackDelay seconds, so the string must match
            // that method's name.
            Invoke("ResetAttack", attackDelay);
        }
    }

    private void ResetAttack()
    {
        alreadyAttacked = false;
    }
    private void MoveToTarget(Vector3 target)
    {
        Quaternion newRotation = Quaternion.LookRotation((target - transform.position).normalized);
        // The turn is capped at RotationSpeed degrees per second of physics time.
        newRotation = Quaternion.RotateTowards(transform.rotation, newRotation, RotationSpeed * Time.fixedDeltaTime);

        // Subtracting the current velocity makes this change set the velocity to Speed along the
        // current facing, so the path point only affects movement through the turn above.
        rb.AddForce(transform.forward * Speed - rb.velocity, ForceMode.VelocityChange);
        rb.MoveRotation(newRotation);
      

    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.cyan;
        Gizmos.DrawWireSphere(transform.position, attackRangeRadius);

        Gizmos.color = Color.black;
        Gizmos.DrawWireSphere(transform.position, noticeRangeRadius);

        foreach(Vector3 v in path)
        {
            Gizmos.DrawSphere(v, 0.4f);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "PlayerBullet")
        {
            Health -= other.gameObject.GetComponent<PlayerBullet>().Damage;
            Debug.Log("damage taken");
        }
        if (other.gameObject.tag == "TurretBullet")
        {
            // Turret bullets deal a fixed 5.
            Health -= 5;
        }
    }
}
