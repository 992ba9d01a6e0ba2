/*
 * Stores championship progress as one PlayerPrefs integer that indexes listaNiveles.
 * NivelesChampionship loads the scene at that index, and AumentarNiveles moves it forward only
 * when called from inside that scene.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using System;

public static class ControlNiveles {

    private const string ChampionshipLevelKey = "numeroNivel";

    public static int CurrentChampionshipLevel
    {
        get
        {
            return PlayerPrefs.GetInt(ChampionshipLevelKey, 0);
        }
        set
        {
            // Values at or past the end of the list are clamped to the last index, so with 16
            // entries a value of 20 is stored as 15. Negative values are stored as given.
            if (value >= listaNiveles.Count)
                PlayerPrefs.SetInt(ChampionshipLevelKey, listaNiveles.Count - 1);
            else
                PlayerPrefs.SetInt(ChampionshipLevelKey, value);
        }
    }

    public static List<string> listaNiveles = new List<string>() { "Forest1", "Forest2", "Forest3", "Forest4", "Puerto1", "Puerto2", "Puerto3", "Puerto4", "Desert1", "Desert2", "Desert3", "Desert4", "Nieve1", "Nieve2", "Nieve3", "Nieve4"};

   

    public static void NivelesChampionship()
    {
        SceneManager.LoadScene(ControlNiveles.listaNiveles[CurrentChampionshipLevel]);
    }

    public static void AumentarNiveles()
    {
        // Finishing any scene other than the one the saved index points to leaves progress
        // unchanged.
        if (SceneManager.GetActiveScene().name == listaNiveles[CurrentChampionshipLevel])
        {
            ++CurrentChampionshipLevel;
        }
    }
    
}
