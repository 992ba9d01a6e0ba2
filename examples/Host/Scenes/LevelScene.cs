using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static Host.Kit;

namespace Host
{
    /// <summary>
    /// The 16 race levels of ControlNiveles.listaNiveles, from one builder. The track runs along x on the "Ground"
    /// box (its top at y 0). The player's bike "Motorcycle" starts at (0, 1, 0); helmets "casco" stand at x 20, 90
    /// and 130 (y 2), a crate "caja" at x 30 across the lanes, the checkpoint trigger "Checkpoint" at x 50 (then 100
    /// and 150), the obstacle "Obstacle" at x 70 and the finish "Meta" (with TiempoScript) at x 200. The AI bike
    /// "MotoIA" starts at (0, 1, 3); level 4 of each world adds "MotoIA2" at (0, 1, -3). Puerto levels have water.
    /// </summary>
    public static class LevelScene
    {
        public static readonly float[] Helmets = { 20, 90, 130 };
        public static readonly float[] Checkpoints = { 50, 100, 150 };
        public const float Crate = 30, Obstacle = 70, Finish = 200;

        public static void Build(string level)
        {
            int rivals = level.EndsWith("4") ? 2 : 1;
            Obj("Ground").At(Finish / 2, -0.5f).Tagged("Ground").Box(Finish * 2, 1, 20);
            Obj("caja").At(Crate, 0.5f).Tagged("caja").Box(1, 1, 20);
            Obj("Obstacle").At(Obstacle, 2).Tagged("Obstacle").Box(1, 4, 2);
            GameObject particulas = Engine.Asset(() => Obj("ParticulasDeLuz"));
            particulas.AddComponent<ParticleSystem>();
            particulas.AddComponent<ParticulasCascos>();
            foreach (float x in Helmets)
            {
                GameObject casco = Obj("casco").At(x, 2).Tagged("casco");
                casco.AddComponent<SphereCollider>().isTrigger = true;
                casco.AddComponent<MeshRenderer>();
            }
            Transform salida = Obj("Salida").transform;
            GameObject meta = Obj("Meta").At(Finish, 3).Tagged("Finish").Box(2, 6, 20, true);
            meta.AddComponent<TiempoScript>();
            if (level.StartsWith("Puerto")) Obj("Agua").AddComponent<materialOffset>().agua = new Material("Agua");

            // The player's bike: the named parts animacionPersonaje looks up, the body trigger above the body and
            // the airborne trigger below it, touching the ground.
            GameObject moto = Obj("Motorcycle").At(0, 1).Tagged("Motorcycle");
            moto.AddComponent<Motorcycle_Controller>();
            GameObject bodyP = Obj("bodyP", moto).Tagged("Motorcycle").Box(1.6f, 0.6f, 0.8f);
            GameObject bodyTrigger = Obj("body triggerP", bodyP).At(0, 1).Box(0.6f, 0.8f, 0.6f, true);
            Obj("triggerAnimacion", bodyP).At(0, -1).Box(0.4f, 0.4f, 0.4f, true).AddComponent<triggerAnimacion>();
            var parts = new List<Transform> { moto.transform, bodyP.transform, bodyTrigger.transform };
            foreach (var part in new[] { ("front forkP", 0.7f, -0.2f), ("rear forkP", -0.7f, -0.2f), ("front wheelP", 0.8f, -0.6f), ("rear wheelP", -0.8f, -0.6f) })
            {
                GameObject go = Obj(part.Item1, moto).At(part.Item2, part.Item3);
                if (part.Item1.Contains("wheel")) go.AddComponent<SphereCollider>().radius = 0.4f;
                parts.Add(go.transform);
            }
            List<Rigidbody> bikeBodies = parts.Skip(1).Select(t => t.gameObject.AddComponent<Rigidbody>()).ToList();
            GameObject mesh = Obj("MotoMesh", moto);
            mesh.AddComponent<MeshRenderer>().enabled = false;
            mesh.AddComponent<apagarEncenderMesh>();

            // The rider: its four models, the 25 ragdoll bodies, the trick particles and the animator whose trick
            // clips end with AcabaAnimacion.
            GameObject rider = Obj("Rider", moto).At(0, 1.2f);
            animacionPersonaje animacion = rider.AddComponent<animacionPersonaje>();
            animacion.anim = rider.AddComponent<Animator>();
            animacion.anim.AddClipEvent("saltando", 1f, "AcabaAnimacion");
            GameObject[] models = new[] { "piloto", "pilotoAnimado", "pilotoNieve", "pilotoNieveAnimado" }.Select(n => Obj(n, rider)).ToArray();
            foreach (GameObject model in models) model.AddComponent<SkinnedMeshRenderer>();
            animacion.pilotoTrial = models[0];
            animacion.pilotoTrialAnimado = models[1];
            animacion.pilotoNieve = models[2];
            animacion.pilotoNieveAnimado = models[3];
            animacion.pilotoAnimadoPadre = rider;
            animacion.motorcicle = moto;
            GameObject ragdoll = Obj("Ragdoll", rider);
            animacion.rigidAnimate = Enumerable.Range(0, 25).Select(i => Obj("hueso" + i, ragdoll).AddComponent<Rigidbody>()).ToList();
            animacion.piruetaParticle = Enumerable.Range(1, 6).Select(i => Obj("PiruetaParticle" + i, rider).AddComponent<ParticleSystem>()).ToList();

            Transform[] checkpoints = Checkpoints.Select((x, i) => Obj("CheckpointPosition" + (i + 1)).At(x, 2).transform).ToArray();
            GameObject checkpoint = Obj("Checkpoint").At(Checkpoints[0], 2).Tagged("Checkpoint").Box(1, 6, 2, true);
            CheckpointJugador checkpointJugador = checkpoint.AddComponent<CheckpointJugador>();
            checkpointJugador.particleCheckpoint = Obj("CheckpointParticles", checkpoint).AddComponent<ParticleSystem>();
            checkpointJugador.particleCheckpoint1 = Obj("CheckpointParticles1", checkpoint).AddComponent<ParticleSystem>();
            checkpointJugador.rigidJugador = bikeBodies;
            checkpointJugador.moto = moto.transform;
            checkpointJugador.lastPosition = checkpoint.transform;
            checkpointJugador.listaComponentes = parts;
            checkpointJugador.listaRotacionStart = new List<Quaternion>();
            checkpointJugador.listaPosisCheck = new List<Vector3>();
            checkpointJugador.checkpointPositions = checkpoints.ToList();

            Transform[] foes = Enumerable.Range(0, rivals).Select(k => Rival(k, bikeBodies[0])).ToArray();

            GameObject canvas = UI("Canvas");
            GameObject hud = UI("HUD", canvas);
            hud.AddComponent<HudCanvas>();
            CuentaAtras cuentaAtras = UI("CuentaAtras", hud).AddComponent<CuentaAtras>();
            cuentaAtras.reloj = Picture("Reloj", cuentaAtras.gameObject);
            cuentaAtras.goImage = Picture("Go", cuentaAtras.gameObject, Sprite("go"));
            cuentaAtras.tres = Sprite("3");
            cuentaAtras.dos = Sprite("2");
            cuentaAtras.uno = Sprite("1");
            cuentaAtras.go = cuentaAtras.goImage.sprite;
            GameObject minimap = UI("Minimap", hud);
            RectTransform inicioMiniMap = (RectTransform)UI("InicioMiniMap", minimap).transform;
            RectTransform metaRadar = (RectTransform)UI("MetaRadar", minimap).At(100, 0).transform;
            RectTransform[] markers = checkpoints.Select((c, i) => Marker("CheckpointMarker" + (i + 1), minimap)).ToArray();
            for (int i = 0; i < markers.Length; i++)
            {
                CheckpointMinimapaScript marker = markers[i].gameObject.AddComponent<CheckpointMinimapaScript>();
                marker.objCheckPoint = checkpoints[i];
                marker.metaRadar = metaRadar;
                marker.metaPista = meta.transform;
                marker.inicioMiniMap = inicioMiniMap;
                marker.inicioPista = salida;
            }
            minimap.AddComponent<Minimap>().Set("raceStart", salida).Set("raceEnd", meta.transform).Set("player", moto.transform)
                .Set("foes", foes).Set("checkpoints", checkpoints).Set("checkpointIndicators", markers)
                .Set("playerIndicator", Marker("PlayerIndicator", minimap))
                .Set("foeIndicators", new[] { Marker("FoeIndicator1", minimap), Marker("FoeIndicator2", minimap) });
            Prefabs.GameplayCanvas();

            GameObject panelScore = UI("PanelScore", canvas);
            ScoreScript score = panelScore.AddComponent<ScoreScript>();
            score.metaCarrera = meta.transform;
            score.player1 = moto.transform;
            score.cpuPlayer = foes[0];
            score.textoPrimero = Label("TextoPrimero", panelScore);
            score.textoSegundo = Label("TextoSegundo", panelScore);
            score.imagenPrimero = Picture("ImagenPrimero", panelScore);
            score.imagenSegundo = Picture("ImagenSegundo", panelScore);
            score.spriteJugador = Sprite("Jugador");
            score.spriteCPU = Sprite("CPU");
            score.textScorePrimero = Label("TextScorePrimero", panelScore);
            score.textScoreSegundo = Label("TextScoreSegundo", panelScore);

            GameObject menu = UI("MenuFinish", canvas, false);
            if (rivals == 1)
            {
                FinishPopup popup = UI("FinishPopup", menu).AddComponent<FinishPopup>();
                popup.raceResultText = Label("RaceResultText", popup.gameObject);
                popup.upperEntry = Entry("UpperEntry", popup.gameObject);
                popup.lowerEntry = Entry("LowerEntry", popup.gameObject);
            }
            else
            {
                FinishPopupLevel4 popup = UI("FinishPopupLevel4", menu).AddComponent<FinishPopupLevel4>();
                popup.raceResultText = Label("RaceResultText", popup.gameObject);
                popup.entries = new[] { Entry("Entry1", popup.gameObject), Entry("Entry2", popup.gameObject), Entry("Entry3", popup.gameObject) };
                Table(menu);
            }
            GameObject money = UI("PanelDinero", menu);
            money.AddComponent<PanelDinero>().textoDinero = Label("TextoDinero", money).gameObject;

            BodyTrigger body = bodyTrigger.AddComponent<BodyTrigger>();
            body.bonesCrackSound = new AudioClip { name = "bonesCrack" };
            body.hitSound = new AudioClip { name = "hit" };
            body.oohCrowdSound = new AudioClip { name = "oohCrowd" };
            body.takeHelmet = new AudioClip { name = "takeHelmet" };
            body.menuFinish = menu;
            body.botonNext = Button("NextButton", menu, body.NextLevel).gameObject;
            Label("NextText", body.botonNext, "Next");
            body.hud = hud;
            body.pilotoAnimado = models[1];
            body.particulasDeLuz = particulas;
        }

        /// <summary>An AI bike beside the player: body, wheels, airborne trigger, ray points and its checkpoint keeper.</summary>
        private static Transform Rival(int index, Rigidbody playerBody)
        {
            string s = index == 0 ? "" : "2";
            GameObject root = Obj("MotoIA" + s).At(0, 1, index == 0 ? 3 : -3);
            Rigidbody bodyIA = Obj("bodyIA" + s, root).Tagged("IA").Box(1.6f, 0.6f, 0.8f).AddComponent<Rigidbody>();
            Rigidbody front = Wheel("front wheelIA" + s, root, 0.8f), rear = Wheel("rear wheelIA" + s, root, -0.8f);
            GameObject trigger = Obj("triggerAnimacionIA" + s, bodyIA.gameObject).At(0, -1).Box(0.4f, 0.4f, 0.4f, true);
            foreach (var ray in new[] { ("InicioRay", 0.8f, -0.6f), ("FinalRay", 0.8f, -1.2f), ("RuedaAtrasRay", -0.8f, -0.6f), ("AbajoRay", -0.8f, -1.2f), ("HorizontalInicioRay", 1.4f, -0.5f), ("HorizontalFinRay", 3f, -0.5f) })
                Obj(ray.Item1 + s, root).At(ray.Item2, ray.Item3);
            if (index == 0)
            {
                trigger.AddComponent<TriggerAnimacionIA>();
                InteligenciaArtificial ia = root.AddComponent<InteligenciaArtificial>();
                ia.bodyIA = bodyIA; ia.frontWheelIA = front; ia.rearWheelIA = rear; ia.body = playerBody;
            }
            else
            {
                trigger.AddComponent<TriggerAnimacionIANivel4>();
                InteligenciaArtificialNivel4 ia = root.AddComponent<InteligenciaArtificialNivel4>();
                ia.bodyIA = bodyIA; ia.frontWheelIA = front; ia.rearWheelIA = rear; ia.body = playerBody;
            }
            CheckpointIA checkpoint = root.AddComponent<CheckpointIA>();
            checkpoint.rigidIA = new List<Rigidbody> { bodyIA, front, rear };
            checkpoint.motoIA = checkpoint.lastPositionIA = root.transform;
            checkpoint.listaComponentesIA = new List<Transform> { root.transform, bodyIA.transform, front.transform, rear.transform };
            checkpoint.listaRotacionStartIA = new List<Quaternion>();
            checkpoint.listaPosisCheckIA = new List<Vector3>();
            int layer = LayerMask.NameToLayer("MotorcycleIA");
            foreach (Transform t in root.GetComponentsInChildren<Transform>()) t.gameObject.layer = layer;
            return root.transform;
        }

        private static Rigidbody Wheel(string name, GameObject parent, float x)
        {
            GameObject wheel = Obj(name, parent).At(x, -0.6f);
            wheel.AddComponent<SphereCollider>().radius = 0.4f;
            return wheel.AddComponent<Rigidbody>();
        }

        private static GameObject Box(this GameObject go, float x, float y, float z, bool trigger = false)
        {
            BoxCollider box = go.AddComponent<BoxCollider>();
            box.size = new Vector3(x, y, z);
            box.isTrigger = trigger;
            return go;
        }

        private static RectTransform Marker(string name, GameObject parent) => (RectTransform)Picture(name, parent).transform;

        /// <summary>A results row: name, time, points and tricks texts.</summary>
        private static FinishPopupEntry Entry(string name, GameObject parent)
        {
            GameObject row = UI(name, parent);
            return row.AddComponent<FinishPopupEntry>().Set("playerNameText", Label(name + "Name", row)).Set("timeText", Label(name + "Time", row))
                .Set("pointsText", Label(name + "Points", row)).Set("acrobaticsCountText", Label(name + "Tricks", row));
        }

        /// <summary>The level-4 table of MenuFinishScriptNivel4: its column headers and three rows.</summary>
        private static void Table(GameObject menu)
        {
            GameObject table = UI("TablaNivel4", menu);
            foreach (string header in new[] { "TextAviso", "Acrobacias", "Puntos", "Tiempo" }) Label(header, table);
            MenuFinishScriptNivel4 script = table.AddComponent<MenuFinishScriptNivel4>();
            script.textoWinOrLose = Label("TextoWinOrLose", table);
            script.nameArriba = Label("NameArriba", table);
            script.tiempoArriba = Label("TiempoArriba", table);
            script.puntuacionArriba = Label("PuntuacionArriba", table);
            script.numeroAcriobaciasArriba = Label("AcrobaciasArriba", table);
            script.nameAbajo = Label("NameAbajo", table);
            script.tiempoAbajo = Label("TiempoAbajo", table);
            script.puntuacionAbajo = Label("PuntuacionAbajo", table);
            script.numeroAcrobaciasAbajo = Label("AcrobaciasAbajo", table);
            script.nameAbajoDelTodo = Label("NameAbajoDelTodo", table);
            script.tiempoAbajoDelTodo = Label("TiempoAbajoDelTodo", table);
            script.puntuacionAbajoDelTodo = Label("PuntuacionAbajoDelTodo", table);
            script.numeroAcrobaciasAbajoDelTodo = Label("AcrobaciasAbajoDelTodo", table);
        }
    }
}
