/*
 * Keeps an inspector-editable list of ModuleInfo entries, each pairing a module ID, an image,
 * description text and a module object. Each frame it reads the player's ResourceAmount into
 * resources. ModuleInfo is marked Serializable so the list can be edited in the inspector.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

[Serializable]
public class ShopManager : MonoBehaviour
{
    [Serializable]
    public class ModuleInfo
    {
        [SerializeField] private string ModuleID;
        [SerializeField] private Image Image;
        [SerializeField] private Text Description;
        [SerializeField] public GameObject _Module;
       


        public ModuleInfo(string moduleID, Image _image, Text description, GameObject _module)
        {
            ModuleID = moduleID;
            Image = _image;
            Description = description;
            _Module = _module;


        }

        void BuyButtonPressed()
        {

        }


        
    }

    [SerializeField] private List<ModuleInfo> modulesInfo = new List<ModuleInfo>();

    string ModuleID;

    float resources;

    Image image;
    Text description;
    public GameObject module;


    void Start()
    {
        

    }

    void Update()
    {
        // Searches the scene for a PlayerController on every frame.
        resources = FindObjectOfType<PlayerController>().ResourceAmount;
    }
}
