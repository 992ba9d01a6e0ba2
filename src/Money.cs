/*
 * Stores the player's money in PlayerPrefs under "money". The setter stores any negative value as
 * 0 and passes that same clamped value to OnMoneyChange.
 */
using System;
using UnityEngine;
using Extensions;

public static class Money
{
    public static int CurrentValue
    {
        get
        {
            return PlayerPrefs.GetInt("money", 999999999);
        }
        set
        {
            PlayerPrefs.SetInt("money", value > 0 ? value : 0);
            if (OnMoneyChange != null)
                OnMoneyChange(value > 0 ? value : 0);
        }
    }

    public static event Action<int> OnMoneyChange;


}
