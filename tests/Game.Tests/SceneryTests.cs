/*
 * Checks the scenery scripts from an empty scene after a fixed number of frames: moving clouds,
 * carrousel and orcs, a sinking island, scrolling and frame-animated textures, weather, and a
 * layout that pins objects to the screen edges. Add makes each object inactive with the given
 * number of materials, so fields can be set before any script starts. The first test switches all
 * its objects on together and then runs frames. The expected values match 60 frames a second.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Job 17: the moving and animated scenery.</summary>
    public class SceneryTests
    {
        private static T Add<T>(string name, int materials = 2) where T : Component
        {
            GameObject go = new GameObject(name);
            go.active = false;
            go.AddComponent<MeshRenderer>().materials = StageScene.Materials(materials);
            T script = go.AddComponent<T>();
            return script;
        }

        [Fact]
        public void SceneryMovesWrapsAndAnimatesWithTime()
        {
            EngineHost.Reset("Test");
            CloudsMovement clouds = Add<CloudsMovement>("Clouds");
            clouds.speed = 30f;
            clouds.transform.localPosition = new Vector3(45, 0, 0);
            CarrouselDisplay carrousel = Add<CarrouselDisplay>("Carrousel");
            carrousel.moveSpeed = 30f;
            carrousel.transform.localPosition = new Vector3(45, 0, 0);
            FloatingIslandDisplay island = Add<FloatingIslandDisplay>("Island");
            island.moveSpeed = 1f;
            OrcDisplacement orcs = Add<OrcDisplacement>("Orcs");
            orcs.scrollSpeed = 60f;
            orcs.transform.localPosition = new Vector3(40, 0, 0);
            MovingTextures moving = Add<MovingTextures>("Moving");
            AnimatedTextureExtendedUV animated = Add<AnimatedTextureExtendedUV>("Animated");
            KeyFrameAnimation keyFrames = Add<KeyFrameAnimation>("KeyFrames");
            keyFrames.numeroColumnas = 4;
            keyFrames.numeroFilas = 2;
            keyFrames.numeroFrames = 8;
            keyFrames.numeroRepeticiones = 1;
            keyFrames.velocidadAnimacion = 12f;
            List<GameObject> ended = new List<GameObject>();
            keyFrames.onAnimationEnded += go => ended.Add(go);
            WeatherEffects weather = Add<WeatherEffects>("Weather");
            // Every object is switched on in the same step, so all of them start together and see
            // the same number of frames.
            foreach (Component c in new Component[] { clouds, carrousel, island, orcs, moving, animated, keyFrames, weather }) c.gameObject.active = true;

            Host.RunFrames(31);
            // The clouds start at x = 45 with speed 30 and are expected at -30, so they have
            // wrapped round.
            Assert.Equal(-40f + 20 * 0.5f, clouds.transform.localPosition.x, 2);
            Assert.False(carrousel.haciaUnLado);
            Assert.Equal(-7f, carrousel.transform.localPosition.z);
            // With moveSpeed 1, the island has sunk 31/60 of a unit after 31 frames.
            Assert.Equal(-31f / 60f, island.transform.position.y, 2);
            Assert.True(orcs.transform.localPosition.x < 0f);
            // The second material scrolls 0.05 per 60 frames, so after 31 frames its offset is
            // 0.05 × 31/60.
            Assert.Equal(0.05f * 31f / 60f, moving.renderer.materials[1].mainTextureOffset.y, 3);
            // Four columns and two rows give frames 0.25 wide and 0.5 high. At 12 animation frames
            // a second, 31 frames is frame 6: column 2 gives an x offset of 0.5, and the second
            // row gives a y offset of 0.
            Assert.Equal(new Vector2(0.25f, 0.5f).x, keyFrames.renderer.materials[0].mainTextureScale.x);
            Assert.Equal(0.5f, keyFrames.renderer.materials[0].mainTextureOffset.x, 3);
            Assert.Equal(0f, keyFrames.renderer.materials[0].mainTextureOffset.y, 3);
            Assert.Empty(ended);
            Assert.False(animated.gameObject.active);
            // After 41 frames, about 8.2 animation frames have passed, so the single run of 8
            // frames has ended and the end event has fired.
            Host.RunFrames(10);
            Assert.Contains(keyFrames.gameObject, ended);
        }

        [Fact]
        public void TheLayoutPinsItsObjectsToTheScreenEdges()
        {
            EngineHost.Reset("Test");
            GameObject camera = new GameObject("Main Camera");
            camera.AddComponent<Camera>().orthographicSize = 30f;
            GameObject top = new GameObject("Top");
            GameObject bottom = new GameObject("Bottom");
            GameObject layoutObject = new GameObject("Layout");
            layoutObject.active = false;
            LayoutManager layout = layoutObject.AddComponent<LayoutManager>();
            layout.Top.Add(top);
            layout.Bottom.Add(bottom);
            layoutObject.active = true;
            EngineHost.RunFrame(Host.Frame);
            // An orthographic size of 30 makes the view span y = -30 to 30. The top object is
            // expected 1 unit below the top edge and the bottom object 2 units above the bottom
            // edge.
            Assert.Equal(30f - 1f, top.transform.position.y, 3);
            Assert.Equal(-30f + 2f, bottom.transform.position.y, 3);
        }
    }
}
