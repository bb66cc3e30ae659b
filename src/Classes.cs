/*
 * Nests a game-state enum and two [Serializable] data classes in a MonoBehaviour that has no
 * behaviour of its own.
 */
using UnityEngine;
using System;


public class Classes : MonoBehaviour
{

    #region --Enums--
    public enum GameStates
    {

        /// <summary>
        /// Pinned to 0, so In_Game is 1 through Game_Over at 4.
        /// </summary>
        Main_Menu = 0,
        In_Game,
        In_Progress,
        Game_Initialising,
        Game_Over




    }
    #endregion
    #region --Serialised Classes--
    //source https://stackoverflow.com/questions/36239705/serialize-and-deserialize-json-and-json-array-in-unity

    [Serializable]
    public class Config
    {
        public bool prettyPrintJson;
    }

    [Serializable]
    public class Settings
    {
        public bool firstTimeLoad = true;
    }
    #endregion
}
