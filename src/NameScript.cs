/*
 * Stores the player's name in PlayerPrefs and reads "Your name" until a name is saved. Every
 * assignment, even of the same name, writes the value and then raises OnChangeName through
 * CastClickName, which does nothing when there are no subscribers.
 */
using UnityEngine;



public static class NameScript {

    
    

    #region Public Data

   

    public static string namePlayer
    {
        get
        {
            return PlayerPrefs.GetString("namePlayer", "Your name");
        }
        set
        {
            PlayerPrefs.SetString("namePlayer", value);
            CastClickName();
           
        }
    }

    #endregion Public Data

    #region Events

    public delegate void EventDelegate();
    public static event EventDelegate OnChangeName;

    #endregion Events

    #region Public Methods

    public static void CastClickName()
    {
        if (OnChangeName != null)
            OnChangeName();
    } 

    #endregion Public Methods

}
