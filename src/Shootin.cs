/*
 * Drives the player's stats, the shop panel, the firing modes and healing. Update pushes Health,
 * Speed and Damage into the PlayerController on the same object and into the labels. On a left
 * click it then fires every enabled mode. Each mode clears canShoot, and a coroutine sets it back
 * after a wait. The updated flags, set by ShopButtonScript, add a bullet or a bigger effect to
 * their mode. Trigger contacts add module bonuses or subtract enemy bullet damage, and a coroutine
 * regenerates health below 15.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class Shootin : MonoBehaviour
{
    /// <summary>
    /// These values are copied to PlayerController each frame. Several modes overwrite Damage and
    /// Speed when they fire, which replaces any module bonuses added on pickup.
    /// </summary>
    public float Health;
    public float Damage;
    public float Speed;

    public float resources;

    public float regeneration;
    
    /// <summary>
    /// Each firing flag is checked on its own, so if more than one is set, one click fires all of
    /// them.
    /// </summary>
    public bool shotgun;
    public bool laser;
    public bool burst;
    public bool defaultstate;
    public bool bigbullet;

    /// <summary>
    /// Upgrade flags set by ShopButtonScript buy methods; each one changes only its own mode.
    /// </summary>
    public bool updatedburst;
    public bool updateddefaut;
    public bool updatedbig;
    public bool updatedlaser;
    public bool updatedshotgun;

    public GameObject bullet;
    /// <summary>
    /// Seconds before firing reopens; each mode sets it before starting ShotRestart, which reads it
    /// when that coroutine starts.
    /// </summary>
    public float timeBetweenShots;
    
    public float bulletspeed;

    public Transform shootpoint;

    public GameObject laserPrefab;

    public TMP_Text healthtext;
    public TMP_Text damagetext;
    public TMP_Text speedtext;
    public TMP_Text _resources;
    public GameObject shop;

    /// <summary>
    /// A single gate shared by all modes; whichever restart coroutine finishes first reopens it.
    /// E.g. shotgun with 3 s and burst with 1 s both enabled: firing reopens after 1 s.
    /// </summary>
    bool canShoot = true;
    // Start is called before the first frame update
    void Start()
    {
        // The beam starts hidden; LaserMethod shows it for 5 seconds per shot.
        laserPrefab.active = false;
        StartCoroutine(Healing());
    }

    // Update is called once per frame
    void Update()
    {
        // At zero or below, stopping time freezes physics and every WaitForSeconds here, while
        // Update keeps running.
        if (Health <= 0)
        {
            Time.timeScale = 0f;
        }

        // F shows the shop panel and Escape hides it.
        if (Input.GetKeyDown(KeyCode.F))
        {
            shop.active = true;
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            shop.active = false;
        }


        // Runs every frame, so any value set directly on PlayerController's Health, Speed or
        // Damage is overwritten from these fields.
        gameObject.GetComponent<PlayerController>().Health = Health;
        gameObject.GetComponent<PlayerController>().Speed = Speed;
        gameObject.GetComponent<PlayerController>().Damage = Damage;

        healthtext.text = "Health:" + Health.ToString();
        damagetext.text = "Damage:" + Damage.ToString();
        speedtext.text = "Speed:" + Speed.ToString();
        _resources.text = gameObject.GetComponent<PlayerController>().ResourceAmount.ToString();


        //just attack stuff





        if (Input.GetKeyDown(KeyCode.Mouse0) && canShoot)
        {


            // Shotgun sets damage 4, speed 6 and a 3 s wait, then fires three bullets forward,
            // right and left of shootpoint.
            if (shotgun)
            {
                Damage = 4;
                Speed = 6;
                timeBetweenShots = 3;

                Debug.Log("shotgun should work");
                var b = Instantiate(bullet, shootpoint.position, Quaternion.identity);
                var b1 = Instantiate(bullet, shootpoint.position, Quaternion.identity);
                var b2 = Instantiate(bullet, shootpoint.position, Quaternion.identity);

                b.GetComponent<Rigidbody>().AddForce(shootpoint.transform.forward * bulletspeed, ForceMode.Impulse);
                b1.GetComponent<Rigidbody>().AddForce(shootpoint.transform.right * bulletspeed, ForceMode.Impulse);
                b2.GetComponent<Rigidbody>().AddForce(shootpoint.transform.right * -1 * bulletspeed, ForceMode.Impulse);

                // The upgrade adds a fourth bullet straight backward.
                if (updatedshotgun)
                {
                    var b3 = Instantiate(bullet, shootpoint.position, Quaternion.identity);
                    b3.GetComponent<Rigidbody>().AddForce(shootpoint.transform.forward * -1 * bulletspeed, ForceMode.Impulse);
                }
               

                canShoot = false;
                StartCoroutine(ShotRestart());
            }


            // Laser skips ShotRestart. LaserMethod keeps canShoot false for the 5 s beam plus
            // timeBetweenShots, whose value it reads only after the beam ends.
            if (laser)
            {
                Debug.Log("Should work");
                canShoot = false;
                StartCoroutine(LaserMethod());
                // Runs after the beam is already shown; the new scale is never reset, so it stays
                // for later shots.
                if (updatedlaser)
                {
                    laserPrefab.transform.localScale = new Vector3(0.5f, 0.3f, 2f);
                }



                
            }

            // Burst sets damage 2, speed 9 and a 1 s wait, then fires three bullets 0.1 s apart
            // from the Burst coroutine.
            if (burst)
            {
                Damage = 2;
                Speed = 9;
                timeBetweenShots = 1;
                StartCoroutine(Burst());
               

                canShoot = false;
                StartCoroutine(ShotRestart());
            }

            // Default sets a 2 s wait and fires one bullet forward with a fixed force of 40, not
            // bulletspeed; Damage and Speed are left as they are.
            if (defaultstate)
            {
                timeBetweenShots = 2;

                var b3 = Instantiate(bullet, shootpoint.position, Quaternion.identity);
                b3.GetComponent<Rigidbody>().AddForce(shootpoint.transform.forward * 40, ForceMode.Impulse);

                if (updateddefaut)
                {
                    // The upgrade adds two side bullets from this bullet's position after 0.2 s.
                    StartCoroutine(UpdatedDefault(b3));
                }

                canShoot = false;
                StartCoroutine(ShotRestart());
            }
            
            // Big bullet sets damage 8, speed 3 and a 4 s wait, then fires one bullet at three
            // times the prefab scale, or 4.5 times with the upgrade (3 × 1.5).
            if (bigbullet)
            {
                Damage = 8;
                Speed = 3;
                timeBetweenShots = 4;
                var b3 = Instantiate(bullet, shootpoint.position, Quaternion.identity);
                b3.GetComponent<Rigidbody>().AddForce(shootpoint.transform.forward * 40, ForceMode.Impulse);
                b3.transform.localScale = b3.transform.localScale * 3;
                if (updatedbig)
                {
                    b3.transform.localScale = b3.transform.localScale * 1.5f;
                }

                canShoot = false;
                StartCoroutine(ShotRestart());
            }
           
        }

    }




    /// <summary>
    /// Fires three bullets 0.1 s apart, plus a fourth 0.1 s after the third when upgraded; it never
    /// touches canShoot.
    /// </summary>
    IEnumerator Burst()
    {
        var b = Instantiate(bullet, shootpoint.position, Quaternion.identity);
        b.GetComponent<Rigidbody>().AddForce(shootpoint.transform.forward * bulletspeed, ForceMode.Impulse);
        yield return new WaitForSeconds(0.1f);

        var b1 = Instantiate(bullet, shootpoint.position, Quaternion.identity);
        b1.GetComponent<Rigidbody>().AddForce(shootpoint.transform.forward * bulletspeed, ForceMode.Impulse);
        yield return new WaitForSeconds(0.1f);

        var b2 = Instantiate(bullet, shootpoint.position, Quaternion.identity);
        b2.GetComponent<Rigidbody>().AddForce(shootpoint.transform.forward * bulletspeed, ForceMode.Impulse);
        yield return new WaitForSeconds(0.1f);

        if (updatedburst)
        {
            var b3 = Instantiate(bullet,shootpoint.position, Quaternion.identity);
            b3.GetComponent<Rigidbody>().AddForce(shootpoint.transform.forward * bulletspeed,ForceMode.Impulse);
        }
        
    }

    /// <summary>
    /// E.g. after burst sets 1, the next click works one second later.
    /// </summary>
    IEnumerator ShotRestart()
    {
        yield return new WaitForSeconds(timeBetweenShots);
        canShoot = true;
    }

    IEnumerator LaserMethod()
    {
        Debug.Log("LaserOn");
        laserPrefab.active = true;
        yield return new WaitForSeconds(5);
        laserPrefab.active = false;
        yield return new WaitForSeconds(timeBetweenShots);
        canShoot = true;
    }

    /// <summary>
    /// Spawns two bullets at _bullet's position 0.2 s after it was fired, pushed along the bullet
    /// prefab's right axis and its opposite, not shootpoint's.
    /// </summary>
    IEnumerator UpdatedDefault(GameObject _bullet)  
          
    {
        yield return new WaitForSeconds(0.2f);

        var b = Instantiate(bullet, _bullet.transform.position, Quaternion.identity);
        b.GetComponent<Rigidbody>().AddForce(bullet.transform.right * bulletspeed, ForceMode.Impulse);

        var b1 = Instantiate(bullet, _bullet.transform.position, Quaternion.identity);
        b1.GetComponent<Rigidbody>().AddForce(bullet.transform.right * -1 * bulletspeed, ForceMode.Impulse);
    }
     







    //Colliders

    private void OnTriggerEnter(Collider other)
    {
        // Adds the module's ModuleController bonuses to the matching stats; PlayerController on
        // the same object handles the same contact too.
        if (other.gameObject.tag == "Module")
        {
            Health = Health + other.gameObject.GetComponent<ModuleController>().MHealth;
            Speed = Speed + other.gameObject.GetComponent<ModuleController>().MSpeed;
            Damage = Damage + other.gameObject.GetComponent<ModuleController>().MDamage;
            Debug.Log("+module");
        }
        if (other.gameObject.tag == "EnemyBullet")
        {
            // Lowers Health directly; once it reaches zero, Update freezes time.
            Health = Health - other.GetComponent<EnemyBullet>().Damage;
            Debug.Log("Health has been Decreased");
        }
    }


    /// <summary>
    /// Loops for the object's lifetime. Below 15 health it adds regeneration and waits 3 s;
    /// otherwise it checks again next frame. E.g. health 12 with regeneration 2 goes to 14, then to
    /// 16 three seconds later, then stops.
    /// </summary>
    IEnumerator Healing()
    {
        while(true)
        {
            if (Health < 15)
            {
                Health = Health + regeneration;
                yield return new WaitForSeconds(3.0f);
                Debug.Log("Heal");
            }
            else
                yield return null;
            
        }
     
    }







}
