using UnityEngine;



public class MainScript : MonoBehaviour
{

    [Header("Save / Load Data:")]
    //path of the player save file
    public string saveDataFolder;



    //UNITY AWAKE METHOD***********************************************************************

    private void Awake()
    {
        // at awake we assign the path of save data to where the game is being played from
        saveDataFolder = Application.persistentDataPath + "/";

    }
    //UNITY START METHOD***********************************************************************
    private void Start()
    {


    }


    #region -- FIXED UPDATE --
    //UNITY FIXED UPDATE METHOD***********************************************************************
    private void FixedUpdate()
    {


    }
    #endregion



    #region -- UPDATE --
    //UNITY UPDATE METHOD* *********************************************************************
    private void Update()
    {

      
    }
    #endregion










}
