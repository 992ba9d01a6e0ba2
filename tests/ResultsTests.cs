using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The finish screens in the host's level scenes: FinishPopup (levels 1-3), FinishPopupLevel4 and the
    /// MenuFinishScriptNivel4 table (level 4). Each race starts at the countdown's GO.
    /// </summary>
    public class ResultsTests : GameTest
    {
        /// <summary>A trick in the air: 150 points and one trick when it ends.</summary>
        private static readonly string[] Trick = { "move Motorcycle 10 5 0", "wait 0.1", "key E down", "wait 0.1", "key E up", "wait 1.1" };

        /// <summary>Loads a level (booting first when the game is not up) at championship progress level, and waits for GO.</summary>
        private void Race(string level, int progress)
        {
            if (ActiveScene == string.Empty) Boot();
            SceneManager.LoadScene(level);
            ControlNiveles.CurrentChampionshipLevel = progress;
            Play("wait 5");
        }

        private static float Scale(string name) => GameObject.Find(name).transform.localScale.x;

        [Fact]
        public void TwoRiderPopupRanksByTimeKeepsTheAiTimeLiveAndAdvancesOnlyOnAWinOfTheCurrentLevel()
        {
            Race("Forest1", 0);
            Play(Trick);
            Play("move Motorcycle 200 1 0", "wait 0.5");
            Assert.Equal("You win!", Text("RaceResultText"));
            Assert.Equal(NameScript.namePlayer, Text("UpperEntryName"));
            Assert.InRange(FinishPopup.playerRaceTime, 2.2f, 2.4f);
            Assert.Matches(@"^00:02:[23]\d$", Text("UpperEntryTime"));
            Assert.Equal("150", Text("UpperEntryPoints"));
            Assert.Equal("+1", Text("UpperEntryTricks"));
            Assert.Equal("CPU", Text("LowerEntryName"));
            Assert.Equal("+0", Text("LowerEntryTricks"));
            Assert.Equal(1, ControlNiveles.CurrentChampionshipLevel);

            // The AI's time follows the clock until it finishes, then stays.
            string live = Text("LowerEntryTime");
            Play("wait 1");
            Assert.NotEqual(live, Text("LowerEntryTime"));
            Play("move MotoIA 200 1 3", "wait 0.1");
            string final = Text("LowerEntryTime");
            Play("wait 1");
            Assert.Equal(final, Text("LowerEntryTime"));
            Assert.Equal(1, ControlNiveles.CurrentChampionshipLevel);

            // A win of a level behind the championship's keeps the progress, and so does a loss.
            Race("Forest1", 1);
            Play("move Motorcycle 200 1 0", "wait 0.5");
            Assert.Equal("You win!", Text("RaceResultText"));
            Race("Forest2", 1);
            Play("move MotoIA 200 1 3", "wait 0.5", "move Motorcycle 200 1 0", "wait 0.5");
            Assert.Equal("You lose!", Text("RaceResultText"));
            Assert.Equal(NameScript.namePlayer, Text("LowerEntryName"));
            Assert.Equal("CPU", Text("UpperEntryName"));
            Assert.Equal(1, ControlNiveles.CurrentChampionshipLevel);
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void ThreeRiderPopupRanksIntoItsEntriesThroughTheHost()
        {
            Race("Forest4", 3);
            Play(Trick);
            Play("move Motorcycle 200 1 0", "wait 0.5");
            Assert.Equal("You win!", Text("RaceResultText"));
            Assert.Equal(NameScript.namePlayer, Text("Entry1Name"));
            Assert.Equal("150", Text("Entry1Points"));
            Assert.Equal("+1", Text("Entry1Tricks"));
            // Both rivals still race on the same clock time: CPU goes second, CPU 2 third.
            Assert.Equal("CPU", Text("Entry2Name"));
            Assert.Equal("CPU 2", Text("Entry3Name"));
            Assert.Equal(4, ControlNiveles.CurrentChampionshipLevel);

            // The second rival to finish keeps its time in the second entry; the last one's stays live.
            Play("move MotoIA2 200 1 -3", "wait 0.5");
            Assert.Equal("CPU 2", Text("Entry2Name"));
            Assert.Equal("CPU", Text("Entry3Name"));
            string second = Text("Entry2Time"), live = Text("Entry3Time");
            Play("wait 1");
            Assert.Equal(second, Text("Entry2Time"));
            Assert.NotEqual(live, Text("Entry3Time"));

            // A race lost to CPU 2, ahead of CPU, shown through the host; the championship stays.
            Race("Forest4", 3);
            string screen = Play("move MotoIA2 200 1 -3", "wait 1", "move Motorcycle 200 1 0", "wait 1", "move MotoIA 200 1 3", "wait 0.5", "show");
            Assert.Contains("RaceResultText: You lose!", screen);
            Assert.Contains("Entry1Name: CPU 2", screen);
            Assert.Contains("Entry2Name: " + NameScript.namePlayer, screen);
            Assert.Contains("Entry2Tricks: +0", screen);
            Assert.Contains("Entry3Name: CPU", screen);
            Assert.Equal(3, ControlNiveles.CurrentChampionshipLevel);
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void LevelFourTableRanksPulsesTheAdjustedTimesRowAndHidesTheScorePanelWhenAllFinished()
        {
            // At a fresh start no rival time is kept yet: the table takes the rivals' live times.
            Race("Forest4", 3);
            MenuFinishScriptNivel4.tiempoCPU = MenuFinishScriptNivel4.tiempoCPU2 = 0;
            Play("move Motorcycle 200 1 0", "wait 0.9");
            Assert.Equal("you win", Text("TextoWinOrLose"));
            Assert.Equal(NameScript.namePlayer, Text("NameArriba"));
            Assert.NotEqual(1, Scale("TiempoArriba"));
            Assert.Equal(1, Scale("TiempoAbajo"));
            Assert.Equal(1, Scale("TiempoAbajoDelTodo"));
            Assert.Equal(4, ControlNiveles.CurrentChampionshipLevel);

            Play("move MotoIA 200 1 3", "wait 0.5");
            Assert.NotNull(GameObject.Find("PanelScore"));
            Play("move MotoIA2 200 1 -3", "wait 0.5");
            Assert.Null(GameObject.Find("PanelScore"));
            Assert.Equal("cpu", Text("NameAbajo"));
            Assert.Equal("cpu2", Text("NameAbajoDelTodo"));
            Assert.Equal("+0", Text("AcrobaciasAbajo"));

            // Behind CPU 2 by less than a trick's 5 seconds: the table ranks and advances the player on the
            // adjusted time, while the popup says the raw race is lost.
            Race("Forest4", 3);
            Play("wait 4", "move MotoIA2 200 1 -3", "wait 0.1");
            Play(Trick);
            Play("move Motorcycle 200 1 0", "wait 0.9");
            float adjusted = FinishPopupLevel4.playerRaceTime - 5;
            Assert.Equal(adjusted, MenuFinishScriptNivel4.tiempoJugador);
            Assert.Equal("You lose!", Text("RaceResultText"));
            Assert.Equal("you win", Text("TextoWinOrLose"));
            Assert.Equal(string.Format("00:{0:00}:{1:00}", (int)adjusted, (int)(adjusted * 100 % 100)), Text("TiempoArriba"));
            Assert.Equal("+1", Text("AcrobaciasArriba"));
            Assert.Equal("150", Text("PuntuacionArriba"));
            Assert.Equal("cpu2", Text("NameAbajo"));
            Assert.NotEqual(1, Scale("TiempoArriba"));
            Assert.Equal(4, ControlNiveles.CurrentChampionshipLevel);
            Assert.Empty(Exceptions);
        }
    }
}
