/*
 * Drives the main menu scene end to end: each test calls Boot, then feeds Play scripted steps such
 * as "click X", "wait N", "type X text" and "show", and checks the result. The checks cover which
 * objects are active, the sprite names on images, the static status fields on MainMenuManager,
 * PlayerPrefs keys and the lines recorded in Log. Tests seed shared static state before a step
 * runs, such as Money.CurrentValue, ControlNiveles.CurrentChampionshipLevel or the unlock arrays.
 * TextureOf reads MaterialSet's private material arrays by reflection, so a test can compare the
 * texture actually applied with an entry of the Materials texture tables.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The main menu's jobs, played through the host's MainMenu scene.</summary>
    public class MenuTests : GameTest
    {
        /// <summary>
        /// Image state is told apart by sprite name, so tests compare the name rather than the
        /// sprite object.
        /// </summary>
        private static Sprite SpriteOf(string name) => Find<Image>(name).sprite;

        /// <summary>The texture on the first material of a set's group (MaterialSet keeps its groups private).</summary>
        internal static Texture TextureOf(MaterialSet set, string group)
            => ((Material[])typeof(MaterialSet).GetField(group, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(set))[0].mainTexture;

        [Fact]
        public void QuickRaceAndChampionshipSetTheModeResetTheGearAndOpenRiderSelection()
        {
            Boot();
            // Puts a non-default summer helmet on first, so the check below can see Quick Race put
            // it back to texture 0.
            Materials.PlayerMaterials.SetSummerHelmet(Materials.summerRiderTextures[4]);
            string quick = Play("click QuickRaceButton");
            Assert.Contains("Title: Quick Race", quick);
            Assert.Equal("Quick", MainMenuManager.RaceStatus);
            Assert.True(Active("RiderSelectionPanel") && Active("RiderSelectionModel") && !Active("MainPanel") && !Active("RiderMain"));
            Assert.Same(Materials.summerRiderTextures[0], TextureOf(Materials.PlayerMaterials, "regularRiderHelmetMaterials"));
            // Exactly one interstitial after the first race-mode click.
            Assert.Single(Log, line => line.StartsWith("AdMob shows interstitial"));

            // The returned screen text passes through the garage title before showing the
            // Championship title.
            string championship = Play("click BackFromRiderSelection", "click ChampionshipButton");
            Assert.Contains("Title: garage", championship);
            Assert.Contains("Title: Championship", championship);
            Assert.Equal("Championship", MainMenuManager.RaceStatus);
            // Re-entering Championship right away adds no second interstitial, so the count stays
            // at one.
            Assert.Single(Log, line => line.StartsWith("AdMob shows interstitial"));

            // After 121 seconds of waiting, the same click does show another ad, so the count
            // becomes two.
            Play("click BackFromRiderSelection", "wait 121", "click ChampionshipButton");
            Assert.Equal(2, Log.Count(line => line.StartsWith("AdMob shows interstitial")));
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void ContinueOpensTheWorldsOrTheChampionshipLevelAndRerollsTheFoes()
        {
            Boot();
            Play("click QuickRaceButton", "click ContinueButton");
            Assert.True(Active("WorldsPanel") && !Active("RiderSelectionPanel") && !Active("RiderSelectionModel"));
            // Skip(1) leaves out texture 0, the player's default, so these checks show the foes
            // were given a different texture.
            Texture foeBike = TextureOf(Materials.FoeMaterials, "motorbikeMaterials");
            Assert.Contains(foeBike, Materials.motorbikeTextures.Skip(1));
            Assert.Contains(TextureOf(Materials.LevelFourFoeMaterials, "snowRiderHelmetMaterials"), Materials.winterRiderTextures.Skip(1));

            // Level 5 is four forest levels plus one port level, so Continue in Championship mode
            // loads the next one, Puerto2.
            ControlNiveles.CurrentChampionshipLevel = 5;
            Play("click BackFromWorlds", "click BackFromRiderSelection", "click ChampionshipButton", "click ContinueButton");
            Assert.Equal("Puerto2", ActiveScene);
        }

        [Fact]
        public void WorldButtonsOpenTheLevelsWithLocksThumbnailsAndHelmetsFromProgress()
        {
            Boot();
            ControlNiveles.CurrentChampionshipLevel = 5;
            // The port world's first level records two helmets earned, which the helmet sprites
            // below reflect.
            PlayerPrefs.SetInt("Puerto1cascos", 2);
            string worlds = Play("click QuickRaceButton", "click ContinueButton", "show");
            // With level 5, the whole forest world and the first two port levels count as open;
            // desert and snow show none.
            Assert.Contains("ForestLevels: 4/4", worlds);
            Assert.Contains("PortLevels: 2/4", worlds);
            Assert.Contains("DesertLevels: 0/4", worlds);
            Assert.Contains("SnowLevels: 0/4", worlds);

            Play("click PortButton");
            Assert.Equal("Puerto", MainMenuManager.WorldStatus);
            // Only levels 1 and 2 are open, so only Lock3 and Lock4 show.
            Assert.Equal(new[] { false, false, true, true }, new[] { "Lock1", "Lock2", "Lock3", "Lock4" }.Select(Active));
            Assert.Equal("LevelPhoto1", SpriteOf("Level2Button").name);
            // An open level gets a colour photo and a locked one gets the BN photo.
            Assert.Equal("LevelPhotoBN1", SpriteOf("Level3Button").name);
            // Level 1 has two red helmets out of three from the saved count of 2; level 2 has
            // nothing saved, so all its helmets stay grey.
            Assert.Equal(new[] { "HelmetRed", "HelmetRed", "HelmetGrey", "HelmetGrey" },
                new[] { "Level1Helmet1", "Level1Helmet2", "Level1Helmet3", "Level2Helmet1" }.Select(n => SpriteOf(n).name));

            // Clicking a locked level loads nothing, so the MainMenu scene stays active.
            Play("click Level3Button");
            Assert.Equal("MainMenu", ActiveScene);
            Play("click Level2Button");
            Assert.Equal("Puerto2", ActiveScene);
        }

        [Fact]
        public void BackButtonsReturnPanelByPanel()
        {
            Boot();
            Play("click QuickRaceButton", "click ContinueButton", "click ForestButton", "click BackFromLevels");
            Assert.True(Active("WorldsPanel") && !Active("LevelsPanel"));
            // Leaving the levels panel clears the chosen world.
            Assert.Equal("", MainMenuManager.WorldStatus);
            Play("click BackFromWorlds");
            Assert.True(Active("RiderSelectionPanel") && Active("RiderSelectionModel") && !Active("WorldsPanel"));
            Play("click BackFromRiderSelection");
            Assert.True(Active("MainPanel") && Active("RiderMain") && Active("MotorbikeMain") && !Active("RiderSelectionPanel"));
            // Going back to the main panel clears the race mode as well.
            Assert.Equal("", MainMenuManager.RaceStatus);
            Play("click WatchVideoButton", "click BackFromVideo");
            Assert.True(Active("MainPanel") && !Active("VideoPanel"));
        }

        [Fact]
        public void SeasonSoundLeaderboardsAndAchievementsButtons()
        {
            Boot();
            Play("click QuickRaceButton");
            // Turning to winter puts the winter gear back to its first texture and keeps the summer gear.
            Materials.PlayerMaterials.SetSummerHelmet(Materials.summerRiderTextures[4]);
            Materials.PlayerMaterials.SetWinterHelmet(Materials.winterRiderTextures[3]);
            Play("click SeasonButton");
            // The season toggle switches RiderStatus between pilotoML for winter and pilotoMC for
            // summer, along with the rider model shown.
            Assert.Equal("pilotoML", MainMenuManager.RiderStatus);
            Assert.True(Active("RiderWinter") && !Active("RiderSummer"));
            Assert.Same(Materials.winterRiderTextures[0], TextureOf(Materials.PlayerMaterials, "snowRiderHelmetMaterials"));
            Assert.Same(Materials.summerRiderTextures[4], TextureOf(Materials.PlayerMaterials, "regularRiderHelmetMaterials"));
            Play("click SeasonButton");
            Assert.Equal("pilotoMC", MainMenuManager.RiderStatus);
            Assert.True(Active("RiderSummer") && !Active("RiderWinter"));

            Play("click BackFromRiderSelection", "click SoundButton");
            // Sound is a toggle: the first click sets the listener volume to 0 and shows SoundOff,
            // the second sets it back to 1.
            Assert.Equal(0f, AudioListener.volume);
            Assert.Equal("SoundOff", SpriteOf("SoundButton").name);
            Play("click SoundButton");
            Assert.Equal(1f, AudioListener.volume);
            Assert.Equal("SoundOn", SpriteOf("SoundButton").name);

            Play("click LeaderboardsButton", "click AchievementsButton");
            Assert.Contains("Play Games shows the leaderboards screen", Log);
            Assert.Contains("Play Games shows the achievements screen", Log);
        }

        [Fact]
        public void RatePromptAppearsAfter90SecondsAndRatesOnlyWithFourStars()
        {
            Boot();
            // Before 90 seconds have passed, coming back from the shop leaves the main panel in
            // place with no rate prompt.
            Play("click ShopButton", "click BackButton", "wait 0.1");
            Assert.True(Active("MainPanel") && !Active("RateMePanel"));
            Play("wait 90", "click ShopButton", "click BackButton", "wait 0.1");
            // After 90 seconds, the same round trip swaps the main panel and rider for the rate
            // prompt.
            Assert.True(Active("RateMePanel") && !Active("MainPanel") && !Active("RiderMain"));

            Play("click Star3", "click RateButton");
            // Clicking star 3 lights stars 1 to 3 and leaves 4 and 5 off; Rate with fewer than
            // four stars opens nothing and saves nothing.
            Assert.Equal(new[] { "StarOn", "StarOn", "StarOn", "StarOff", "StarOff" }, Enumerable.Range(1, 5).Select(i => SpriteOf("Star" + i).name));
            Assert.DoesNotContain(Log, line => line.StartsWith("OpenURL"));
            Assert.Equal(0, PlayerPrefs.GetInt("GAMEWASRATED", 0));

            // Four stars are enough: Rate opens the store page and stores GAMEWASRATED as 1.
            Play("click Star4", "click RateButton");
            Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.example.trialrace", Log);
            Assert.Equal(1, PlayerPrefs.GetInt("GAMEWASRATED", 0));
            Play("click BackFromRateMe");
            Assert.True(Active("MainPanel") && !Active("RateMePanel"));
            Play("click ShopButton", "click BackButton", "wait 0.1");
            // Once GAMEWASRATED is saved, the prompt no longer appears after the shop round trip.
            Assert.False(Active("RateMePanel"));
        }

        [Fact]
        public void FinishedMoneyVideoAddsHundred()
        {
            Boot();
            Money.CurrentValue = 500;
            string screen = Play("click WatchVideoButton", "click PlayVideoButton");
            // A finished video adds 100: 500 becomes 600, both in the text and in
            // Money.CurrentValue.
            Assert.Contains("MoneyText: 600", screen);
            Assert.Equal(600, Money.CurrentValue);

            // A money panel shown again shows what changed while it was hidden.
            GameObject panel = GameObject.Find("MoneyPanel");
            // Money changes while the panel is hidden; re-activating it must refresh the text from
            // the current value.
            panel.SetActive(false);
            Money.CurrentValue = 700;
            panel.SetActive(true);
            Assert.Equal("700", Text("MoneyText"));
        }

        [Fact]
        public void PlayerNameIsShownAndSaved()
        {
            Boot();
            // With no name saved, the input shows the placeholder "Your name".
            Assert.Contains("NameInput: Your name", Play("show"));
            Play("type NameInput Ana");
            Assert.Equal("Ana", NameScript.namePlayer);
            // The typed name lives in NameScript.namePlayer and is shown again after leaving the
            // menu and coming back.
            Play("click ShopButton", "click BackButton", "wait 0.1");
            Assert.Contains("NameInput: Ana", Play("show"));
        }

        [Fact]
        public void VersionSpinnerPulseKeptObjectAndPrefsWipe()
        {
            Boot();
            Assert.Contains("VersionText: v. 1.0", Play("show"));
            Play("click WatchVideoButton", "wait 1");
            // 250 degrees a second, for the frame after the click and one second.
            Assert.Equal(250f * 61 * Engine.FrameTime, GameObject.Find("LoadingIcon").transform.eulerAngles.z, 1);

            Play("click BackFromVideo", "click ShopButton");
            // The Music object stays active while the shop is open.
            Assert.True(Active("Music"));
            Play("click BackButton");
            Transform plus = GameObject.Find("Plus").transform;
            int pulses = 0;
            bool pulsing = false;
            // A pulse is counted at each frame where the scale leaves 1 after being at 1: 300
            // frames hold two pulses, and the scale ends back at 1.
            for (int frame = 0; frame < 300; frame++)
            {
                Engine.Frame();
                bool scaled = plus.localScale.x != 1f;
                if (scaled && !pulsing) pulses++;
                pulsing = scaled;
            }
            Assert.Equal(2, pulses);
            Assert.Equal(1f, plus.localScale.x);

            // Hidden and shown again mid-pulse, it keeps one loop at its own size.
            while (plus.localScale.x < 1.15f) Engine.Frame();
            Play("click QuickRaceButton", "click BackFromRiderSelection");
            float most = 0;
            // Over five seconds the peak stays between 1.19 and about 1.2, so showing the panel
            // again did not start a second loop or grow the scale beyond one pulse.
            Engine.Run(5, () => most = System.Math.Max(most, plus.localScale.x));
            Assert.InRange(most, 1.19f, 1.2001f);

            // Sets money so the "money" key holds a value before the wipe.
            Money.CurrentValue = 5;
            SceneManager.LoadScene("MainMenu");
            // The wipe is triggered by setting the flag on the freshly loaded scene's DeletePP;
            // the wait gives it a frame to clear the prefs.
            Object.FindObjectOfType<DeletePP>().delete = true;
            Play("wait 0.1");
            Assert.False(PlayerPrefs.HasKey("money"));
        }

        [Fact]
        public void RiderSelectionRefreshesByCategoryAndSeasonAndSelectsUnlockedItems()
        {
            Boot();
            // Unlocks winter helmet 2 only, so cell 2 is free and cell 3 still shows its price and
            // lock.
            Unlockables.unlockedWinterHelmets[2] = 1;
            string screen = Play("click QuickRaceButton", "click WinterButton", "show");
            Assert.Contains("CategoryHeader: Helmet", screen);
            Assert.Contains("Cell3Price: 600", screen);
            Assert.DoesNotContain("Cell2Price", screen);
            Assert.Equal("WinterHelmetIcon3", SpriteOf("Cell3Icon").name);
            Assert.True(Active("Cell3Lock") && !Active("Cell2Lock"));
            Assert.Contains("Cell3 is not interactable", Play("click Cell3"));
            // The selected season's own button is not interactable while that season is shown.
            Assert.Contains("WinterButton is not interactable", Play("click WinterButton"));
            Play("click Cell2");
            // Clicking an unlocked cell applies its winter helmet texture to the player at once.
            Assert.Same(Materials.winterRiderTextures[2], TextureOf(Materials.PlayerMaterials, "snowRiderHelmetMaterials"));

            screen = Play("click SuitButton", "show");
            Assert.Contains("CategoryHeader: Suit", screen);
            Assert.Contains("Cell2Price: 400", screen);
            // The selected category shows CategoryOn and the others show CategoryOff; the suit
            // prices replace the helmet prices in the same cells.
            Assert.Equal("CategoryOn", SpriteOf("SuitButton").name);
            Assert.Equal("CategoryOff", SpriteOf("HelmetButton").name);

            screen = Play("click MotorbikeButton", "click Cell0", "show");
            Assert.Contains("CategoryHeader: Motorbike", screen);
            // The motorbike category shows the bike model in place of the rider and hides the
            // season buttons, as bikes have no season.
            Assert.True(Active("MotorbikeSelectionModel") && !Active("SeasonButtons") && !Active("RiderWinter"));
            Assert.Same(Materials.motorbikeTextures[0], TextureOf(Materials.PlayerMaterials, "motorbikeMaterials"));
        }
    }
}
