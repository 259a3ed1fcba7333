/*
 * Builds the information list and the credits by hand from game objects, then drives them with
 * EngineHost frames and mouse input. The list test checks that one frame puts the rows under the
 * scroll area and routes their input to the list's touch area, that switching the scroller off and
 * on keeps the background tiling, and that a flick on a row scrolls to the end. The credits test
 * checks the scroll speed and the loop, and that tapping the logo and then the share button
 * appends their addresses to OpenedUrls in that order.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Job 14: the information list, the credits and sharing.</summary>
    public class InformationTests
    {
        [Fact]
        public void TheInformationRowsScrollToTheEndWhenARowIsFlickedAlsoAfterTheListIsSwitchedOffAndOn()
        {
            Host.StartGame();
            GameObject.Find("PersistentObject").GetComponent<SceneManager>().StartScene("InformationScene");
            // An orthographic size of 20 fits the list and the taps at x = ±10 in view.
            Host.TouchCamera(20f);
            GameObject list = new GameObject("InfoList");
            GameObject touch = StageScene.Child(list, "TouchArea");
            touch.AddComponent<BoxCollider>();
            touch.AddComponent<InputBehaviour>();
            GameObject area = StageScene.Child(list, "ScrollArea");
            foreach (string piece in new[] { "ScrollBackgroundMiddle", "ScrollBackgroundTop", "ScrollBackgroundBottom" })
            {
                StageScene.Child(StageScene.Child(area, piece), "PlaneMesh").AddComponent<MeshRenderer>();
            }
            ScrollAreaScript scroller = list.AddComponent<ScrollAreaScript>();
            // Six rows, Info0 to Info5, each with a collider button one unit nearer the camera
            // than the row, so presses land on the button.
            for (int i = 0; i < 6; i++)
            {
                GameObject row = new GameObject("Info" + i);
                row.transform.localScale = new Vector3(10, 5, 1);
                GameObject button = StageScene.Child(row, "Button");
                button.transform.localPosition = new Vector3(0, 0, -1);
                button.transform.localScale = new Vector3(10, 4, 1);
                button.AddComponent<BoxCollider>();
                button.AddComponent<InputBehaviour>();
            }
            new GameObject("Information").AddComponent<InformationDisplay>().scroller = scroller;
            // One frame runs every Start. Afterwards the rows hang under ScrollArea, and each row
            // button's input has the touch area's input as its parent, so drags that start on a
            // row reach the list.
            EngineHost.RunFrame(Host.Frame);
            Assert.Equal(area.transform, GameObject.Find("Info5").transform.parent);
            Assert.Same(touch.GetComponent<InputBehaviour>(), GameObject.Find("Info1").transform.FindChild("Button").GetComponent<InputBehaviour>().parent);
            // The tiling is read before the toggle; after switching the scroller off and on, the
            // vertical tiling must be the same as before.
            Material middle = area.transform.FindChild("ScrollBackgroundMiddle").FindChild("PlaneMesh").renderer.material;
            Vector2 tiling = middle.mainTextureScale;
            scroller.enabled = false;
            scroller.enabled = true;
            Assert.Equal(tiling.y, middle.mainTextureScale.y);

            Vector3 row1 = GameObject.Find("Info1").transform.position;
            // Press on Info1, move 6 units up while it is held for one frame, release, then let 30
            // frames settle the scroll.
            EngineHost.SetMouse(Host.ScreenPoint(row1), true);
            EngineHost.RunFrame(Host.Frame);
            EngineHost.SetMouse(Host.ScreenPoint(row1 + new Vector3(0, 6, 0)), true);
            EngineHost.RunFrame(Host.Frame);
            EngineHost.SetMouse(Host.ScreenPoint(row1 + new Vector3(0, 6, 0)), false);
            Host.RunFrames(30);
            // The flick carries the area to its end, 20.5 units up, and Info1 moves with it by the
            // same amount.
            Assert.Equal(20.5f, area.transform.localPosition.y, 3);
            Assert.Equal(row1.y + 20.5f, GameObject.Find("Info1").transform.position.y, 3);
        }

        [Fact]
        public void TheCreditsScrollAndLoopAndTheLogoAndTheShareButtonOpenTheirAddresses()
        {
            Host.StartGame();
            Host.TouchCamera(20f);
            GameObject credits = new GameObject("Credits");
            // At 30 units per second, 60 frames of 1/60 s move the credits to y = 30.
            credits.AddComponent<CreditsDisplacement>().scrollSpeed = 30f;
            Host.RunFrames(60);
            Assert.Equal(30f, credits.transform.localPosition.y, 1);
            // Within the next 40 frames, before y would reach 50, the credits wrap back below 0.
            Host.RunFrames(40);
            Assert.True(credits.transform.localPosition.y < 0f);

            // The kills total is put into the shared text, which shows up URL-encoded in the name
            // parameter.
            Host.Stat("Kills").Value = 33;
            Host.Button("Logo", new Vector3(-10, 0, 0), typeof(CreditsBravanoLogoBehaviour));
            Host.Button("Share", new Vector3(10, 0, 0), typeof(FacebookButtonBehaviour));
            // One frame lets the buttons' Start run before the taps.
            EngineHost.RunFrame(Host.Frame);
            Host.Tap(new Vector3(-10, 0, 0));
            Host.Tap(new Vector3(10, 0, 0));
            Assert.Equal("http://www.studio.example", EngineHost.OpenedUrls[0]);
            Assert.StartsWith("https://www.facebook.com/dialog/feed?", EngineHost.OpenedUrls[1]);
            Assert.Contains("name=Orcs+defeated%3A+33&", EngineHost.OpenedUrls[1]);
        }
    }
}
