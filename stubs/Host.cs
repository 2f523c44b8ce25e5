// The host side of the engine stand-in: what Unity's player loop and a player's hands do. Tests and
// the example build a scene's objects with it, advance frames and click, press and drag as a player.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace StandIn
{
    public static class Host
    {
        /// <summary>Seconds of game time that each frame adds.</summary>
        public const float Step = 0.02f;

        public static IReadOnlyList<string> Log { get { return World.log; } }
        /// <summary>What the scripts and the engine reported as errors, caught exceptions included.</summary>
        public static IReadOnlyList<string> Errors { get { return World.errors; } }

        /// <summary>An empty world: no objects, assets, saved values, events or time.</summary>
        public static void NewWorld()
        {
            World.Reset();
            Time.time = Time.realtimeSinceStartup = Time.deltaTime = 0;
            Input.EndFrame();
            Input.held[0] = false;
            Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
            PlayerPrefs.DeleteAll();
            GA.API.Design.Events.Clear();
            Application.loadedLevelName = "";
        }

        /// <summary>Starts building the named scene, as the engine's level loading does.</summary>
        public static void LoadScene(string name)
        {
            Application.LoadLevel(name);
            World.EndOfFrame();
        }

        /// <summary>An object kept out of the scene, to be instantiated or registered as a resource.</summary>
        public static GameObject Prefab(string name) { return new GameObject(name, true); }

        public static void Register(string path, Object asset) { World.resources[path] = asset; }

        /// <summary>Every active object of the scene with that name, in the order they were made.</summary>
        public static GameObject[] FindAll(string name)
        {
            return World.objects.Where(g => g.name == name && g.InScene && g.activeInHierarchy).ToArray();
        }

        public static void Frame() { Frame(() => { }); }

        public static void Frames(int count) { for (int i = 0; i < count; i++) Frame(); }

        /// <summary>Lets that much game time pass, and one frame more for what was waiting on it.</summary>
        public static void Advance(float seconds) { Frames((int)System.Math.Ceiling(seconds / Step) + 1); }

        public static Vector3 MousePosition { get { return Input.mousePosition; } set { Input.mousePosition = value; } }

        public static void Press(KeyCode key)
        {
            Input.keysDown.Add(key);
            Frame();
        }

        /// <summary>Mouse down on the target, then up on the next frame; null clicks where nothing listens.</summary>
        public static void Click(GameObject target)
        {
            MouseDown(target);
            MouseUp(target);
        }

        /// <summary>Mouse down on the target, moves of the mouse while held (OnMouseDrag), then up.</summary>
        public static void Drag(GameObject target, params Vector2[] moves)
        {
            MouseDown(target);
            foreach (var move in moves)
            {
                Input.axes["Mouse X"] = move.x;
                Input.axes["Mouse Y"] = move.y;
                Input.mousePosition = Input.mousePosition + (Vector3)move;
                Frame(() => Send(target, "OnMouseDrag"));
            }
            MouseUp(target);
        }

        public static void MouseDown(GameObject target)
        {
            Input.held[0] = Input.down[0] = true;
            Frame(() => Send(target, "OnMouseDown"));
        }

        public static void MouseUp(GameObject target)
        {
            Input.held[0] = false;
            Input.up[0] = true;
            Frame(() => { Send(target, "OnMouseUp"); Send(target, "OnMouseUpAsButton"); });
        }

        /// <summary>A player reaches an object only while it is active and its collider, where it has one, is on.</summary>
        public static bool Clickable(GameObject target)
        {
            if (target == null || !target.InScene || !target.activeInHierarchy) return false;
            var c3 = target.components.OfType<Collider>().ToList();
            var c2 = target.components.OfType<Collider2D>().ToList();
            return c3.Count + c2.Count == 0 || c3.Any(c => c.enabled) || c2.Any(c => c.enabled);
        }

        static void Send(GameObject target, string message)
        {
            if (Clickable(target))
                foreach (var b in World.Scripts(target)) World.Send(b, message);
        }

        static void Frame(System.Action mouse)
        {
            World.Frame(Step, mouse);
            Input.EndFrame();
        }
    }
}
