using UnityEngine;
using UnityEngine.UI;
using static Host.Kit;

namespace Host
{
    /// <summary>
    /// The main menu: the rider and bike models, the main, rider selection, worlds, levels, video and rate panels,
    /// and the MainMenuManager that switches between them.
    /// </summary>
    public static class MainMenuScene
    {
        public static void Build()
        {
            GameObject riderMain = Obj("RiderMain");
            GameObject motorbikeMain = Obj("MotorbikeMain");
            GameObject riderSelection = Obj("RiderSelectionModel", null, false);
            GameObject riderSummer = Obj("RiderSummer", riderSelection);
            GameObject riderWinter = Obj("RiderWinter", riderSelection, false);
            GameObject motorbikeSelection = Obj("MotorbikeSelectionModel", null, false);

            MainMenuManager manager = Obj("MainMenuManager").AddComponent<MainMenuManager>();
            GameObject canvas = UI("Canvas");

            GameObject mainPanel = UI("MainPanel", canvas);
            Button("QuickRaceButton", mainPanel, manager.OnQuickRaceButtonPressed);
            Button("ChampionshipButton", mainPanel, manager.OnChampionshipButtonPressed);
            Button("ShopButton", mainPanel, manager.OnShopButtonPressed);
            Button("WatchVideoButton", mainPanel, manager.OnWatchVideoButtonPressed);
            Button("LeaderboardsButton", mainPanel, manager.ShowLeaderboards);
            Button("AchievementsButton", mainPanel, manager.ShowAchievements);
            Button soundButton = Button("SoundButton", mainPanel, manager.OnSoundButtonPressed);

            RiderSelectionPanel riderSelectionPanel = RiderSelection(canvas, manager);

            GameObject worldsPanel = UI("WorldsPanel", canvas, false);
            Button("ForestButton", worldsPanel, manager.OnWorldButtonPressed_Forest);
            Button("PortButton", worldsPanel, manager.OnWorldButtonPressed_Port);
            Button("DesertButton", worldsPanel, manager.OnWorldButtonPressed_Desert);
            Button("SnowButton", worldsPanel, manager.OnWorldButtonPressed_Snow);
            Button("BackFromWorlds", worldsPanel, manager.OnBackButtonPressed_FromWorlds);

            GameObject levelsPanel = UI("LevelsPanel", canvas, false);
            Button("Level1Button", levelsPanel, manager.OnLevel1ButtonPressed);
            Button("Level2Button", levelsPanel, manager.OnLevel2ButtonPressed);
            Button("Level3Button", levelsPanel, manager.OnLevel3ButtonPressed);
            Button("Level4Button", levelsPanel, manager.OnLevel4ButtonPressed);
            var locks = new GameObject[4];
            for (int i = 0; i < locks.Length; i++) locks[i] = Picture("Lock" + (i + 1), levelsPanel, Sprite("Lock")).gameObject;
            Button("BackFromLevels", levelsPanel, manager.OnBackButtonPressed_FromLevels);

            GameObject videoPanel = UI("VideoPanel", canvas, false);
            Button("BackFromVideo", videoPanel, manager.OnBackButtonPressed_FromRiderSelection);

            GameObject rateMePanel = UI("RateMePanel", canvas, false);
            Button("BackFromRateMe", rateMePanel, manager.OnBackButtonPressed_FromStars);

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

        /// <summary>The rider selection panel: category and season buttons, nine cells with lock and price, continue and back.</summary>
        private static RiderSelectionPanel RiderSelection(GameObject canvas, MainMenuManager manager)
        {
            GameObject panelObject = UI("RiderSelectionPanel", canvas, false);
            RiderSelectionPanel panel = panelObject.AddComponent<RiderSelectionPanel>();

            Text header = Label("CategoryHeader", panelObject);
            Button helmet = Button("HelmetButton", panelObject, panel.OnCustomizableCategoryButtonPressed_Helmet);
            Button clothes = Button("SuitButton", panelObject, panel.OnCustomizableCategoryButtonPressed_Clothes);
            Button motorbike = Button("MotorbikeButton", panelObject, panel.OnCustomizableCategoryButtonPressed_Motorbike);
            GameObject seasons = UI("SeasonButtons", panelObject);
            Button summer = Button("SummerButton", seasons, panel.OnSummerButtonPressed);
            Button winter = Button("WinterButton", seasons, panel.OnWinterButtonPressed);
            Button("SeasonButton", panelObject, manager.OnSeasonButtonPressed);
            Button("ContinueButton", panelObject, manager.OnContinueButtonPressed_FromRiderSelection);
            Button("BackFromRiderSelection", panelObject, manager.OnBackButtonPressed_FromRiderSelection);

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
            return panel;
        }

        /// <summary>Cells named Cell0, Cell1, …, each with its icon, lock, and price group holding the price button and text.</summary>
        public static RiderSelectionCell[] Cells(GameObject parent, string name, int count)
        {
            var cells = new RiderSelectionCell[count];
            for (int i = 0; i < count; i++)
            {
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
