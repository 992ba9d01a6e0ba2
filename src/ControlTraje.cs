/*
 * Runs the garage shop where the player previews and buys helmets, suits and motorbikes. Two
 * static states, CurrentSeason and CurrentCategory, raise OnSeasonChange and OnCategoryChange
 * whenever they are assigned. The enabled instance handles these in OnSeasonChanged and
 * OnCategoryChanged, which switch between the short-sleeve and long-sleeve rider models, show the
 * render and padlock for the item at indice, and light the matching category icon. Previsualizar
 * puts a texture on the shared materials only for unlocked items, and BotonBuy spends Money, marks
 * the item in Unlockables and saves. MainMenuManager.RiderStatus, "pilotoMC" or "pilotoML",
 * decides which rider's lists apply.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
public class ControlTraje : MonoBehaviour
{

    /// <summary>
    /// The bike model is shown only in the motorbike category, and the rider models only in the
    /// helmet and suit categories.
    /// </summary>
    public GameObject moto;
    public GameObject piloto, pilotoMangaLarga, pilotoMangaCorta, botonesSeleccionPiloto;
    public GameObject imgHelmet, imgSuit, imgMotorbike;// iconos para cambiar entre cascos, traje y moto
    /// <summary>
    /// Every texture list is read at indice. These lists, the render lists, listaCandados and
    /// fondoGris must all have an entry at the current indice, or the lookups throw.
    /// </summary>
    public List<Texture> texturasMoto;
    public List<Texture> texturasCascoMC;// textura del render en la escena
    public List<Texture> texturasTrajePilotoMC;
    public List<Texture> texturasTrajePilotoML;
    public List<Texture> texturasCascoML;
    /// <summary>
    /// For each category and rider, the object at indice is switched on or off together with the
    /// others, so only one preview render is visible at a time.
    /// </summary>
    public List<GameObject> rendersMoto;// lista de objetos en la escena que tienen que visualizarse o no
    public List<GameObject> rendersTrajeMC;
    public List<GameObject> rendersTrajeML;
    public List<GameObject> rendersCascoMC;
    public List<GameObject> rendersCascoML;
    /// <summary>
    /// One padlock per index, shown while the matching Unlockables entry for that index is 0 and
    /// hidden when it is 1.
    /// </summary>
    public List<GameObject> listaCandados;
    /// <summary>
    /// Setting mainTexture or color on these changes every renderer that uses the same material,
    /// not just the shop preview.
    /// </summary>
    public Material materialMoto, materialCascoPilotoMC, materialTrajePilotoMC, materialTrajePilotoML, materialCascoPilotoML;// material correspondiente a la textura asociada
    public Sprite iluminado, apagado; // sprites para el panel de seleccion
    /// <summary>
    /// Every preview, purchase and padlock step reads this value, but this class never changes it,
    /// so it holds whatever the Inspector or another component sets.
    /// </summary>
    public int indice; // indice para controlar que texturas se tienen que visualizar
    /// <summary>
    /// Static, so every instance shares it. It stays null until the first assignment, which
    /// OnEnable makes.
    /// </summary>
    private static string currentCategory; 
    /// <summary>
    /// Selection slot backgrounds. White (255) marks the chosen slot and grey (161) marks the
    /// others.
    /// </summary>
    public List<Image> fondoGris;
    public Animator animatorTienda;
    public Text textoTituloPanel;//el titulo del boton que hay que apretar
    public Image imagenSol, imagenNube; // imagenes de la seleccion para el tiempo
    /// <summary>
    /// The setter raises OnSeasonChange on every assignment, even for the same value. The season
    /// button handlers avoid repeat events by checking the current season first.
    /// </summary>
    public static Season CurrentSeason
    {
        get
        {
            return currentSeason;
        }
        set
        {
            currentSeason = value;
            CastChangeSeason(currentSeason);
        }
    }
    /// <summary>
    /// Any string is accepted and raises OnCategoryChange. OnCategoryChanged acts only on "helmet",
    /// "suit" and "motorbike" and ignores every other value.
    /// </summary>
    public static string CurrentCategory
    {
        get
        {
            return currentCategory;
        }
        set
        {
            currentCategory = value;
            CastChangeCategory();
        }
    }
    /// <summary>
    /// Both events are static, so a handler stays attached until OnDisable removes it, whatever the
    /// object's later state.
    /// </summary>
    public static event Action<Season> OnSeasonChange; // evento que detecta cuando hay un cambio de temporada
    public static event Action OnCategoryChange; // evento que cambia de categoria (traje, moto casco)

    public static void CastChangeSeason(Season currentSeason)
    {
        // Each null check skips the raise when no shop instance is enabled, because invoking an
        // event with no subscribers would throw.
        if (OnSeasonChange != null) OnSeasonChange(currentSeason);
    }
    public static void CastChangeCategory()
    {
        if (OnCategoryChange != null) OnCategoryChange();
    }

    /// <summary>
    /// Order matters here. Unlockables are loaded before the handlers are subscribed and before the
    /// state assignments below trigger them, because every handler indexes the Unlockables arrays.
    /// </summary>
    void OnEnable()
    {
        Unlockables.Load();// cargamos los easter eggs 

        OnCategoryChange += OnCategoryChanged;
        OnSeasonChange += OnSeasonChanged; // nos suscribimos a las funciones

        // The shop always opens on the summer rider with the helmet category, and in summer.
        MainMenuManager.RiderStatus = "pilotoMC";
        pilotoMangaCorta.SetActive(true);
        // This acts only when the static season is Winter. When the shop reopens already in
        // summer, no season event fires, and the rider set just above stays.
        OnSummerButtonPressed();
        
        CurrentCategory = "helmet"; // nos aseguramos que el estado del traje es cascos y no el anterior
        CastChangeCategory();
        // material en el panel gris de la categoria que tiene que estar activo al abrir la tienda
        fondoGris[0].color = new Color32(255, 255, 255, 255);
        // Slot 0 stays white while the loop greys slots 1 onward. A list with one entry gets no
        // grey slot.
        for (int i = 1; i < fondoGris.Count; i++)
        {
            fondoGris[i].color = new Color32(161, 161, 161, 255);
        }
    }

    void OnDisable()
    {
        // Without unsubscribing, the static events would keep calling this instance after it is
        // disabled or destroyed.
        OnCategoryChange -= OnCategoryChanged;
        OnSeasonChange -= OnSeasonChanged; // nos desuscribimos porque estamos fuera de la tienda
    }

    // Use this for initialization
    void Start()
    {

        MainMenuManager.RiderStatus = "pilotoMC";
        // Start runs once, after the first OnEnable. It resets every shared material to texture 0
        // and a grey tint of 180, so previews begin from the first item and not from a texture
        // left by an earlier preview.
        materialMoto.mainTexture = texturasMoto[0];
        materialTrajePilotoMC.mainTexture = texturasTrajePilotoMC[0];
        materialCascoPilotoMC.mainTexture = texturasCascoMC[0];

        materialTrajePilotoML.mainTexture = texturasTrajePilotoML[0];
        materialCascoPilotoML.mainTexture = texturasCascoML[0];
        pilotoMangaCorta.SetActive(true);
        pilotoMangaLarga.SetActive(false);
        materialCascoPilotoMC.color = new Color32(180, 180, 180, 255);
        materialCascoPilotoML.color = new Color32(180, 180, 180, 255);
        materialTrajePilotoML.color = new Color32(180, 180, 180, 255);
        materialTrajePilotoMC.color = new Color32(180, 180, 180, 255);
        materialMoto.color = new Color32(180, 180, 180, 255);

        // Of the per-index renders, only the summer rider's helmet is left visible, which matches
        // the helmet category and summer season that OnEnable chose.
        rendersTrajeML[indice].SetActive(false);
        rendersTrajeMC[indice].SetActive(false);
        rendersCascoML[indice].SetActive(false);
        rendersCascoMC[indice].SetActive(true);
        rendersMoto[indice].SetActive(false);

        // Re-running the category setup after the renders above were reset brings the icons,
        // padlock and rider model back in line with them.
        CurrentCategory = "helmet";
        CastChangeCategory();

        // Alpha 202 on the sun and 98 on the cloud marks summer as selected. The season buttons
        // swap these two values.
        imagenSol.color = new Color32(255, 255, 255, 202);
        imagenNube.color = new Color32(255, 255, 255, 98);

    }

    /// <summary>
    /// Applies the item at indice to the preview only if it is unlocked. For a locked item, neither
    /// the slot highlight nor any texture changes.
    /// </summary>
    public void Previsualizar()
    {
        switch (CurrentCategory)
        {
            case "helmet":
                // For helmets, the summer rider reads unlockedSummerHelmets and the winter rider
                // reads unlockedWinterHelmets.
                if ((MainMenuManager.RiderStatus == "pilotoMC" && Unlockables.unlockedSummerHelmets[indice] == 1) || (MainMenuManager.RiderStatus == "pilotoML" && Unlockables.unlockedWinterHelmets[indice] == 1))
                {
                    // The chosen slot turns white and the loop turns all other slots grey. For
                    // example, with indice 2 and four slots, slots 0, 1 and 3 become grey.
                    fondoGris[indice].color = new Color32(255, 255, 255, 255);

                    for (int i = 0; i < fondoGris.Count; i++)//iteramos para poner el resto en gris
                    {

                        if (i != indice)
                        {
                            fondoGris[i].color = new Color32(161, 161, 161, 255);
                        }
                    }
                    if (MainMenuManager.RiderStatus == "pilotoMC")
                    {
                        materialCascoPilotoMC.mainTexture = texturasCascoMC[indice];
                    }
                    else if (MainMenuManager.RiderStatus == "pilotoML")
                    {
                        materialCascoPilotoML.mainTexture = texturasCascoML[indice];
                    }
                }
                break;
            case "suit":

                // For suits, pilotoML is checked against unlockedSummerClothes and pilotoMC
                // against unlockedWinterClothes. UpdateAsSummer, UpdateAsWinter, OnCategoryChanged
                // and BotonBuy use the same pairing, so the padlock, preview and purchase all
                // agree.
                if ((MainMenuManager.RiderStatus == "pilotoML" && Unlockables.unlockedSummerClothes[indice] == 1) || (MainMenuManager.RiderStatus == "pilotoMC" && Unlockables.unlockedWinterClothes[indice] == 1))
                {
                    fondoGris[indice].color = new Color32(255, 255, 255, 255);

                    for (int i = 0; i < fondoGris.Count; i++)//iteramos para poner el resto en gris
                    {

                        if (i != indice)
                        {
                            fondoGris[i].color = new Color32(161, 161, 161, 255);
                        }
                    }

                    if (MainMenuManager.RiderStatus == "pilotoMC")
                    {
                        materialTrajePilotoMC.mainTexture = texturasTrajePilotoMC[indice];
                    }
                    else if (MainMenuManager.RiderStatus == "pilotoML")
                    {
                        materialTrajePilotoML.mainTexture = texturasTrajePilotoML[indice];
                    }
                }
                break;
            case "motorbike":
                // Motorbikes use one unlock list whatever the rider or season.
                if (Unlockables.unlockedMotorbikes[indice] == 1)
                {
                    fondoGris[indice].color = new Color32(255, 255, 255, 255);

                    for (int i = 0; i < fondoGris.Count; i++)//iteramos para poner el resto en gris
                    {

                        if (i != indice)
                        {
                            fondoGris[i].color = new Color32(161, 161, 161, 255);
                        }
                    }
                    materialMoto.mainTexture = texturasMoto[indice];
                }
                break;
        }

    }




    /// <summary>
    /// Any value other than Summer is handled as winter.
    /// </summary>
    public void OnSeasonChanged(Season currentSeason)
    {
        if (currentSeason == Season.Summer)
        {//verano
            UpdateAsSummer();
        }
        else
        { //invierno
            UpdateAsWinter();
        }
    }

    void UpdateAsSummer()
    {
        // The rider is swapped only if the short-sleeve model is not already showing. RiderStatus
        // changes with it, so later lookups use the summer rider's lists.
        if (!pilotoMangaCorta.activeSelf)
        {
            MainMenuManager.RiderStatus = "pilotoMC";
            pilotoMangaCorta.SetActive(true);
            pilotoMangaLarga.SetActive(false);
        }
        // In the motorbike category, neither branch runs, so the renders and padlocks stay as they
        // are.
        if (CurrentCategory == "helmet")
        {

            rendersCascoML[indice].SetActive(false);
            rendersCascoMC[indice].SetActive(true);
            rendersTrajeML[indice].SetActive(false);
            rendersTrajeMC[indice].SetActive(false);

            if (Unlockables.unlockedSummerHelmets[indice] == 0)
            {
                listaCandados[indice].SetActive(true);
            }
            else if (Unlockables.unlockedSummerHelmets[indice] == 1)
            {
                listaCandados[indice].SetActive(false);
            }
        }
        else if (CurrentCategory == "suit")
        {

            rendersTrajeML[indice].SetActive(false);
            rendersTrajeMC[indice].SetActive(true);
            rendersCascoML[indice].SetActive(false);
            rendersCascoMC[indice].SetActive(false);
            // The summer rider's suit padlock reads unlockedWinterClothes, the same pairing used
            // when previewing and buying suits.
            if (Unlockables.unlockedWinterClothes[indice] == 0)
            {
                listaCandados[indice].SetActive(true);
            }
            else if (Unlockables.unlockedWinterClothes[indice] == 1)
            {
                listaCandados[indice].SetActive(false);
            }

        }

    }

    void UpdateAsWinter()
    {
        Debug.Log("indice: " + indice);
        // The swap to the long-sleeve rider happens only while the short-sleeve model is active,
        // and RiderStatus changes at the same point.
        if (pilotoMangaCorta.activeSelf)
        {
            MainMenuManager.RiderStatus = "pilotoML";

            pilotoMangaCorta.SetActive(false);
            pilotoMangaLarga.SetActive(true);

        }
        if (CurrentCategory == "helmet")
        {
            rendersCascoML[indice].SetActive(true);
            rendersCascoMC[indice].SetActive(false);
            rendersTrajeML[indice].SetActive(false);
            rendersTrajeMC[indice].SetActive(false);

            if (Unlockables.unlockedWinterHelmets[indice] == 0)
            {
                listaCandados[indice].SetActive(true);
            }
            else if (Unlockables.unlockedWinterHelmets[indice] == 1)
            {
                listaCandados[indice].SetActive(false);
            }
        }
        else if (CurrentCategory == "suit")
        {

            rendersCascoML[indice].SetActive(false);
            rendersCascoMC[indice].SetActive(false);
            rendersTrajeML[indice].SetActive(true);
            rendersTrajeMC[indice].SetActive(false);
            // The winter rider's suit padlock reads unlockedSummerClothes, which matches the suit
            // pairing in Previsualizar and BotonBuy.
            if (Unlockables.unlockedSummerClothes[indice] == 0)
            {
                listaCandados[indice].SetActive(true);
            }
            else if (Unlockables.unlockedSummerClothes[indice] == 1)
            {
                listaCandados[indice].SetActive(false);
            }

        }
    }






    /// <summary>
    /// The season guard means repeated presses raise no further events. The icon alphas change only
    /// when the season actually changes.
    /// </summary>
    public void OnSummerButtonPressed()
    {
        if (CurrentSeason == Season.Winter)
        {
            CurrentSeason = Season.Summer;
            imagenNube.color = new Color32(255, 255, 255, 98);
            imagenSol.color = new Color32(255, 255, 255, 202);
        }
    }
    /// <summary>
    /// Like the summer handler, this acts only on a real change, then dims the sun to 98 and
    /// brightens the cloud to 202.
    /// </summary>
    public void OnWinterButtonPressed()
    {

        if (CurrentSeason == Season.Summer)
        {
            CurrentSeason = Season.Winter;
            imagenSol.color = new Color32(255, 255, 255, 98);
            imagenNube.color = new Color32(255, 255, 255, 202);
        }
    }

    /// <summary>
    /// Rebuilds the panel for the current category. It sets the title, lights one of the three
    /// icons, shows the rider or bike model, enables only the render at indice and sets that item's
    /// padlock. An unknown category matches no case, so nothing changes.
    /// </summary>
    void OnCategoryChanged()
    {
        switch (CurrentCategory)
        {
            case "helmet":

                // ajustamos el titulo del panel
                textoTituloPanel.text = "helmet";
                // sp[risreo a seleccionar
                imgHelmet.GetComponent<Image>().sprite = iluminado;
                imgSuit.GetComponent<Image>().sprite = apagado;
                imgMotorbike.GetComponent<Image>().sprite = apagado;
                botonesSeleccionPiloto.SetActive(true);
                // The two RiderStatus checks are separate ifs, but only one can match. A value
                // other than "pilotoMC" or "pilotoML" shows no rider render and leaves the padlock
                // unchanged.
                if (MainMenuManager.RiderStatus == "pilotoMC")
                {
                    rendersCascoML[indice].SetActive(false);
                    rendersCascoMC[indice].SetActive(true);
                    rendersTrajeMC[indice].SetActive(false);
                    rendersTrajeML[indice].SetActive(false);
                    rendersMoto[indice].SetActive(false);
                    pilotoMangaCorta.SetActive(true);
                    pilotoMangaLarga.SetActive(false);
                    moto.SetActive(false);
                    if (Unlockables.unlockedSummerHelmets[indice] == 0)
                    {
                        listaCandados[indice].SetActive(true);
                    }
                    else if (Unlockables.unlockedSummerHelmets[indice] == 1)
                    {
                        listaCandados[indice].SetActive(false);
                    }
                }
                if (MainMenuManager.RiderStatus == "pilotoML")
                {
                    rendersCascoML[indice].SetActive(true);
                    rendersCascoMC[indice].SetActive(false);
                    rendersTrajeMC[indice].SetActive(false);
                    rendersTrajeML[indice].SetActive(false);
                    rendersMoto[indice].SetActive(false);
                    pilotoMangaCorta.SetActive(false);
                    pilotoMangaLarga.SetActive(true);
                    moto.SetActive(false);
                    if (Unlockables.unlockedWinterHelmets[indice] == 0)
                    {
                        listaCandados[indice].SetActive(true);
                    }
                    else if (Unlockables.unlockedWinterHelmets[indice] == 1)
                    {
                        listaCandados[indice].SetActive(false);
                    }
                }
                break;
            case "suit":
                textoTituloPanel.text = "suit";
                imgHelmet.GetComponent<Image>().sprite = apagado;
                imgSuit.GetComponent<Image>().sprite = iluminado;
                imgMotorbike.GetComponent<Image>().sprite = apagado;
                botonesSeleccionPiloto.SetActive(true);
                if (MainMenuManager.RiderStatus == "pilotoMC")
                {
                    rendersCascoML[indice].SetActive(false);
                    rendersCascoMC[indice].SetActive(false);
                    rendersTrajeMC[indice].SetActive(true);
                    rendersTrajeML[indice].SetActive(false);
                    rendersMoto[indice].SetActive(false);
                    pilotoMangaCorta.SetActive(true);
                    pilotoMangaLarga.SetActive(false);
                    moto.SetActive(false);
                    if (Unlockables.unlockedWinterClothes[indice] == 0)
                    {
                        listaCandados[indice].SetActive(true);
                    }
                    else if (Unlockables.unlockedWinterClothes[indice] == 1)
                    {
                        listaCandados[indice].SetActive(false);
                    }
                }
                else if (MainMenuManager.RiderStatus == "pilotoML")
                {
                    rendersCascoMC[indice].SetActive(false);
                    rendersCascoML[indice].SetActive(false);

                    rendersTrajeML[indice].SetActive(true);
                    rendersTrajeMC[indice].SetActive(false);
                    rendersMoto[indice].SetActive(false);
                    pilotoMangaCorta.SetActive(false);
                    pilotoMangaLarga.SetActive(true);
                    moto.SetActive(false);
                    if (Unlockables.unlockedSummerClothes[indice] == 0)
                    {
                        listaCandados[indice].SetActive(true);
                    }
                    else if (Unlockables.unlockedSummerClothes[indice] == 1)
                    {
                        listaCandados[indice].SetActive(false);
                    }
                }
                break;
            case "motorbike":
                textoTituloPanel.text = "motorbike";
                imgHelmet.GetComponent<Image>().sprite = apagado;
                imgSuit.GetComponent<Image>().sprite = apagado;
                imgMotorbike.GetComponent<Image>().sprite = iluminado;
                pilotoMangaCorta.SetActive(false);
                pilotoMangaLarga.SetActive(false);
                // The rider selection buttons are hidden because the motorbike unlock list does
                // not depend on the rider.
                botonesSeleccionPiloto.SetActive(false);
                moto.SetActive(true);

                rendersCascoML[indice].SetActive(false);
                rendersCascoMC[indice].SetActive(false);
                rendersTrajeML[indice].SetActive(false);
                rendersTrajeMC[indice].SetActive(false);
                rendersMoto[indice].SetActive(true);
                if (Unlockables.unlockedMotorbikes[indice] == 0)
                {
                    listaCandados[indice].SetActive(true);
                }
                else if (Unlockables.unlockedMotorbikes[indice] == 1)
                {
                    listaCandados[indice].SetActive(false);
                }
                break;
        }
    }

    /// <summary>
    /// The price is 200 times indice, so the item at index 3 costs 600 and the item at index 0
    /// costs nothing. A purchase needs the item to be locked and Money.CurrentValue to cover the
    /// price. Otherwise nothing happens.
    /// </summary>
    public void BotonBuy()
    {
        switch (CurrentCategory)
        {
            case "helmet":
                if ((MainMenuManager.RiderStatus == "pilotoML" && Unlockables.unlockedWinterHelmets[indice] == 0) && Money.CurrentValue >= 200 * indice)
                {
                    // The money is taken before the unlock flag is set. Save then stores the flag.
                    Money.CurrentValue -= 200 * indice;
                    Unlockables.unlockedWinterHelmets[indice] = 1;

                    Unlockables.Save();
                    // "estado" matches no case in OnCategoryChanged. The next assignment raises
                    // the event again, and that run hides the padlock of the item just bought.
                    CurrentCategory = "estado";
                    CurrentCategory = "helmet"; // para que se actualice el panel de seleccion

                }
                // This is a separate if, but it tests the other RiderStatus, so at most one helmet
                // purchase happens per press.
                if ((MainMenuManager.RiderStatus == "pilotoMC" && Unlockables.unlockedSummerHelmets[indice] == 0) && Money.CurrentValue >= 200 * indice)
                {
                    Money.CurrentValue -= 200 * indice;
                    Unlockables.unlockedSummerHelmets[indice] = 1;

                    Unlockables.Save();
                    Debug.Log("BotonBuy");
                    CurrentCategory = "estado";
                    CurrentCategory = "helmet";// para que se actualice el panel de seleccion

                }

                break;
            case "suit":
                if ((MainMenuManager.RiderStatus == "pilotoML" && Unlockables.unlockedSummerClothes[indice] == 0) && Money.CurrentValue >= 200 * indice)
                {
                    Money.CurrentValue -= 200 * indice;
                    Unlockables.unlockedSummerClothes[indice] = 1;

                    Unlockables.Save();
                    CurrentCategory = "estado";
                    CurrentCategory = "suit";// para que se actualice el panel de seleccion

                }
                // As with helmets, the RiderStatus test lets only one of the two suit branches
                // run.
                if ((MainMenuManager.RiderStatus == "pilotoMC" && Unlockables.unlockedWinterClothes[indice] == 0) && Money.CurrentValue >= 200 * indice)
                {
                    Money.CurrentValue -= 200 * indice;
                    Unlockables.unlockedWinterClothes[indice] = 1;

                    Unlockables.Save();
                    CurrentCategory = "estado";
                    CurrentCategory = "suit";// para que se actualice el panel de seleccion
                }
                break;
            case "motorbike":
                // The bike purchase checks only the bike unlock list and the price, not the rider.
                if (Unlockables.unlockedMotorbikes[indice] == 0 && Money.CurrentValue >= 200 * indice)
                {
                    Money.CurrentValue -= 200 * indice;
                    Unlockables.unlockedMotorbikes[indice] = 1;

                    Unlockables.Save();
                    CurrentCategory = "estado";
                    CurrentCategory = "motorbike";// para que se actualice el panel de seleccion
                }
                break;
        }

    }

    /// <summary>
    /// The slot loop greys every slot, including the chosen one. OnCategoryChanged never touches
    /// fondoGris, so all slots stay grey until Previsualizar lights one.
    /// </summary>
    public void OnCategoryButtonClicked_Helmet()
    {
        CurrentCategory = "helmet"; // actualzamos el panel(OnCategoryChanged())
        // ponemos en gris el resto de categorias


        for (int i = 0; i < fondoGris.Count; i++)//iteramos para poner el resto en gris
        {

                fondoGris[i].color = new Color32(161, 161, 161, 255);
        }

    }

    /// <summary>
    /// The loop greys the slots before the category changes. Either order gives the same result,
    /// because the category handler leaves fondoGris alone.
    /// </summary>
    public void OnCategoryButtonPressed_Motorbike()
    {

        // ponemos en gris el resto de categorias
        for (int i = 0; i < fondoGris.Count; i++)//iteramos para poner el resto en gris
        {

                fondoGris[i].color = new Color32(161, 161, 161, 255);
        }
        CurrentCategory = "motorbike";// actualzamos el panel (OnCategoryChanged())   
    }

    public void OnCategoryButtonClicked_Suit()
    {
        // ponemos en gris el resto de categorias
        for (int i = 0; i < fondoGris.Count; i++)//iteramos para poner el resto en gris
        {

                fondoGris[i].color = new Color32(161, 161, 161, 255);
        }
        CurrentCategory = "suit";// actualzamos el panel (OnCategoryChanged())
    }

    /// <summary>
    /// The static field starts as Summer and keeps its value across shop openings while the
    /// application runs.
    /// </summary>
    private static Season currentSeason = Season.Summer;

}
