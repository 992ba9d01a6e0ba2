/*
 * Checks the utility library's extension methods on audio mixers, cameras, materials, game
 * objects, UI controls and canvas groups, along with a generic singleton base and a component that
 * reads cells from tab-separated sheets at a URL. Each fact builds its objects with the Obj and UI
 * helpers and asserts directly on the resulting engine state or on log lines. The Cell helper
 * turns the sheet component's callback into a return value by running frames until the text
 * arrives or the wait runs out, so the downloads can finish inside a single fact.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using Extensions.UnityEngine;
using Extensions.UnityEngine.UI;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using WelbeVo;
using Xunit;
using static Host.Kit;

namespace Game.Tests
{
    /// <summary>The utility library's calls on engine objects, with frames run through the engine stand-in.</summary>
    public class UnityLibraryTests : GameTest
    {
        [Fact]
        public void MixerVolumeCameraTextureAndMaterialOffsets()
        {
            // A parameter is exposed before it is set or read; GetFloatAsLinear on a name that was
            // never exposed, like Missing below, yields linear 0.
            var mixer = new AudioMixer();
            mixer.Expose("Music", 0);
            // Linear 0.5 is stored in decibels, 20·log10(0.5) ≈ −6.0206, which GetFloat returns as
            // is and GetFloatAsLinear converts back to 0.5.
            mixer.SetFloatAsLinear("Music", 0.5f);
            mixer.GetFloat("Music", out float decibels);
            Assert.Equal(-6.0206f, decibels, 4);
            mixer.GetFloatAsLinear("Music", out float linear);
            Assert.Equal(0.5f, linear, 5);
            // Linear 0 has no finite decibel value, and it reads back as 0.002 rather than 0, so a
            // zero does not round-trip exactly.
            mixer.SetFloatAsLinear("Music", 0f);
            mixer.GetFloatAsLinear("Music", out linear);
            Assert.Equal(0.002f, linear, 5);
            mixer.GetFloatAsLinear("Missing", out linear);
            Assert.Equal(0f, linear);

            Camera camera = Obj("Camera").AddComponent<Camera>();
            // Two distinct textures are used so that the Same checks below would catch a render
            // that replaced or reset either the camera's target or the global active texture; the
            // shot itself takes the requested 64×32 size, not the target's 8×8.
            var target = new RenderTexture(8, 8, 24, RenderTextureFormat.Default);
            var active = new RenderTexture(4, 4, 24, RenderTextureFormat.Default);
            camera.targetTexture = target;
            RenderTexture.active = active;
            Texture2D shot = camera.RenderToTexture2D(64, 32);
            Assert.Equal(new[] { 64, 32 }, new[] { shot.width, shot.height });
            Assert.Same(target, camera.targetTexture);
            Assert.Same(active, RenderTexture.active);

            var material = new Material("Road");
            // OffsetTexture adds to the current offset: (0.9, 0.4) + (0.1, 0.1) = (1.0, 0.5), with
            // no wrapping when no third argument is given.
            material.SetTextureOffset("_MainTex", new Vector2(0.9f, 0.4f));
            material.OffsetTexture("_MainTex", new Vector2(0.1f, 0.1f));
            Assert.Equal(new Vector2(1.0f, 0.5f), material.mainTextureOffset);
            // With a third argument the sum wraps: 1.0 + 0.3 = 1.3 becomes 0.3 with 1, while
            // OffsetTextureY without one gives plain 0.5 − 0.1 = 0.4.
            material.OffsetTextureX("_MainTex", 0.3f, 1);
            material.OffsetTextureY("_MainTex", -0.1f);
            Assert.Equal(0.3f, material.mainTextureOffset.x, 5);
            Assert.Equal(0.4f, material.mainTextureOffset.y, 5);
            material.SetTextureOffsetX("_MainTex", 0f);
            // Wrapping also brings negatives into range: 0 − 0.25 becomes 0.75.
            material.OffsetTextureX("_MainTex", -0.25f, 1);
            Assert.Equal(0.75f, material.mainTextureOffset.x, 5);
            // Without wrapping, 0.75 + 0.5 stays 1.25; SetTextureOffsetY then overwrites only y.
            material.OffsetTextureX("_MainTex", 0.5f);
            material.SetTextureOffsetY("_MainTex", 0f);
            Assert.Equal(new Vector2(1.25f, 0f), material.mainTextureOffset);
        }

        [Fact]
        public void ComponentsAreFoundByInterface()
        {
            GameObject ads = Obj("Ads");
            // GetComponentsOfInterface lists matching components in the order they were added,
            // AdMob before Unity Ads.
            var admob = ads.AddComponent<AdmobAdsAdapter>();
            var unity = ads.AddComponent<UnityAdsAdapter>();
            Assert.Same(admob, ads.GetComponentOfInterface<IBannerProvider>());
            Assert.Same(unity, ads.GetComponentOfInterface<ISkippableVideoProvider>());
            Assert.Equal(new object[] { admob, unity }, ads.GetComponentsOfInterface<IRewardedVideoProvider>());
            Assert.Null(ads.GetComponentOfInterface<IAchievementsAdapter>());
            Assert.True(ads.HasComponent<UnityAdsAdapter>());
            Assert.False(ads.HasComponent<AdsManager>());

            // Passing a class rather than an interface gives null or an empty array and logs a
            // warning on each call, hence exactly two such lines.
            Assert.Null(ads.GetComponentOfInterface<AdsAdapter>());
            Assert.Empty(ads.GetComponentsOfInterface<AdsAdapter>());
            Assert.Equal(2, Log.FindAll(line => line == "WelbeVo.AdsAdapter is not an actual interface.").Count);
        }

        [Fact]
        public void UiScrollsSetsSilentlyAndTogglesCanvasGroups()
        {
            // The view is 300 wide and the content 800, so the content's x can range from 0 to
            // −500; OffsetHorizontal moves it left by the amount and clamps: −100 − 50 = −150,
            // then −1150 clamps to −500, and +1500 clamps to 0.
            GameObject view = UI("View");
            ((RectTransform)view.transform).sizeDelta = new Vector2(300, 100);
            var content = (RectTransform)UI("Content", view).transform;
            content.sizeDelta = new Vector2(800, 100);
            content.anchoredPosition = new Vector2(-100, 5);
            ScrollRect scroll = view.AddComponent<ScrollRect>();
            scroll.content = content;
            scroll.OffsetHorizontal(50);
            Assert.Equal(new Vector2(-150, 5), content.anchoredPosition);
            scroll.OffsetHorizontal(1000);
            Assert.Equal(-500f, content.anchoredPosition.x);
            scroll.OffsetHorizontal(-2000);
            Assert.Equal(0f, content.anchoredPosition.x);
            // Content narrower than the view leaves no range to scroll, so x stays at 0.
            content.sizeDelta = new Vector2(200, 100);
            scroll.OffsetHorizontal(50);
            Assert.Equal(0f, content.anchoredPosition.x);

            // SetSilent changes each control's value without invoking onValueChanged, so the one
            // counter shared by all three listeners must stay at 0.
            int callbacks = 0;
            Slider slider = UI("Slider").AddComponent<Slider>();
            slider.onValueChanged.AddListener(v => callbacks++);
            Scrollbar scrollbar = UI("Scrollbar").AddComponent<Scrollbar>();
            scrollbar.onValueChanged.AddListener(v => callbacks++);
            Toggle toggle = UI("Toggle").AddComponent<Toggle>();
            toggle.onValueChanged.AddListener(v => callbacks++);
            slider.SetSilent(0.7f);
            scrollbar.SetSilent(0.3f);
            toggle.SetSilent(true);
            Assert.Equal(0.7f, slider.value);
            Assert.Equal(0.3f, scrollbar.value);
            Assert.True(toggle.isOn);
            Assert.Equal(0, callbacks);

            // DisableAllInteraction keeps the group visible at alpha 1; HideAndDeactivate also
            // drops alpha to 0, yet the game object stays active, and ShowAndActivate restores all
            // three values.
            CanvasGroup group = UI("Panel").AddComponent<CanvasGroup>();
            group.DisableAllInteraction();
            Assert.Equal((1f, false, false), (group.alpha, group.interactable, group.blocksRaycasts));
            group.EnableAllInteraction();
            Assert.Equal((1f, true, true), (group.alpha, group.interactable, group.blocksRaycasts));
            group.HideAndDeactivate();
            Assert.Equal((0f, false, false), (group.alpha, group.interactable, group.blocksRaycasts));
            Assert.True(group.gameObject.activeSelf);
            group.ShowAndActivate();
            Assert.Equal((1f, true, true), (group.alpha, group.interactable, group.blocksRaycasts));

            // A raycast target that draws nothing: its mesh is cleared.
            Graphic blocker = UI("Blocker").AddComponent<NonDrawingGraphic>();
            // A vertex is added first so that clearing can be observed; reflection is needed
            // because OnPopulateMesh is not public.
            var mesh = new VertexHelper();
            mesh.AddVert(Vector3.zero, Color.white, Vector2.zero);
            Assert.Equal(1, mesh.currentVertCount);
            typeof(Graphic).GetMethod("OnPopulateMesh", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(blocker, new object[] { mesh });
            Assert.Equal(0, mesh.currentVertCount);
        }

        /// <summary>
        /// Probe adds nothing, so everything checked below comes from the Singletone base.
        /// </summary>
        public class Probe : Singletone<Probe> { }

        [Fact]
        public void SingletonIsFoundOrCreatedAndFoundAgainAfterItIsDestroyed()
        {
            // No instance exists before the first read; reading instance creates a game object
            // named after the type, later reads return the same component, and after that object
            // is destroyed a component added by hand is found instead of a new one being created.
            Assert.True(Probe.IsDestroyed);
            Probe created = Probe.instance;
            Assert.Equal("Probe", created.gameObject.name);
            Assert.Same(created, Probe.instance);
            Assert.False(Probe.IsDestroyed);
            UnityEngine.Object.Destroy(created.gameObject);
            Assert.True(Probe.IsDestroyed);
            Probe placed = Obj("Placed").AddComponent<Probe>();
            Assert.Same(placed, Probe.instance);
        }

        /// <summary>
        /// Requests a cell and waits for its callback; text must still be null right after the
        /// request, so the result has to arrive on a later frame. Frames are run with a 1 ms sleep
        /// up to 2000 times, and null is returned if no text arrives by then, as for a failed
        /// download.
        /// </summary>
        private static string Cell(GoSheets sheets, string url, int column, int row)
        {
            string text = null;
            sheets.GetCell(url, column, row, (u, c, r, t) =>
            {
                // The callback hands back the url, column and row of its request, and these must
                // match exactly.
                Assert.Equal((url, column, row), (u, c, r));
                text = t;
            });
            Assert.Null(text);
            for (int i = 0; text == null && i < 2000; i++)
            {
                Engine.Frame();
                Thread.Sleep(1);
            }
            return text;
        }

        [Fact]
        public void SheetCellsAreReadFromTheUrlOnceAndCached()
        {
            Directory.CreateDirectory(DataDir);
            string path = Path.Combine(DataDir, "sheet.tsv");
            // Rows are split on newlines and cells on tabs, with columns and rows counted from 1:
            // (2, 2) is 42, and the last row, which has more cells than the header, still gives a
            // and bb.
            File.WriteAllText(path, "name\tscore\nalice\t42\nbob\t7\na\tbb\tccc");
            string url = new Uri(path).AbsoluteUri;
            GoSheets sheets = Obj("Sheets").AddComponent<GoSheets>();

            Assert.Equal("42", Cell(sheets, url, 2, 2));
            Assert.Equal("a", Cell(sheets, url, 1, 4));
            Assert.Equal("bb", Cell(sheets, url, 2, 4));

            // The sheet is cached after the first read, so rewriting the file changes nothing
            // until ClearCache.
            File.WriteAllText(path, "changed");
            Assert.Equal("name", Cell(sheets, url, 1, 1));
            sheets.ClearCache();
            Assert.Equal("changed", Cell(sheets, url, 1, 1));

            // A failed download is not cached: the sheet is fetched again once it is there.
            string late = Path.Combine(DataDir, "late.tsv"), lateUrl = new Uri(late).AbsoluteUri;
            Assert.Null(Cell(sheets, lateUrl, 1, 1));
            File.WriteAllText(late, "x");
            Assert.Equal("x", Cell(sheets, lateUrl, 1, 1));
        }
    }
}
