/*
 * Builds the main menu scene in code. It creates the rider and bike models, a music object, the
 * MainMenuManager, and a canvas. On the canvas go the main panel and the rider selection, worlds,
 * levels, video and rate-me panels, the last five built with a false active argument. Buttons bind
 * straight to methods of that one manager. A final Set chain hands the manager every model, panel,
 * sound sprite and lock it switches between. MoneyPanel, RiderSelection and Cells are public so
 * the shop scene builds the same money panel and rider selection panel.
 */
using UnityEngine;
using UnityEngine.UI;
using static Host.Kit;

namespace Host
{
    /// <summary>
    /// The main menu: the rider and bike models, the main, rider selection, worlds, levels, video and rate panels,
    /// the MainMenuManager that switches between them, and the title, money, name, version and level list helpers.
    /// </summary>
    public static class MainMenuScene
    {
        public static void Build()
        {
            GameObject riderMain = Obj("RiderMain");
            GameObject motorbikeMain = Obj("MotorbikeMain");
            // The selection model parents both seasonal riders, with the winter rider built
            // inactive. The manager receives all three at the end.
            GameObject riderSelection = Obj("RiderSelectionModel", null, false);
            GameObject riderSummer = Obj("RiderSummer", riderSelection);
            GameObject riderWinter = Obj("RiderWinter", riderSelection, false);
            GameObject motorbikeSelection = Obj("MotorbikeSelectionModel", null, false);
            Obj("Music").AddComponent<dontdestroy>();
            Obj("DeletePP").AddComponent<DeletePP>().delete = false;

            // Created before any button because each Button call below binds a delegate to this
            // instance's methods.
            MainMenuManager manager = Obj("MainMenuManager").AddComponent<MainMenuManager>();
            GameObject canvas = UI("Canvas");
            Label("Title", canvas).gameObject.AddComponent<CambioTitulo>();
            MoneyPanel(canvas);

            GameObject mainPanel = UI("MainPanel", canvas);
            Button("QuickRaceButton", mainPanel, manager.OnQuickRaceButtonPressed);
            Button("ChampionshipButton", mainPanel, manager.OnChampionshipButtonPressed);
            Button("ShopButton", mainPanel, manager.OnShopButtonPressed);
            // The button is kept so the Plus picture can be its child. ScaleCruz then gets escala
            // 1.2, tiempo 0.5 and delay 1.
            Button watchVideo = Button("WatchVideoButton", mainPanel, manager.OnWatchVideoButtonPressed);
            Picture("Plus", watchVideo.gameObject, Sprite("Plus")).gameObject.AddComponent<ScaleCruz>().Set("escala", 1.2f).Set("tiempo", 0.5f).Set("delay", 1f);
            Button("LeaderboardsButton", mainPanel, manager.ShowLeaderboards);
            Button("AchievementsButton", mainPanel, manager.ShowAchievements);
            // Kept so its Image, with the on and off sprites, can be handed to the manager as
            // soundButtonImage.
            Button soundButton = Button("SoundButton", mainPanel, manager.OnSoundButtonPressed);
            NameInput(mainPanel);
            Label("VersionText", mainPanel).gameObject.AddComponent<WriteVersion>();

            // Passing false builds this panel inactive. The three buttons added to its object call
            // the menu manager, not the panel.
            RiderSelectionPanel riderSelectionPanel = RiderSelection(canvas, false);
            GameObject panelObject = riderSelectionPanel.gameObject;
            Button("SeasonButton", panelObject, manager.OnSeasonButtonPressed);
            Button("ContinueButton", panelObject, manager.OnContinueButtonPressed_FromRiderSelection);
            Button("BackFromRiderSelection", panelObject, manager.OnBackButtonPressed_FromRiderSelection);

            // Each world's stage index, 1 to 4, goes to the unlocked-levels label under its
            // button.
            GameObject worldsPanel = UI("WorldsPanel", canvas, false);
            WorldButton("Forest", worldsPanel, manager.OnWorldButtonPressed_Forest, 1);
            WorldButton("Port", worldsPanel, manager.OnWorldButtonPressed_Port, 2);
            WorldButton("Desert", worldsPanel, manager.OnWorldButtonPressed_Desert, 3);
            WorldButton("Snow", worldsPanel, manager.OnWorldButtonPressed_Snow, 4);
            Button("BackFromWorlds", worldsPanel, manager.OnBackButtonPressed_FromWorlds);

            GameObject levelsPanel = UI("LevelsPanel", canvas, false);
            LevelButton(levelsPanel, manager.OnLevel1ButtonPressed, 1);
            LevelButton(levelsPanel, manager.OnLevel2ButtonPressed, 2);
            LevelButton(levelsPanel, manager.OnLevel3ButtonPressed, 3);
            LevelButton(levelsPanel, manager.OnLevel4ButtonPressed, 4);
            // locks[0] is named Lock1, so index i belongs to level i + 1. The whole array goes to
            // the manager as locks.
            var locks = new GameObject[4];
            for (int i = 0; i < locks.Length; i++) locks[i] = Picture("Lock" + (i + 1), levelsPanel, Sprite("Lock")).gameObject;
            Button("BackFromLevels", levelsPanel, manager.OnBackButtonPressed_FromLevels);

            GameObject videoPanel = UI("VideoPanel", canvas, false);
            // VerVideo sits on the video panel itself, and the play button calls its
            // BotonVerVideo.
            Button("PlayVideoButton", videoPanel, videoPanel.AddComponent<VerVideo>().BotonVerVideo);
            Picture("LoadingIcon", videoPanel, Sprite("Loading")).gameObject.AddComponent<RotateLoading>().speed = 0.5f;
            // Leaving the video panel reuses the handler that leaves rider selection.
            Button("BackFromVideo", videoPanel, manager.OnBackButtonPressed_FromRiderSelection);

            GameObject rateMePanel = UI("RateMePanel", canvas, false);
            RateMePanel rateMe = rateMePanel.AddComponent<RateMePanel>();
            var stars = new Image[5];
            for (int i = 0; i < stars.Length; i++)
            {
                // Copied once per pass, so star n's lambda reports n, from 1 to 5. A lambda that
                // read i would see the value left when the loop ends.
                int starNumber = i + 1;
                // Only each star button's Image is kept. RateMePanel receives the five as
                // starImages, in order, with the off and on sprites.
                stars[i] = Button("Star" + starNumber, rateMePanel, () => rateMe.OnStarButtonPressed(starNumber)).GetComponent<Image>();
            }
            rateMe.Set("starImages", stars).Set("disabledStar", Sprite("StarOff")).Set("enabledStar", Sprite("StarOn"));
            Button("RateButton", rateMePanel, rateMe.OnRateMeButtonPressed);
            Button("BackFromRateMe", rateMePanel, manager.OnBackButtonPressed_FromStars);

            // Runs last because every value comes from a local built above. Panels only reach the
            // manager through these calls.
            manager.Set("rider_Main", riderMain)
                .Set("rider_RiderSelection", riderSelection)
                .Set("rider_RiderSelection_Summer", riderSummer)
                .Set("rider_RiderSelection_Winter", riderWinter)
                .Set("motorbike_Main", motorbikeMain)
                .Set("motorBike_RiderSelection", motorbikeSelection)
                .Set("mainPanel", mainPanel)
                .Set("riderSelectionPanel", riderSelectionPanel)
                .Set("worldsPanel", worldsPanel)
                .Set("levelsPanel", levelsPanel)
                .Set("videoWatchPanel", videoPanel)
                .Set("rateMePanel", rateMePanel)
                .Set("soundButtonImage", soundButton.GetComponent<Image>())
                .Set("soundEnabledSprite", Sprite("SoundOn"))
                .Set("soundDisabledSprite", Sprite("SoundOff"))
                .Set("locks", locks);
        }

        /// <summary>A world button with its count of unlocked levels.</summary>
        private static void WorldButton(string world, GameObject parent, UnityEngine.Events.UnityAction onClick, int stage)
        {
            // The label is a child of the button, named after the world, for example ForestLevels.
            GameObject button = Button(world + "Button", parent, onClick).gameObject;
            Label(world + "Levels", button).gameObject.AddComponent<NivelesDesbloqueados>().indiceStages = stage;
        }

        /// <summary>A level button, its thumbnail greyed while locked, and its three helmets of the best count.</summary>
        private static void LevelButton(GameObject parent, UnityEngine.Events.UnityAction onClick, int level)
        {
            // For level 3 the objects are Level3Button, Level3Helmets and Level3Helmet1 to
            // Level3Helmet3. Every button gets the full four-photo colour and greyscale lists, and
            // indice says which level it shows.
            GameObject levelButton = Button("Level" + level + "Button", parent, onClick).gameObject;
            ImagenesNiveles thumbnail = levelButton.AddComponent<ImagenesNiveles>();
            thumbnail.indice = level;
            thumbnail.listaFotosNormales = new System.Collections.Generic.List<Sprite>(Sprites("LevelPhoto", 4));
            thumbnail.listaFotosBN = new System.Collections.Generic.List<Sprite>(Sprites("LevelPhotoBN", 4));
            GameObject helmets = UI("Level" + level + "Helmets", levelButton);
            ContadorCascosMenu counter = helmets.AddComponent<ContadorCascosMenu>();
            counter.nivel = level;
            // The three helmet pictures are built without a sprite. The counter is handed the grey
            // and red sprites to choose from for each.
            counter.casco1 = Picture("Level" + level + "Helmet1", helmets);
            counter.casco2 = Picture("Level" + level + "Helmet2", helmets);
            counter.casco3 = Picture("Level" + level + "Helmet3", helmets);
            counter.cascoGris = Sprite("HelmetGrey");
            counter.cascoRojo = Sprite("HelmetRed");
        }

        /// <summary>The money panel with its text.</summary>
        public static void MoneyPanel(GameObject parent)
        {
            GameObject panel = UI("MoneyPanel", parent);
            // textoDinero receives the label's GameObject, not its Text component.
            panel.AddComponent<PanelDinero>().textoDinero = Label("MoneyText", panel).gameObject;
        }

        /// <summary>The player's name field, saved when an edit ends.</summary>
        public static void NameInput(GameObject parent)
        {
            // Declared first so the lambda can capture the variable. A call made after the next
            // line finishes sees the added LectorNameScript. The typed text argument is ignored.
            LectorNameScript reader = null;
            reader = Input("NameInput", parent, text => reader.CambiarName()).gameObject.AddComponent<LectorNameScript>();
        }

        /// <summary>The rider selection panel: category and season buttons, nine cells with lock and price.</summary>
        public static RiderSelectionPanel RiderSelection(GameObject canvas, bool active)
        {
            // The main menu passes false and the shop passes true, so the shop shows this panel at
            // once.
            GameObject panelObject = UI("RiderSelectionPanel", canvas, active);
            RiderSelectionPanel panel = panelObject.AddComponent<RiderSelectionPanel>();

            Text header = Label("CategoryHeader", panelObject);
            Button helmet = Button("HelmetButton", panelObject, panel.OnCustomizableCategoryButtonPressed_Helmet);
            Button clothes = Button("SuitButton", panelObject, panel.OnCustomizableCategoryButtonPressed_Clothes);
            Button motorbike = Button("MotorbikeButton", panelObject, panel.OnCustomizableCategoryButtonPressed_Motorbike);
            GameObject seasons = UI("SeasonButtons", panelObject);
            Button summer = Button("SummerButton", seasons, panel.OnSummerButtonPressed);
            Button winter = Button("WinterButton", seasons, panel.OnWinterButtonPressed);

            // All five icon lists and the cell array have Prefabs.TextureCount entries, so icon
            // index i and cell i have the same length range.
            panel.Set("motorbikeIcons", new System.Collections.Generic.List<Sprite>(Sprites("MotorbikeIcon", Prefabs.TextureCount)))
                .Set("summerClothesIcons", new System.Collections.Generic.List<Sprite>(Sprites("SummerSuitIcon", Prefabs.TextureCount)))
                .Set("winterClothesIcons", new System.Collections.Generic.List<Sprite>(Sprites("WinterSuitIcon", Prefabs.TextureCount)))
                .Set("summerHelmetIcons", new System.Collections.Generic.List<Sprite>(Sprites("SummerHelmetIcon", Prefabs.TextureCount)))
                .Set("winterHelmetIcons", new System.Collections.Generic.List<Sprite>(Sprites("WinterHelmetIcon", Prefabs.TextureCount)))
                .Set("categoryHeader", header)
                .Set("helmetCategoryButtonImage", helmet.GetComponent<Image>())
                .Set("clothesCategoryButtonImage", clothes.GetComponent<Image>())
                .Set("motorbikeCategoryButtonImage", motorbike.GetComponent<Image>())
                .Set("disabledCategoryButtonSprite", Sprite("CategoryOff"))
                .Set("enabledCategoryButtonSprite", Sprite("CategoryOn"))
                .Set("seasonButtonsGroup", seasons)
                .Set("summerButton", summer)
                .Set("winterButton", winter)
                .Set("riderSelectionCells", Cells(panelObject, "Cell", Prefabs.TextureCount));
            // Returns the component so callers can reach its gameObject to add more buttons.
            return panel;
        }

        /// <summary>Cells named Cell0, Cell1, …, each with its icon, lock, and price group holding the price button and text.</summary>
        public static RiderSelectionCell[] Cells(GameObject parent, string name, int count)
        {
            // A count of zero gives an empty array. A negative count makes the array creation
            // throw OverflowException.
            var cells = new RiderSelectionCell[count];
            for (int i = 0; i < count; i++)
            {
                // The cell button gets no click handler here. For name "Cell" and i 2, the
                // children are Cell2PriceGroup, Cell2Icon and Cell2Lock, and the group holds
                // Cell2PriceButton and Cell2Price.
                Button button = Button(name + i, parent);
                GameObject priceGroup = UI(name + i + "PriceGroup", button.gameObject);
                cells[i] = button.gameObject.AddComponent<RiderSelectionCell>()
                    .Set("button", button)
                    .Set("icon", Picture(name + i + "Icon", button.gameObject))
                    .Set("lockImage", Picture(name + i + "Lock", button.gameObject, Sprite("Lock")).gameObject)
                    .Set("priceButton", Button(name + i + "PriceButton", priceGroup))
                    .Set("priceGroup", priceGroup)
                    .Set("priceText", Label(name + i + "Price", priceGroup));
            }
            return cells;
        }
    }
}
