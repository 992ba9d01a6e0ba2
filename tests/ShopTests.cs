/*
 * Drives the Shop scene, the garage scene "menu" and a restart through the host's commands. The
 * tests check money, the Unlockables arrays and their PlayerPrefs string, and which objects are
 * active. Prices are shown by the money each click removes. Purchases that cost more than what is
 * left must change neither the money nor the unlocks. The restart test resets the engine and host
 * and clears an in-memory unlock before booting again. What comes back after that must have come
 * from stored progress.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using WelbeVo;
using Xunit;

namespace Game.Tests
{
    /// <summary>The Shop scene, the older garage scene "menu", and progress kept over a restart.</summary>
    public class ShopTests : GameTest
    {
        /// <summary>Opens the garage scene (nothing in the game loads it but its own home button) with summer chosen.</summary>
        private void OpenGarage(int money)
        {
            Boot();
            // Season and money are set before loading, so the scene sees them when it starts. The
            // short wait lets its first frame run.
            ControlTraje.CurrentSeason = Season.Summer;
            Money.CurrentValue = money;
            SceneManager.LoadScene("menu");
            Play("wait 0.1");
        }

        [Fact]
        public void ShopBuysLockedItemsWithEnoughMoneySelectsAndGoesBack()
        {
            Boot();
            Money.CurrentValue = 1000;
            string screen = Play("click ShopButton", "wait 0.1", "show");
            Assert.Contains("MoneyText: 1000", screen);
            Assert.Contains("Cell3Price: 600", screen);

            // 1000 minus the 600 price leaves 400, and the cell's price label disappears.
            screen = Play("click Cell3PriceButton", "show");
            Assert.Contains("MoneyText: 400", screen);
            Assert.DoesNotContain("Cell3Price", screen);
            Assert.False(Active("Cell3Lock"));
            Assert.Equal(1, Unlockables.unlockedSummerHelmets[3]);
            // Index 3 is set next to index 0, which was already unlocked.
            Assert.Equal("1,0,0,1,0,0,0,0,0", PlayerPrefs.GetString("unlockedSummerHelmets"));
            Play("click Cell3");
            Assert.Same(Materials.summerRiderTextures[3], MenuTests.TextureOf(Materials.PlayerMaterials, "regularRiderHelmetMaterials"));

            // Cell 4 costs more than the 400 left: 800, as shown after the restart.
            Play("click Cell4PriceButton");
            // Invoked directly because the bought cell's price group is inactive. transform.Find
            // still reaches inactive children. A second purchase must neither charge nor change
            // the unlocks.
            GameObject.Find("Cell3").transform.Find("Cell3PriceGroup").Find("Cell3PriceButton").GetComponent<Button>().onClick.Invoke();
            Assert.Equal(400, Money.CurrentValue);
            Assert.Equal(new[] { 1, 0, 0, 1, 0, 0, 0, 0, 0 }, Unlockables.unlockedSummerHelmets);

            // Motorbike 1 costs 200, taking money from 400 to 200.
            Play("click MotorbikeButton", "click Cell1PriceButton");
            Assert.True(Active("Motorbike") && !Active("RiderSummer"));
            Assert.Equal(200, Money.CurrentValue);
            Assert.Equal(1, Unlockables.unlockedMotorbikes[1]);

            Play("click BackButton");
            Assert.Equal("MainMenu", ActiveScene);
        }

        [Fact]
        public void GarageSlotsPreviewOnlyUnlockedItemsAndBuyForTheChosenRider()
        {
            OpenGarage(1000);
            ControlTraje traje = Object.FindObjectOfType<ControlTraje>();
            Assert.Contains("PanelTitle: helmet", Play("show"));
            Assert.True(Active("Slot2Lock") && !Active("Slot0Lock") && Active("Slot2HelmetMC"));

            // A locked slot previews nothing new: the helmet keeps texture 0.
            Play("click Slot2Preview");
            Assert.Equal("GarageCascoMC0", traje.materialCascoPilotoMC.mainTexture.name);
            // The purchase costs 400 (1000 to 600), and the preview then shows helmet 2.
            Play("click Slot2Buy", "click Slot2Preview");
            Assert.Equal(600, Money.CurrentValue);
            Assert.Equal(1, Unlockables.unlockedSummerHelmets[2]);
            Assert.False(Active("Slot2Lock"));
            Assert.Equal("GarageCascoMC2", traje.materialCascoPilotoMC.mainTexture.name);
            // The selected slot is tinted full white and the others grey.
            Assert.Equal(new Color32(255, 255, 255, 255), (Color32)GameObject.Find("Slot2Preview").GetComponent<Image>().color);
            Assert.Equal(new Color32(161, 161, 161, 255), (Color32)GameObject.Find("Slot0Preview").GetComponent<Image>().color);
            // Slot 5 is not bought with 600 left, so the money and the lock stay.
            Play("click Slot5Buy");
            Assert.Equal(600, Money.CurrentValue);
            Assert.True(Active("Slot5Lock"));

            // The cloud button switches to the long-sleeve rider, whose slot 2 is still locked
            // because locks are per rider.
            Play("click CloudButton");
            Assert.Equal("pilotoML", MainMenuManager.RiderStatus);
            Assert.True(Active("PilotoMangaLarga") && !Active("PilotoMangaCorta") && Active("Slot2Lock") && Active("Slot2HelmetML"));
            Assert.Contains("PanelTitle: suit", Play("click SuitButton"));
            // Suit 1 costs 200 (600 to 400) and unlocks only the summer entry.
            Play("click Slot1Buy");
            Assert.Equal(1, Unlockables.unlockedSummerClothes[1]);
            Assert.Equal(0, Unlockables.unlockedWinterClothes[1]);
            Assert.Equal(400, Money.CurrentValue);

            Assert.Contains("PanelTitle: motorbike", Play("click MotorbikeButton"));
            Assert.True(Active("Moto") && !Active("RiderButtons") && Active("Slot1Moto") && Active("Slot1Lock"));

            // Closed in winter and opened again, the selection is back in summer and the winter button turns the rider.
            Play("click VideoButton", "click HomeButton");
            Assert.Equal(Season.Summer, ControlTraje.CurrentSeason);
            Play("click CloudButton");
            Assert.Equal("pilotoML", MainMenuManager.RiderStatus);
            Assert.True(traje.pilotoMangaLarga.activeSelf && !traje.pilotoMangaCorta.activeSelf);
        }

        [Fact]
        public void GarageRiderToggleShowsLocksAndPricesAndBuysBikesSuitsAndHelmets()
        {
            OpenGarage(1000);
            string screen = Play("show");
            Assert.DoesNotContain("HelmetPrice", screen);
            Assert.False(Active("HeadLock"));

            screen = Play("click RiderToggle", "show");
            Assert.Equal("pilotoML", MainMenuManager.RiderStatus);
            Assert.Contains("HelmetPrice: 200", screen);
            Assert.Contains("SuitPrice: 400", screen);
            Assert.True(Active("HeadLock") && Active("BodyLock"));

            // BuyMoto takes 600 (1000 to 400) and BuyHelmet 200 (to 200). The suit costs 400, so
            // it is not bought and BodyLock stays.
            Play("click BuyMoto", "click BuyHelmet", "click BuySuit");
            Assert.Equal(1, Unlockables.unlockedMotorbikes[3]);
            Assert.Equal(1, Unlockables.unlockedWinterHelmets[1]);
            Assert.Equal(0, Unlockables.unlockedSummerClothes[2]);
            Assert.Equal(200, Money.CurrentValue);
            Assert.True(!Active("HeadLock") && Active("BodyLock"));

            screen = Play("click RiderToggle", "show");
            Assert.Equal("pilotoMC", MainMenuManager.RiderStatus);
            Assert.Contains("HelmetPrice: 200", screen);
            // Exactly 400 buys the short-sleeve rider's suit and leaves 0, which shows that the
            // check allows money equal to the price.
            Money.CurrentValue = 400;
            Play("click BuySuit");
            Assert.Equal(1, Unlockables.unlockedWinterClothes[2]);
            Assert.Equal(0, Money.CurrentValue);

            Play("click BackButton");
            Assert.Equal("MainMenu", ActiveScene);
        }

        [Fact]
        public void GarageTitlePanelShowsThePlusOpensTheVideoAndAShopMoneyVideoPays()
        {
            // With 100 the Plus is shown.
            OpenGarage(100);
            Assert.True(Active("Plus"));
            Play("click VideoButton");
            Assert.True(Active("VideoPanel") && !Active("SelectionPanel") && !Active("Piloto") && !Active("Moto"));
            // Watching a video pays 100, taking 100 to 200.
            Assert.Contains("MoneyText: 200", Play("click WatchButton"));
            Assert.True(Active("SelectionPanel") && !Active("VideoPanel"));

            // The reference is kept to show that after reloading, TitlePanel is a new object. The
            // destroyed old one compares equal to null.
            GameObject title = GameObject.Find("TitlePanel");
            // With ads disabled, the reloaded title panel no longer shows the Plus.
            PriledexUnit.Ads.DisableAds();
            Play("click HomeButton", "wait 0.1");
            Assert.Equal("menu", ActiveScene);
            Assert.True(title == null && Active("TitlePanel") && Active("Piloto"));
            Assert.False(Active("Plus"));
        }

        [Fact]
        public void MoneyUnlocksAndNameSurviveARestart()
        {
            Boot();
            Money.CurrentValue = 1000;
            // Cell 3 costs 600 (1000 to 400) and the video adds 100, making 500.
            Play("type NameInput Ana", "click ShopButton", "click Cell3PriceButton", "click BackButton", "click WatchVideoButton", "click PlayVideoButton");
            Assert.Equal(500, Money.CurrentValue);

            Engine.Reset();
            global::Host.Game.Setup();
            // Clearing the in-memory unlock means the Cell 3 check below passes only if the unlock
            // is read back from stored progress.
            Unlockables.unlockedSummerHelmets[3] = 0;
            Boot();
            string screen = Play("wait 0.1", "show");
            Assert.Contains("MoneyText: 500", screen);
            Assert.Contains("NameInput: Ana", screen);
            screen = Play("click ShopButton", "show");
            Assert.DoesNotContain("Cell3Price", screen);
            Assert.Contains("Cell4Price: 800", screen);
        }
    }
}
