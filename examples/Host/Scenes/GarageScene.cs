using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Host.Kit;

namespace Host
{
    /// <summary>
    /// The older garage scene "menu": the rider and bike previews with their materials, the title panel with the video
    /// and home buttons, the selection panel with ControlTraje's nine slots (one ControlTraje a slot) and shopScript's
    /// rider toggle, locks, prices and buy buttons, the video panel, the money panel and the name field.
    /// </summary>
    public static class GarageScene
    {
        public static void Build()
        {
            GameObject moto = Obj("Moto", null, false);
            GameObject piloto = Obj("Piloto");
            GameObject mangaCorta = Obj("PilotoMangaCorta", piloto);
            GameObject mangaLarga = Obj("PilotoMangaLarga", piloto, false);
            var materials = new[] { new Material("GarageMoto"), new Material("GarageCascoMC"), new Material("GarageTrajeMC"), new Material("GarageTrajeML"), new Material("GarageCascoML") };
            var textures = new List<Texture>[materials.Length];
            for (int i = 0; i < textures.Length; i++) textures[i] = new List<Texture>(Textures(materials[i].name, Prefabs.TextureCount));

            GameObject canvas = UI("Canvas");
            MainMenuScene.MoneyPanel(canvas);
            MainMenuScene.NameInput(canvas);
            GameObject selection = UI("SelectionPanel", canvas);
            GameObject videoPanel = UI("VideoPanel", canvas, false);

            GameObject titlePanel = UI("TitlePanel", canvas);
            PanelTituloTienda title = titlePanel.AddComponent<PanelTituloTienda>();
            title.imagePlus = Picture("Plus", Button("VideoButton", titlePanel, title.VerVideo).gameObject, Sprite("Plus")).gameObject;
            Button("HomeButton", titlePanel, title.BotonInicio);
            title.panelVerVideo = videoPanel;
            title.panelSeleccionPiloto = selection;
            title.moto = moto;
            title.piloto = piloto;

            VerVideoTienda video = videoPanel.AddComponent<VerVideoTienda>();
            video.panelTituloTienda = titlePanel;
            Button("WatchButton", videoPanel, video.BotonVerVideo);

            shopScript shop = selection.AddComponent<shopScript>();
            var trajes = new ControlTraje[Prefabs.TextureCount];
            Text panelTitle = Label("PanelTitle", selection);
            GameObject helmet = Button("HelmetButton", selection, () => { trajes[0].OnCategoryButtonClicked_Helmet(); shop.BotonHelmet(); }).gameObject;
            GameObject suit = Button("SuitButton", selection, () => { trajes[0].OnCategoryButtonClicked_Suit(); shop.BotonSuit(); }).gameObject;
            GameObject motorbike = Button("MotorbikeButton", selection, () => { trajes[0].OnCategoryButtonPressed_Motorbike(); shop.BotonMotorbike(); }).gameObject;
            GameObject riderButtons = UI("RiderButtons", selection);
            Image sun = Button("SunButton", riderButtons, () => trajes[0].OnSummerButtonPressed()).GetComponent<Image>();
            Image cloud = Button("CloudButton", riderButtons, () => trajes[0].OnWinterButtonPressed()).GetComponent<Image>();

            var renders = new List<GameObject>[5];
            for (int i = 0; i < renders.Length; i++) renders[i] = new List<GameObject>();
            var locks = new List<GameObject>();
            var backgrounds = new List<Image>();
            string[] renderNames = { "Moto", "SuitMC", "SuitML", "HelmetMC", "HelmetML" };
            for (int i = 0; i < trajes.Length; i++)
            {
                GameObject slot = UI("Slot" + i, selection);
                ControlTraje traje = trajes[i] = slot.AddComponent<ControlTraje>();
                backgrounds.Add(Button("Slot" + i + "Preview", slot, traje.Previsualizar).GetComponent<Image>());
                Button("Slot" + i + "Buy", slot, traje.BotonBuy);
                locks.Add(Picture("Slot" + i + "Lock", slot, Sprite("Lock")).gameObject);
                for (int r = 0; r < renders.Length; r++) renders[r].Add(Picture("Slot" + i + renderNames[r], slot, Sprite(renderNames[r] + i), false).gameObject);
                traje.indice = i;
                traje.moto = moto;
                traje.pilotoMangaCorta = mangaCorta;
                traje.pilotoMangaLarga = mangaLarga;
                traje.botonesSeleccionPiloto = riderButtons;
                traje.imgHelmet = helmet;
                traje.imgSuit = suit;
                traje.imgMotorbike = motorbike;
                traje.texturasMoto = textures[0];
                traje.texturasCascoMC = textures[1];
                traje.texturasTrajePilotoMC = textures[2];
                traje.texturasTrajePilotoML = textures[3];
                traje.texturasCascoML = textures[4];
                traje.rendersMoto = renders[0];
                traje.rendersTrajeMC = renders[1];
                traje.rendersTrajeML = renders[2];
                traje.rendersCascoMC = renders[3];
                traje.rendersCascoML = renders[4];
                traje.listaCandados = locks;
                traje.materialMoto = materials[0];
                traje.materialCascoPilotoMC = materials[1];
                traje.materialTrajePilotoMC = materials[2];
                traje.materialTrajePilotoML = materials[3];
                traje.materialCascoPilotoML = materials[4];
                traje.iluminado = Sprite("Lit");
                traje.apagado = Sprite("Unlit");
                traje.fondoGris = backgrounds;
                traje.textoTituloPanel = panelTitle;
                traje.imagenSol = sun;
                traje.imagenNube = cloud;
            }

            Button("RiderToggle", selection, shop.BotonPiloto);
            Button("BuyHelmet", selection, shop.BotonBuyCascos);
            Button("BuySuit", selection, shop.BotonBuyTrajes);
            Button("BuyMoto", selection, shop.BotonBuyMotos);
            Button("BackButton", selection, shop.BotonAtras);
            shop.pilotoMangaCorta = mangaCorta;
            shop.pilotoMangaLarga = mangaLarga;
            shop.candadoHead = Picture("HeadLock", selection, Sprite("Lock")).gameObject;
            shop.candadoBody = Picture("BodyLock", selection, Sprite("Lock")).gameObject;
            shop.candadoMoto = Picture("MotoLock", selection, Sprite("Lock")).gameObject;
            shop.precioCasco = Label("HelmetPrice", selection).gameObject;
            shop.precioBody = Label("SuitPrice", selection).gameObject;
            shop.precioMoto = Label("MotoPrice", selection).gameObject;
            shop.texturasMoto = textures[0];
            shop.texturasCascoMC = textures[1];
            shop.texturasTrajePilotoMC = textures[2];
            shop.texturasTrajePilotoML = textures[3];
            shop.texturasCascoML = textures[4];
            shop.materialMoto = materials[0];
            shop.materialCascoPilotoMC = materials[1];
            shop.materialTrajePilotoMC = materials[2];
            shop.materialTrajePilotoML = materials[3];
            shop.materialCascoPilotoML = materials[4];
            shop.indiceMoto = 3;
            shop.indiceCascoMC = 1;
            shop.indiceTrajeMC = 2;
            shop.indiceCascoML = 1;
            shop.indiceTrajeML = 2;
        }
    }
}
