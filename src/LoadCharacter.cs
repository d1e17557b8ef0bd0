using UnityEngine;
using TMPro;

/// <summary>
/// Spawns the character whose index is saved under the selectedCharacter PlayerPrefs key. A missing
/// key reads as 0, so the first prefab is the default. Any stored index must lie within
/// characterPrefabs. The clone spawns unrotated, whatever spawnPoint's rotation is.
/// </summary>
public class LoadCharacter : MonoBehaviour
{
    // A collection of Game Objects to store our character prefabs inside of.
    public GameObject[] characterPrefabs;

    // The location where the instantiated player prefab will spawn at.
    public Transform spawnPoint;

    // This is the text label in our character selection screen user interface.
    public TMP_Text label;

    // The method that will create the players character on screen.
    void Start()
    {
        // Player Prefs is how we can store variables between testing sessions.
        // As you can see here a variable called selectedCharacter was assigned an integer.
        int selectedCharacter = PlayerPrefs.GetInt("selectedCharacter");

        // The character prefab we will use will be one found in the characterPrefabs collection.
        // Set by using the integer value stored in the selectCharacter PlayerPref variable.
        GameObject prefab = characterPrefabs[selectedCharacter];

        //Instantiate the character on screen at the location of the transform we set in a game object.
        Instantiate(prefab, spawnPoint.position, Quaternion.identity);

        // Change the text object in our scene to match the instanced game object name.
        label.text = prefab.name;
    }

 
}
