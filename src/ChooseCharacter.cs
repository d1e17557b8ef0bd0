/*
 * Runs a pause menu for picking a weapon style. Awake shows the menu, each button sets one flag
 * and shows its shop object, and Update copies all five flags onto the player's Shootin component
 * every frame. Time is frozen while the menu is shown and resumes once any flag is set.
 */
using UnityEngine;

public class ChooseCharacter : MonoBehaviour
{
    public bool defaultstate;
    public bool bigbullet;
    public bool laser;
    public bool burst;
    public bool triple;

    public GameObject defaultshop;
    public GameObject bigbulletshop;
    public GameObject burstshop;
    public GameObject lasershop;
    public GameObject shotgunshop;
    public GameObject player;
    public GameObject choosingmenu;

    private void Awake()
    {
        choosingmenu.active = true;
    }

    // Update is called once per frame
    void Update()
    {
        player.GetComponent<Shootin>().defaultstate = defaultstate;
        player.GetComponent<Shootin>().bigbullet = bigbullet;
        player.GetComponent<Shootin>().laser = laser;
        player.GetComponent<Shootin>().burst = burst;
        // The triple flag feeds the component's shotgun field.
        player.GetComponent<Shootin>().shotgun = triple;

        if (choosingmenu.active)
        {

            Time.timeScale = 0;
        }


        // This runs after the pause above, so in the frame a button is pressed the time scale ends
        // at 1.
        if (defaultstate == true || bigbullet == true || laser == true || burst == true || triple == true)
        {

            choosingmenu.active = false;
            Time.timeScale = 1;
        }

    }
    public void DSPressed()
    {
        defaultstate = true;
        defaultshop.active = true;
    }

    public void BBPressed()
    {
        bigbullet = true;
        bigbulletshop.active = true;
    }

    public void LaserPressed()
    {
        laser = true;
        lasershop.active = true;
    }
    public void TPressed()
    {
        triple = true;
        shotgunshop.active = true;

    }

    public void BurstPressed()
    {
        burst = true;
        burstshop.active = true;
    }
}
