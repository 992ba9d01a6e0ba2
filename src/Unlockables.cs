/*
 * Holds five static unlock arrays of nine ints each, which start at the defaults where only item 0
 * is unlocked. Load replaces every array from its PlayerPrefs string, and Save writes each one
 * back as comma-joined numbers. Changes made to the arrays between these calls last only if Save
 * is called.
 */
using System;
using UnityEngine;

/// <summary>
/// Bought gear, one array per category and season, indexed like the texture lists: 1 is unlocked,
/// 0 locked. Item 0 of each is free. Kept in PlayerPrefs as comma-separated lists.
/// </summary>
public static class Unlockables
{
    /// <summary>
    /// Every stored list must have this length. Read treats any other length as malformed, so
    /// changing this value resets all saved unlocks to the defaults on the next Load.
    /// </summary>
    private const int ItemCount = 9;

    public static int[] unlockedMotorbikes = Defaults();
    public static int[] unlockedSummerHelmets = Defaults();
    public static int[] unlockedWinterHelmets = Defaults();
    public static int[] unlockedSummerClothes = Defaults();
    public static int[] unlockedWinterClothes = Defaults();

    public static void Load()
    {
        unlockedMotorbikes = Read("unlockedMotorbikes");
        unlockedSummerHelmets = Read("unlockedSummerHelmets");
        unlockedWinterHelmets = Read("unlockedWinterHelmets");
        unlockedSummerClothes = Read("unlockedSummerClothes");
        unlockedWinterClothes = Read("unlockedWinterClothes");
    }

    public static void Save()
    {
        Write("unlockedMotorbikes", unlockedMotorbikes);
        Write("unlockedSummerHelmets", unlockedSummerHelmets);
        Write("unlockedWinterHelmets", unlockedWinterHelmets);
        Write("unlockedSummerClothes", unlockedSummerClothes);
        Write("unlockedWinterClothes", unlockedWinterClothes);
    }

    private static int[] Defaults()
    {
        int[] unlocked = new int[ItemCount];
        unlocked[0] = 1;
        return unlocked;
    }

    /// <summary>
    /// A missing or malformed entry gives the defaults.
    /// </summary>
    private static int[] Read(string key)
    {
        // For example, "1,0,1,0,0,0,0,0,0" splits into nine items and loads as those nine values.
        string[] items = PlayerPrefs.GetString(key, string.Empty).Split(',');
        if (items.Length != ItemCount)
            return Defaults();

        int[] unlocked = new int[ItemCount];
        for (int i = 0; i < ItemCount; i++)
        {
            // One unparsable item discards the whole list rather than keeping the items read so
            // far. Any integer parses, so values other than 0 and 1 are kept as read.
            if (!int.TryParse(items[i], out unlocked[i]))
                return Defaults();
        }
        return unlocked;
    }

    private static void Write(string key, int[] unlocked)
    {
        // Writes the numbers in index order, the format Read expects; with only item 0 unlocked
        // this stores "1,0,0,0,0,0,0,0,0".
        PlayerPrefs.SetString(key, string.Join(",", Array.ConvertAll(unlocked, item => item.ToString())));
    }
}
