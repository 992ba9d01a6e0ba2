/*
 * Drives whole races through the host's command script: each test loads a level, steps frames with
 * "wait", teleports riders with "move", holds keys, and then checks static game state, UI objects
 * and the Debug log. Much of that state lives in static fields, such as
 * Motorcycle_Controller.score, EventManager.fallCount and TiempoScript's finish flags, so some
 * tests set them before acting. Logged brackets a run of commands so that log assertions see only
 * the lines those commands caused. Count lets a test tell one log line from a repeated one.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Races in the host's level scenes: the player's bike "Motorcycle" moved along the track (helmets at x 20, 90, 130,
    /// checkpoints at 50, 100, 150, the obstacle at 70, the finish at 200), keys pressed, frames run.
    /// </summary>
    public class RaceTests : GameTest
    {
        /// <summary>
        /// Looked up again on each use, so it reads the body trigger's current AudioSources after
        /// any scene load. The tests expect index 3 to play on a helmet or checkpoint, and indexes
        /// 0 to 2 to play once each on a crash.
        /// </summary>
        private static AudioSource[] BodySounds => GameObject.Find("body triggerP").GetComponents<AudioSource>();

        /// <summary>Runs the commands and returns the Debug log lines they caused.</summary>
        private string Logged(params string[] commands)
        {
            // The log length is taken before running, so with 40 lines before and 3 added,
            // Skip(40) returns only those 3, joined by newlines.
            int before = Log.Count;
            Play(commands);
            return string.Join("\n", Log.Skip(before));
        }

        /// <summary>
        /// Escaping makes characters such as '.' or '(' match literally. Matches do not overlap, so
        /// "casco: 1\ncasco: 2" searched for "casco: " gives 2.
        /// </summary>
        private static int Count(string text, string part) => Regex.Matches(text, Regex.Escape(part)).Count;

        [Fact]
        public void CountdownShowsThreeTwoOneGoThenHidesAndStartsControlAndClock()
        {
            Race("Forest1", false);
            Image reloj = Find<Image>("Reloj");
            int starts = 0;
            System.Action started = () => starts++;
            EventManager.OnGameStarts += started;
            // The checks are spaced to land inside each digit's window: 3 at 1 s, 2 at 2.5 s and 1
            // at 3.5 s, with control and the race clock still off.
            Play("wait 1");
            Assert.Equal("3", reloj.sprite.name);
            Play("wait 1.5");
            Assert.Equal("2", reloj.sprite.name);
            Play("wait 1");
            Assert.Equal("1", reloj.sprite.name);
            Assert.False(Motorcycle_Controller.isControllable);
            Assert.Equal(0, TiempoScript.instance.tiempoCarrera);

            // At 4.5 s GO has replaced the clock and the race clock has run about half a second.
            // The 0.4–0.6 range allows for frame steps.
            Play("wait 1");
            Assert.Null(GameObject.Find("Reloj"));
            Assert.NotNull(GameObject.Find("Go"));
            Assert.True(Motorcycle_Controller.isControllable);
            Assert.InRange(TiempoScript.instance.tiempoCarrera, 0.4f, 0.6f);

            // GO shows for its second, and the game start is raised once.
            Play("wait 1");
            // Unsubscribing before the asserts removes the handler from the static event even if
            // an assert fails.
            EventManager.OnGameStarts -= started;
            Assert.Equal(1, starts);
            Assert.Null(GameObject.Find("CuentaAtras"));
            Assert.InRange(TiempoScript.instance.tiempoCarrera, 1.4f, 1.6f);
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void ArrowKeysReachTheBikeOnlyWhileControllable()
        {
            Race("Forest1", false);
            Rigidbody rear = Find<Rigidbody>("rear wheelP"), body = Find<Rigidbody>("bodyP");
            // The keys are held from the start, but one second into the countdown there is no
            // control yet, so both bodies stay still and the rear wheel stays frozen.
            Play("key UpArrow down", "key LeftArrow down", "wait 1");
            Assert.Equal(Vector3.zero, rear.angularVelocity);
            Assert.Equal(Vector3.zero, body.angularVelocity);
            Assert.True(rear.freezeRotation);

            // At 4.5 s control is on: up gives the rear wheel negative z spin, and left gives the
            // body positive z spin.
            Play("wait 3.5");
            Assert.True(rear.angularVelocity.z < 0);
            Assert.True(body.angularVelocity.z > 0);
            Assert.False(rear.freezeRotation);

            // Down freezes the rear wheel's rotation and right reverses the body's lean to
            // negative z.
            Play("key UpArrow up", "key LeftArrow up", "key DownArrow down", "key RightArrow down", "wait 0.5");
            Assert.True(rear.freezeRotation);
            Assert.True(body.angularVelocity.z < 0);

            // The finish takes control away: the wheel stays braked and the keys do nothing.
            Play("key DownArrow up", "key RightArrow up", "move Motorcycle 200 1 0", "wait 0.1");
            // Snapshot taken after the finish frame, so the later key presses are checked against
            // values they must not change.
            Vector3 spin = rear.angularVelocity, lean = body.angularVelocity;
            Play("key UpArrow down", "key LeftArrow down", "wait 0.5");
            Assert.False(Motorcycle_Controller.isControllable);
            Assert.True(rear.freezeRotation);
            Assert.Equal(spin, rear.angularVelocity);
            Assert.Equal(lean, body.angularVelocity);
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void AiRiderDrivesFromItsStart()
        {
            Race("Forest1", false);
            InteligenciaArtificial ia = Find<InteligenciaArtificial>("MotoIA");
            Rigidbody rear = Find<Rigidbody>("rear wheelIA");
            Play("wait 1");
            Assert.True(InteligenciaArtificial.isControllableIA);
            Assert.True(ia.ruedaAtras && ia.ruedaAdelante);
            Assert.False(ia.acelerarIA);

            // Stuck for four seconds: the throttle turns on, and four seconds later off again.
            Play("wait 3.5");
            Assert.True(ia.acelerarIA);
            Assert.True(rear.angularVelocity.z < 0);
            Play("wait 4.2");
            Assert.False(ia.acelerarIA);

            // Braking depends on position: at x 26 the AI brakes with the rear wheel frozen, and
            // back at x 10 the brake is released.
            Play("move MotoIA 26 1 3", "wait 0.1");
            Assert.True(ia.frenarIA);
            Assert.True(rear.freezeRotation);
            Play("move MotoIA 10 1 3", "wait 0.1");
            Assert.False(ia.frenarIA);

            // Far behind the player it jumps to 25 behind and 25 above.
            Play("move Motorcycle 150 1 0", "wait 0.1");
            // With the player at x 150, the AI is expected at (125, 26, 3): x is 25 behind, y is 1
            // + 25, and its own z of 3 is kept. A 1e-3 tolerance is used because the values are
            // floats.
            Assert.True((GameObject.Find("MotoIA").transform.position - new Vector3(125, 26, 3)).magnitude < 1e-3f);
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void HelmetCountsOnceAndNotAfterACrash()
        {
            Race("Forest1");
            // Gathered before the pickup disables a collider. The test treats element 0 as the
            // helmet reached at x 20 and element 1 as the one at x 90.
            GameObject[] cascos = Object.FindObjectsOfType<SphereCollider>().Where(c => c.tag == "casco").Select(c => c.gameObject).ToArray();
            // Leaving to x 15 and coming back to x 20 enters the same trigger again, which must
            // not count a second time.
            string log = Logged("move Motorcycle 20 1 0", "wait 0.1", "move Motorcycle 15 1 0", "wait 0.1", "move Motorcycle 20 1 0", "wait 0.1");
            Assert.Equal(1, Count(log, "casco: "));
            Assert.Contains("casco: 1", log);
            Assert.Equal(1, PlayerPrefs.GetInt("Forest1cascos"));
            Assert.False(cascos[0].GetComponent<SphereCollider>().enabled);
            Assert.False(cascos[0].GetComponent<Renderer>().enabled);
            Assert.NotNull(GameObject.Find("ParticulasDeLuz(Clone)"));
            Assert.Equal(1, BodySounds[3].playCount);

            // Hitting the obstacle at 70 first means the helmet at 90 is reached during a crash.
            // It must not log, stays visible, and leaves the saved count at 1.
            log = Logged("move Motorcycle 70 1 0", "wait 0.1", "move Motorcycle 90 1 0", "wait 0.1");
            Assert.DoesNotContain("casco: ", log);
            Assert.True(cascos[1].GetComponent<Renderer>().enabled);
            Assert.Equal(1, PlayerPrefs.GetInt("Forest1cascos"));
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void CheckpointSavesThePoseAndMovesToTheNext()
        {
            Race("Forest1");
            Transform trigger = GameObject.Find("Checkpoint").transform;
            // A single trigger object is reused: each pass moves it on to the next checkpoint's x,
            // from 50 to 100 to 150.
            Play("move Motorcycle 50 1 0", "wait 0.1");
            Assert.Equal(100, trigger.position.x);
            Assert.Equal(1, BodySounds[3].playCount);
            Assert.Equal(10, Find<ParticleSystem>("CheckpointParticles").playbackSpeed);
            // The bike is placed at y 1.5 here. The y 1 respawn below shows that the pose kept is
            // the one from the last checkpoint, at x 150.
            Play("move Motorcycle 100 1.5 0", "wait 0.1");
            Assert.Equal(150, trigger.position.x);
            // Past the last checkpoint the trigger stays.
            Play("move Motorcycle 150 1 0", "wait 0.1");
            Assert.Equal(150, trigger.position.x);

            // A fall brings the bike back to the pose saved at the last checkpoint.
            Play("move Motorcycle 70 1 0", "wait 2.2");
            Assert.False(Motorcycle_Controller.crash);
            Assert.Equal(new Vector3(150, 1, 0), GameObject.Find("Motorcycle").transform.position);
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void CrashFallsOnceThenRespawnsWithItsAds()
        {
            Race("Forest1");
            // Static fields carry over between tests, so the fall counter and score are set here
            // to make the later exact counts hold.
            EventManager.fallCount = 0;
            Motorcycle_Controller.score = 300;
            animacionPersonaje rider = Find<animacionPersonaje>("Rider");
            Rigidbody rear = Find<Rigidbody>("rear wheelP");

            // A second hit during the same crash adds no sound, and the keys no longer reach the bike.
            Play("move Motorcycle 70 1 0", "wait 0.1", "move Motorcycle 60 1 0", "wait 0.1", "move Motorcycle 70 1 0", "key UpArrow down", "wait 0.5", "key UpArrow up");
            Assert.True(Motorcycle_Controller.crash);
            // Only the first three body sounds are checked: each played once, even though the bike
            // hit the obstacle a second time.
            Assert.All(BodySounds.Take(3), s => Assert.Equal(1, s.playCount));
            Assert.Equal(Vector3.zero, rear.angularVelocity);
            Assert.All(rider.rigidAnimate, r => Assert.False(r.isKinematic));
            Assert.Equal(250, rider.rigidAnimate[15].mass);
            Assert.Equal(1, animacionPersonaje.timeCaida);

            // About 2 s after the crash, the bike is back at the start pose (0, 1, 0) because no
            // checkpoint was passed, the score goes from 300 to 0, and the fall is counted once.
            Play("wait 1.5");
            Assert.False(Motorcycle_Controller.crash);
            Assert.Equal(0, Motorcycle_Controller.score);
            Assert.Equal(1, EventManager.fallCount);
            Assert.True(rider.rigidAnimate[0].isSleeping);
            Assert.Equal(new Vector3(0, 1, 0), GameObject.Find("Motorcycle").transform.position);

            // The skippable video comes with the fifth fall, the interstitial with the sixth.
            for (int fall = 2; fall <= 6; fall++)
            {
                // Each pass makes one more fall, so the counter runs from 2 to 6. The video log
                // line may appear only when the count is 5, and the interstitial only when it is
                // 6.
                string log = Logged("move Motorcycle 70 1 0", "wait 2.2");
                Assert.Equal(fall, EventManager.fallCount);
                Assert.Equal(fall == 5, log.Contains("Unity Ads shows video"));
                Assert.Equal(fall == 6, log.Contains("AdMob shows interstitial"));
            }
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void TrickInTheAirScoresWhenItEnds()
        {
            Race("Forest1");
            animacionPersonaje rider = Find<animacionPersonaje>("Rider");
            Motorcycle_Controller controller = Find<Motorcycle_Controller>("Motorcycle");
            SkinnedMeshRenderer animado = Find<SkinnedMeshRenderer>("pilotoAnimado");
            // At the start pose E does nothing: the animated rider stays hidden and no points are
            // given.
            Play("key E down", "wait 0.1", "key E up", "wait 1.2");
            Assert.False(animado.enabled);
            Assert.Equal(0, Motorcycle_Controller.score);

            // y 5 puts the bike in the air, where E shows the animated rider.
            Play("move Motorcycle 10 5 0", "wait 0.1", "key E down", "wait 0.1");
            Assert.True(animado.enabled);
            Play("key E up", "wait 1");
            // A finished trick is worth 150 points and also counts one trick in both result
            // holders.
            Assert.Equal(150, Motorcycle_Controller.score);
            Assert.Equal(1, FinishPopup.playerRaceAcrobaticsCount);
            Assert.Equal(1, MenuFinishScriptNivel4.acrobaciasJugador);
            Play("wait 1");
            Assert.Equal(1, rider.piruetaParticle.Sum(p => p.particleCount));

            // On mobile a trick plays by itself while in the air.
            Play("move Motorcycle 10 1 0", "wait 0.1");
            // forMobile is turned on only once the bike is on the ground, to show that airFlip
            // starts only when airborne. 300 is two tricks of 150.
            controller.forMobile = true;
            Play("wait 0.1");
            Assert.False(controller.airFlip);
            Play("move Motorcycle 10 5 0", "wait 0.1");
            Assert.True(controller.airFlip);
            Play("wait 1.1");
            Assert.Equal(300, Motorcycle_Controller.score);
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void FinishPaysAndShowsTheMenuByRaceMode()
        {
            Boot();
            // Championship mode with progress 3 makes Forest4 a level whose win pays 330 and
            // offers Next to Puerto1.
            MainMenuManager.RaceStatus = "Championship";
            ControlNiveles.CurrentChampionshipLevel = 3;
            SceneManager.LoadScene("Forest4");
            Play("wait 5");
            Motorcycle_Controller.score = 450;
            int money = Money.CurrentValue;
            string log = Logged("move Motorcycle 200 1 0", "wait 0.5");
            Assert.True(Motorcycle_Controller.isControllable == false && TiempoScript.finishPlayer);
            // The clock starts at GO, about 4 s after loading, so a finish at 5 s gives a race
            // time near one second.
            Assert.InRange(FinishPopup.playerRaceTime, 0.9f, 1.1f);
            Assert.Contains("Play Games unlocks achievement YOUR_ACHIEVEMENT_ID_FIRST_RACE_WIN", log);
            Assert.Contains("Play Games reports score 450 to YOUR_LEADERBOARD_ID_FOREST_R4", log);
            Assert.Contains("AdMob shows interstitial", log);
            Assert.Equal(money + 330, Money.CurrentValue);
            Assert.Equal((money + 330).ToString(), Text("TextoDinero"));
            Assert.NotNull(GameObject.Find("NextButton"));
            Assert.Null(GameObject.Find("HUD"));
            Play("click NextButton");
            Assert.Equal("Puerto1", ActiveScene);

            // The last level pays nothing and has no Next.
            ControlNiveles.CurrentChampionshipLevel = 15;
            SceneManager.LoadScene("Nieve4");
            log = Logged("wait 5", "move Motorcycle 200 1 0", "wait 0.5");
            Assert.Contains("YOUR_ACHIEVEMENT_ID_ALL_WINS", log);
            Assert.Equal(money + 330, Money.CurrentValue);
            Assert.NotNull(GameObject.Find("MenuFinish"));
            Assert.Null(GameObject.Find("NextButton"));

            // A quick race pays but has no Next either.
            MainMenuManager.RaceStatus = "Quick";
            // The quick race pays 330 again, making 660 over the earlier value, without an
            // achievement or Next.
            SceneManager.LoadScene("Desert2");
            log = Logged("wait 5", "move Motorcycle 200 1 0", "wait 0.5");
            Assert.DoesNotContain("unlocks achievement", log);
            Assert.Equal(money + 660, Money.CurrentValue);
            Assert.NotNull(GameObject.Find("MenuFinish"));
            Assert.Null(GameObject.Find("NextButton"));
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void LevelFourClockRecordsBothRivalsAndThePlayer()
        {
            Race("Forest4");
            // Only the second rival finishes: only its flag and its own controller change.
            Play("move MotoIA2 200 1 -3", "wait 0.1");
            Assert.True(TiempoScript.finishCPU2 && !TiempoScript.finishCPU);
            Assert.False(InteligenciaArtificialNivel4.isControllableIANivel4);
            Assert.True(InteligenciaArtificial.isControllableIA);
            Assert.InRange(FinishPopupLevel4.cpu2RaceTime, 0.9f, 1.1f);
            Assert.Equal(FinishPopupLevel4.cpu2RaceTime, MenuFinishScriptNivel4.tiempoCPU2);

            // The first rival finishes one second later, at about 2.1 s. Its time is copied to
            // both finish holders.
            Play("wait 1", "move MotoIA 200 1 3", "wait 0.1");
            Assert.True(TiempoScript.finishCPU);
            Assert.False(InteligenciaArtificial.isControllableIA);
            Assert.InRange(FinishPopup.cpuRaceTime, 2.0f, 2.2f);
            Assert.Equal(FinishPopup.cpuRaceTime, MenuFinishScriptNivel4.tiempoCPU);
            Assert.Equal(FinishPopup.cpuRaceTime, FinishPopupLevel4.cpu1RaceTime);

            // The player finishes after another second, at about 3.2 s on the race clock.
            Play("wait 1", "move Motorcycle 200 1 0", "wait 0.1");
            Assert.InRange(MenuFinishScriptNivel4.tiempoJugador, 3.1f, 3.3f);
            Assert.Equal(FinishPopupLevel4.playerRaceTime, MenuFinishScriptNivel4.tiempoJugador);

            // The next race starts with nobody finished.
            SceneManager.LoadScene("Forest1");
            Play("wait 0.1");
            Assert.False(TiempoScript.finishPlayer || TiempoScript.finishCPU || TiempoScript.finishCPU2);
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void ChampionshipRaceFromTheMenuGoesOnOnlyAfterAWin()
        {
            Boot();
            // The AI is moved to the finish before the player, so the race is lost and Next
            // replays Forest1.
            string screen = Play("click ChampionshipButton", "click ContinueButton", "wait 5",
                "move MotoIA 200 1 3", "wait 0.5", "move Motorcycle 200 1 0", "wait 0.5", "show");
            Assert.Contains("scene: Forest1", screen);
            Assert.Contains("RaceResultText: You lose!", screen);
            Play("click NextButton");
            Assert.Equal("Forest1", ActiveScene);

            // This time the player finishes alone and wins, so Next moves on to Forest2.
            screen = Play("wait 5", "move Motorcycle 200 1 0", "wait 0.5", "show");
            Assert.Contains("RaceResultText: You win!", screen);
            Assert.Contains("NextText: Next", screen);
            Assert.Contains("TextoDinero: 1000000659", screen);
            Play("click NextButton");
            Assert.Equal("Forest2", ActiveScene);
            Assert.Empty(Exceptions);
        }
    }
}
