/*
 * Records every InputBehaviour event as a text line per object and drives presses through
 * EngineHost's mouse state, one frame per change. A press, a move of one unit and a release over
 * the front object must give it, in order, down, drag, up, click and a drop on itself, and its
 * parent input gets the same sequence. The object behind gets nothing. Releasing away from the
 * object gives up and an empty drop without a click.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The touch input that every button and the stage use.</summary>
    public class InputTests
    {
        /// <summary>
        /// Each line starts with the given name, so the test can strip the name and compare the
        /// sequences. Drag deltas are rounded to 3 places, and a drop with no target reads none.
        /// </summary>
        private static List<string> Record(GameObject go, string name)
        {
            List<string> events = new List<string>();
            InputBehaviour input = go.GetComponent<InputBehaviour>();
            input.onDown += b => events.Add(name + " down");
            input.onUp += b => events.Add(name + " up");
            input.onClick += b => events.Add(name + " click");
            input.onDrag += (b, delta) => events.Add(name + " drag " + System.Math.Round(delta.x, 3));
            input.onDrop += (b, target) => events.Add(name + " drop " + (target == null ? "none" : target.name));
            return events;
        }

        [Fact]
        public void ThePressedObjectAndItsParentGetDownDragUpClickAndDropAndTheObjectBehindGetsNothing()
        {
            EngineHost.Reset("Test");
            GameObject camera = Host.TouchCamera(10f);
            GameObject front = Host.Button("Front", new Vector3(0, 0, 0));
            front.transform.localScale = new Vector3(4, 4, 1);
            // Behind shares Front's x and y but lies 5 units farther from the camera at z = -10,
            // so only the nearer object takes the press.
            GameObject behind = Host.Button("Behind", new Vector3(0, 0, 5));
            behind.transform.localScale = new Vector3(4, 4, 1);
            GameObject list = Host.Button("List", new Vector3(50, 50, 0));
            // List lies far from the pointer, so it receives events only through the parent link.
            front.GetComponent<InputBehaviour>().parent = list.GetComponent<InputBehaviour>();
            List<string> frontEvents = Record(front, "front");
            List<string> listEvents = Record(list, "list");
            List<string> behindEvents = Record(behind, "behind");

            EngineHost.SetMouse(Host.ScreenPoint(new Vector3(0, 0, 0)), true);
            EngineHost.RunFrame(Host.Frame);
            // GetLastPosition reports the press in world units, x = 0 here.
            Assert.Equal(0f, camera.GetComponent<InputManager>().GetLastPosition().x, 3);
            // A move of 1 world unit while held is reported as a drag of 1. The release then gives
            // up, click, and a drop onto Front itself.
            EngineHost.SetMouse(Host.ScreenPoint(new Vector3(1, 0, 0)), true);
            EngineHost.RunFrame(Host.Frame);
            EngineHost.SetMouse(Host.ScreenPoint(new Vector3(1, 0, 0)), false);
            EngineHost.RunFrame(Host.Frame);

            string[] expected = { "down", "drag 1", "up", "click", "drop Front" };
            // Substring strips "front " (6 characters) and "list " (5 characters).
            Assert.Equal(expected, frontEvents.ConvertAll(e => e.Substring(6)));
            Assert.Equal(expected, listEvents.ConvertAll(e => e.Substring(5)));
            Assert.Empty(behindEvents);

            EngineHost.SetMouse(Host.ScreenPoint(new Vector3(0, 0, 0)), true);
            EngineHost.RunFrame(Host.Frame);
            // The release at (8, 8) lies outside the 4 × 4 box.
            EngineHost.SetMouse(Host.ScreenPoint(new Vector3(8, 8, 0)), false);
            EngineHost.RunFrame(Host.Frame);
            Assert.Equal(new[] { "front up", "front drop none" }, frontEvents.GetRange(frontEvents.Count - 2, 2));
            // The first five events are from the first gesture; no click may appear after them.
            Assert.DoesNotContain("front click", frontEvents.GetRange(5, frontEvents.Count - 5));
        }
    }
}
