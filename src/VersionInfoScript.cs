using UnityEngine;
using UnityEngine.UI;


public class VersionInfoScript : MonoBehaviour
{

    //These variables are for specific project and are not generic



    // ADD THIS SCRIPT TO THE PARENT
    // THEN IN UNITY INSPECTOR - FIND THE text GAMEOBJECT
    // CLICK THE LOCK ON THE INSPECTOR (ALT+2)
    // THEN DRAG THE PARENT GAMEOBJECT WITH THIS SCRIPT ONTO THE VersionInfo VARAIBLE
    // THIS WILL REFERENCE THIS SCRIPT AND THE text OBJECT TO UPDATE SCRIPTICALLY
    // NO NEED TO PUT THIS SCRIPT ON THE text OBJECT, JUST THE PARENT OF IT
    public Text VersionInfo;
    /// <summary>
    /// Each part is joined with " | " when Awake builds the label.
    /// </summary>
    public string CopyrightNotice = "Copyright © 2021 example-studio.example | ";



    private void Awake()
    {

        // Runs in Awake, so the label is set before any Start reads it; VersionInfo must be
        // assigned or this throws.
        VersionInfo.text = CopyrightNotice+  Application.productName + " | Version " + Application.version;

    }




}
