/*
 * Each test except the AnimatorScript one starts through GameTest, most with Race, which boots,
 * loads a level and can wait out the countdown. It then drives the host with Play commands (move,
 * click, key, wait) and reads UI texts, anchors, transforms and statics back. Static state is
 * handled by the tests themselves: Motorcycle_Controller's score and crash flags are set directly,
 * and the request handlers are removed in a finally block. The AnimatorScript test builds its own
 * objects with Host.Kit's Obj instead of loading a level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Host.Kit;

namespace Game.Tests
{
    /// <summary>
    /// The race HUD (ScoreScript, Minimap, the checkpoint markers), the gameplay canvas's pause, GameManager's canvas
    /// and respawn calls, and the smaller level scripts, in the host's level scenes; AnimatorScript on its own rig.
    /// </summary>
    public class HudTests : GameTest
    {
        /// <summary>
        /// Only anchorMin is read; the minimap test checks anchorMax just once, for the player
        /// marker.
        /// </summary>
        private static Vector2 Anchor(string name) => Find<RectTransform>(name).anchorMin;

        /// <summary>Runs frames for that long and returns how far the object's scale strayed from 1.</summary>
        private static float Pulse(string name, float seconds)
        {
            Transform t = GameObject.Find(name).transform;
            float most = 0;
            // Only the x scale is sampled, so the pulse is taken to scale evenly; a text that
            // never pulses gives exactly 0.
            Engine.Run(seconds, () => most = Math.Max(most, Math.Abs(t.localScale.x - 1)));
            return most;
        }

        [Fact]
        public void ScorePanelOrdersTheRidersByDistanceToTheFinishAndPulsesAChangedScore()
        {
            Race("Forest1");
            // Moves the AI to x 30 while the player stays at the start, then runs 0.35 s of frames
            // so the panel can reorder; the leader fills the Primero slots.
            Play("move MotoIA 30 1 3", "wait 0.35");
            Assert.Equal("CPU", Text("TextoPrimero"));
            Assert.Equal(NameScript.namePlayer, Text("TextoSegundo"));
            Assert.Equal("CPU", Find<Image>("ImagenPrimero").sprite.name);
            Assert.Equal("Jugador", Find<Image>("ImagenSegundo").sprite.name);

            Play("move Motorcycle 60 1 0", "wait 0.35");
            Assert.Equal(NameScript.namePlayer, Text("TextoPrimero"));
            Assert.Equal("Jugador", Find<Image>("ImagenPrimero").sprite.name);
            // Best fit is switched on for the leader's name only.
            Assert.True(Find<Text>("TextoPrimero").resizeTextForBestFit && !Find<Text>("TextoSegundo").resizeTextForBestFit);

            // Level with each other, the last order stays.
            Play("move MotoIA 60 1 3", "wait 0.35");
            Assert.Equal(NameScript.namePlayer, Text("TextoPrimero"));

            // With the player at x 60 and the AI moved back to x 40, the player still leads. The
            // player's new score of 150 therefore shows in TextScorePrimero and pulses within 1.5
            // s, while the AI's unchanged 0 stays at full size.
            Motorcycle_Controller.score = 150;
            Play("move MotoIA 40 1 3");
            Assert.True(Pulse("TextScorePrimero", 1.5f) > 0.05f);
            Assert.Equal("150", Text("TextScorePrimero"));
            Assert.Equal("0", Text("TextScoreSegundo"));
            Assert.Equal(0, Pulse("TextScoreSegundo", 0.5f));

            // A score changed again during its pulse pulses anew from full size, and ends there.
            RectTransform primero = Find<RectTransform>("TextScorePrimero"), imagen = Find<RectTransform>("ImagenPrimero");
            // The second change comes 1 s into the first pulse; 3 s later the scale must be
            // exactly one, not left at a mid-pulse value.
            Motorcycle_Controller.score = 300;
            Play("wait 1");
            Motorcycle_Controller.score = 450;
            Play("wait 3");
            Assert.Equal(Vector3.one, primero.localScale);

            // The lead changing during a pulse puts the score texts back to full size and leaves other tweens running.
            Motorcycle_Controller.score = 600;
            // Halves ImagenPrimero over 2 s; it must still reach 0.5 although the lead changes 1 s
            // in.
            LeanTween.scale(imagen, Vector3.one * 0.5f, 2);
            // The AI at x 100 passes the player at 60, so the lead changes while the 600 pulse
            // runs and the player's name moves to the second slot.
            Play("wait 1", "move MotoIA 100 1 3", "wait 3");
            Assert.Equal(NameScript.namePlayer, Text("TextoSegundo"));
            Assert.Equal(Vector3.one, primero.localScale);
            Assert.Equal(Vector3.one * 0.5f, imagen.localScale);
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void MinimapPlacesClampedMarkersByXAndHidesTheUnused()
        {
            // Forest1 has a single AI rider, so the second foe marker is not found.
            Race("Forest1");
            Assert.Null(GameObject.Find("FoeIndicator2"));
            Assert.NotNull(GameObject.Find("FoeIndicator1"));
            // The asserted anchors fit x / 200 held within 0 to 1. The player at 50 gives 0.25 and
            // the AI at 300 gives 1.5, held at 1. Later the player at -20 is held at 0, and
            // checkpoint 3 moved to 160 gives 0.8.
            Play("move Motorcycle 50 1 0", "move MotoIA 300 1 3", "wait 0.1");
            Assert.True(Anchor("PlayerIndicator") == new Vector2(0.25f, 0.25f));
            Assert.True(Find<RectTransform>("PlayerIndicator").anchorMax == new Vector2(0.25f, 0.25f));
            Assert.True(Anchor("FoeIndicator1") == Vector2.one);
            Assert.True(Anchor("CheckpointMarker2") == new Vector2(0.5f, 0.5f));
            Play("move Motorcycle -20 1 0", "move CheckpointPosition3 160 2 0", "wait 0.1");
            Assert.True(Anchor("PlayerIndicator") == Vector2.zero);
            Assert.True(Anchor("CheckpointMarker3") == new Vector2(0.8f, 0.8f));

            // Forest4 has a second AI, MotoIA2, whose marker is shown; at x 100 it sits at 0.5.
            // The game is already booted, so the scene is loaded directly.
            SceneManager.LoadScene("Forest4");
            Play("move MotoIA2 100 1 -3", "wait 0.1");
            Assert.True(Anchor("FoeIndicator2") == new Vector2(0.5f, 0.5f));
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void CheckpointMarkerIsPlacedOnceAtStart()
        {
            // Without waiting for GO, so the markers are read just after the level starts.
            Race("Forest1", false);
            Play("wait 0.1");
            Transform marker = GameObject.Find("CheckpointMarker1").transform;
            Assert.True(marker.localPosition == new Vector3(25, 0, 0));
            Assert.Equal(50, GameObject.Find("CheckpointMarker2").transform.localPosition.x);
            // Moving the checkpoint afterwards leaves its marker at local x 25, since markers are
            // placed only at start.
            Play("move CheckpointPosition1 100 2 0", "wait 0.1");
            Assert.True(marker.localPosition == new Vector3(25, 0, 0));
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void PauseStopsGameTimeTheCountdownAndTheClockUntilResumeAndTheRequestButtonsRaiseTheirEvents()
        {
            // The countdown is still running when the pause comes 1 s in, so first the countdown
            // and later the race clock can be checked frozen.
            Race("Forest1", false);
            CuentaAtras cuentaAtras = Find<CuentaAtras>("CuentaAtras");
            Play("wait 1", "click PauseButton");
            Assert.NotNull(GameObject.Find("PausePanel"));
            Assert.Equal(0, Time.timeScale);
            float countdown = cuentaAtras.tiempo;
            Play("wait 5");
            Assert.Equal(countdown, cuentaAtras.tiempo);
            Assert.NotNull(GameObject.Find("Reloj"));

            // One second before the pause plus four after make the 5 s that Race waits for GO, so
            // by now the race clock is running.
            Play("click ResumeButton", "wait 4");
            Assert.Null(GameObject.Find("PausePanel"));
            Assert.Equal(1, Time.timeScale);
            float clock = TiempoScript.instance.tiempoCarrera;
            Assert.True(clock > 0);
            Play("click PauseButton", "wait 2");
            Assert.Equal(clock, TiempoScript.instance.tiempoCarrera);
            Play("click ResumeButton", "wait 1");
            // One second of play should add about one second; the 0.1 s margin allows for frame
            // stepping.
            Assert.InRange(TiempoScript.instance.tiempoCarrera, clock + 0.9f, clock + 1.1f);

            var raised = new List<string>();
            Action next = () => raised.Add("next"), restart = () => raised.Add("restart"), menu = () => raised.Add("menu");
            // The request events are static, so the handlers are removed in finally; otherwise
            // they would stay subscribed after a failed click and fire in later tests.
            GameplayCanvas.OnNextRaceRequest += next;
            GameplayCanvas.OnRestartRaceRequest += restart;
            GameplayCanvas.OnReturnToMainMenuRequest += menu;
            try
            {
                // The buttons are clicked with the game paused; each click raises its own event
                // once, and the names follow the click order.
                Play("click PauseButton", "click NextRaceButton", "click RestartButton", "click MainMenuButton");
            }
            finally
            {
                GameplayCanvas.OnNextRaceRequest -= next;
                GameplayCanvas.OnRestartRaceRequest -= restart;
                GameplayCanvas.OnReturnToMainMenuRequest -= menu;
            }
            Assert.Equal(new[] { "next", "restart", "menu" }, raised);
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void GameManagerKeepsOneGameplayCanvasAndRespawnsABodyAfterAPhysicsStep()
        {
            Boot();
            GameManager manager = GameManager.Instance;
            // Adding a second canvas replaces the first: only one remains, and it is the manager's
            // GameplayCanvas.
            GameplayCanvas first = manager.AddGameplayCanvas();
            GameplayCanvas second = manager.AddGameplayCanvas();
            // Compared with == rather than Assert.Null so that UnityEngine.Object's operator
            // decides, and that operator treats a destroyed object as null.
            Assert.True(first == null);
            Assert.Single(UnityEngine.Object.FindObjectsOfType<GameplayCanvas>());
            Assert.Same(second, manager.GameplayCanvas);
            // The kept canvas works: its pause button stops time and shows the panel.
            Play("click PauseButton");
            Assert.Equal(0, Time.timeScale);
            Assert.NotNull(GameObject.Find("PausePanel"));
            Play("click ResumeButton");
            manager.RemoveGameplayCanvas();
            Assert.Empty(UnityEngine.Object.FindObjectsOfType<GameplayCanvas>());

            Rigidbody body = Obj("Body").AddComponent<Rigidbody>();
            body.velocity = new Vector3(3, -2, 0);
            body.angularVelocity = Vector3.forward;
            Quaternion pose = Quaternion.Euler(0, 0, 30);
            // CastCaete stops the body and turns gravity off at once, but moves it only after a
            // physics step. Before the wait it is still at the origin; after 0.02 s it stands at
            // (50, 2, 0) in the 30° pose with gravity back on.
            GameManager.CastCaete(body, new Vector3(50, 2, 0), pose);
            Assert.True(body.velocity == Vector3.zero && body.angularVelocity == Vector3.zero);
            Assert.False(body.useGravity);
            Assert.True(body.transform.position == Vector3.zero);
            Play("wait 0.02");
            Assert.True(body.transform.position == new Vector3(50, 2, 0));
            Assert.Equal(pose, body.transform.rotation);
            Assert.True(body.useGravity);
            Assert.Empty(Exceptions);
        }

        /// <summary>
        /// AnimatorScript is the older trick script, not in the level scenes (there animacionPersonaje plays the tricks
        /// and a second trick script would double them): its own rig, with the objects it looks up.
        /// </summary>
        [Fact]
        public void OlderTrickScriptScoresATrickInTheAirAndStopsOnACrash()
        {
            // Objects are named as AnimatorScript looks them up. The trigger carrying
            // TriggerAnimacionIA starts 0.2 above the ground's top face at y 0 and is later moved
            // up to y 5.
            Obj("Ground").At(0, -0.5f).Tagged("Ground").AddComponent<BoxCollider>().size = new Vector3(100, 1, 10);
            GameObject trigger = Obj("triggerAnimacion").At(0, 0.2f);
            trigger.AddComponent<BoxCollider>().isTrigger = true;
            trigger.AddComponent<Rigidbody>();
            trigger.AddComponent<TriggerAnimacionIA>();
            SkinnedMeshRenderer piloto = Obj("piloto").AddComponent<SkinnedMeshRenderer>();
            SkinnedMeshRenderer animado = Obj("pilotoAnimado").AddComponent<SkinnedMeshRenderer>();
            GUIText crashText = Obj("crashText").AddComponent<GUIText>();
            crashText.enabled = false;
            GameObject rider = Obj("Rider");
            Animator animator = rider.AddComponent<Animator>();
            // A clip event 1 s into the salto clip calls AcabaAnimacion, so the 1.1 s and 1 s
            // waits let a trick run to its end.
            animator.AddClipEvent("salto", 1f, "AcabaAnimacion");
            AnimatorScript script = rider.AddComponent<AnimatorScript>();
            script.scoreText = Obj("Score").AddComponent<GUIText>();
            script.piruetaParticle = Obj("Particle").AddComponent<ParticleSystem>();
            // These flags are static, so they are set here, and crash is cleared again at the end.
            Motorcycle_Controller.score = 0;
            Motorcycle_Controller.crash = false;

            // On the ground E does nothing; in the air it plays a trick whose end adds 150.
            Play("wait 0.1", "key E down", "wait 0.1", "key E up", "wait 1.1");
            Assert.Equal(0, animator.GetInteger("salto"));
            Assert.Null(script.scoreText.text);
            Play("move triggerAnimacion 0 5 0", "wait 0.1", "key E down", "wait 0.1");
            // A trick sets salto to one of 1 to 7 and swaps the plain rider mesh for the animated
            // one; releasing E sets salto back to 0 while the clip runs on.
            Assert.InRange(animator.GetInteger("salto"), 1, 7);
            Assert.True(animado.enabled && !piloto.enabled);
            Play("key E up", "wait 0.1");
            Assert.Equal(0, animator.GetInteger("salto"));
            Play("wait 1");
            Assert.Equal("SCORE : 150", script.scoreText.text);
            // The finished trick also emits one particle.
            Assert.Equal(1, script.piruetaParticle.particleCount);

            // A crash during a trick shows the crash text and stops the animator, so the trick never ends.
            Play("key E down", "wait 0.1", "key E up");
            // caida is set before this trick's clip event fires, so its 150 is never added; crash
            // is set while crashed stays false.
            script.caida = true;
            Play("wait 1.5");
            Assert.True(crashText.enabled && !animator.enabled);
            Assert.True(Motorcycle_Controller.crash && !Motorcycle_Controller.crashed);
            Assert.Equal("SCORE : 150", script.scoreText.text);
            Motorcycle_Controller.crash = false;
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void WaterScrollsWithGameTime()
        {
            Race("Puerto1", false);
            Material agua = Find<materialOffset>("Agua").agua;
            Play("wait 1");
            // The offset follows Time.time at 0.01 a second; Boot's 2 s plus this 1 s put it near
            // 0.03, hence above 0.02.
            Assert.InRange(agua.mainTextureOffset.x, Time.time * 0.01f - 1e-4f, Time.time * 0.01f + 1e-4f);
            Assert.True(agua.mainTextureOffset.x > 0.02f && agua.mainTextureOffset.y == 0);
            float offset = agua.mainTextureOffset.x;
            // Pausing sets timeScale to 0, so Time.time and the offset stop.
            Play("click PauseButton", "wait 1");
            Assert.Equal(offset, agua.mainTextureOffset.x);
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void BikeMeshSwitchesOnATenthOfASecondAfterStart()
        {
            Race("Forest1", false);
            MeshRenderer mesh = Find<MeshRenderer>("MotoMesh");
            // Race without GO loads the level with no wait, so the reads at 0.08 s and 0.13 s fall
            // on each side of the 0.1 s switch.
            Play("wait 0.08");
            Assert.False(mesh.enabled);
            Play("wait 0.05");
            Assert.True(mesh.enabled);
        }

        [Fact]
        public void AiPartsGoBackToTheirCheckpointPositionsWhenItsFallIsRaised()
        {
            Race("Forest1");
            // At twice the speed every frame has a physics step.
            Time.timeScale = 2;
            Transform wheel = GameObject.Find("front wheelIA").transform;
            Rigidbody body = Find<Rigidbody>("bodyIA");
            Vector3 saved = wheel.localPosition;
            // The fallen pose stays for some frames before the fall is raised; it is not the one kept.
            wheel.localPosition += new Vector3(0, 3, 0);
            wheel.localRotation = Quaternion.Euler(0, 0, 90);
            Play("wait 0.1");
            body.velocity = new Vector3(4, 0, 0);
            // The body stops and gravity goes off at once, but the parts return only with a
            // physics step, which the single 0.01 s frame after this gets at double speed.
            EventManager.CastCheckCaerseIA();
            Assert.True(body.velocity == Vector3.zero && !body.useGravity);
            Assert.True(wheel.localPosition != saved);
            Play("wait 0.01");
            Assert.True(wheel.localPosition == saved);
            // Identity, not the 90° set above, shows that the rotation is restored too.
            Assert.Equal(Quaternion.identity, wheel.localRotation);
            Assert.True(body.useGravity);
            Assert.Empty(Exceptions);
        }
    }
}
