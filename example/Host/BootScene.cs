// The host's part: the objects of the game's boot scene, as Unity would load them.
using System.Collections.Generic;
using Eel;
using Eel.UGUI;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Host
{
    /// <summary>
    /// Builds the boot scene in code: the main camera, one manager object carrying the game's core
    /// components, the board, and the UI tree with its layer nodes, ending with the loading and
    /// busy windows.
    /// </summary>
    public static class BootScene
    {
        /// <summary>Makes the boot scene; call inside UnityStandIn.PlayerLoop.BuildScene.</summary>
        public static void Build()
        {
            var camera = new GameObject("Main Camera", typeof(Camera));
            camera.tag = "MainCamera";
            camera.transform.position = new Vector3(0, 0, -10);
            camera.GetComponent<Camera>().orthographicSize = 4.5f;

            // The manager object holds GameMgr, LockStep, Schedule, EventSystem and GameStart
            // together, so a single GetComponent call on it reaches any of them. GameMgr's camera
            // and audio source are wired by hand on the following lines.
            var game = new GameObject("GameMgr", typeof(AudioSource), typeof(GameMgr), typeof(LockStep), typeof(Schedule), typeof(EventSystem), typeof(GameStart));
            game.GetComponent<GameMgr>().mainCamera = camera.GetComponent<Camera>();
            game.GetComponent<GameMgr>().audioSource = game.GetComponent<AudioSource>();
            // EventSystem.current is set right away rather than left for the EventSystem's own
            // startup, so UI code that runs during the build can already find it.
            EventSystem.current = game.GetComponent<EventSystem>();

            var map = new GameObject("Map", typeof(MapConfigInfo));
            // The board has 17 x 5 cells of 0.9 units, so it is 15.3 units wide and 4.5 tall.
            // Placing its origin at (-7.65, -2.25), half of each size, centres the board on the
            // world origin in front of the main camera.
            map.transform.position = new Vector3(-7.65f, -2.25f, 0);
            var board = map.GetComponent<MapConfigInfo>();
            board.map_size_x = 17;
            board.map_size_y = 5;
            board.grid_size_x = 0.9f;
            board.grid_size_y = 0.9f;

            // UI positions are screen pixels: the UI camera maps a screen point to itself.
            var uiCamera = new GameObject("UICamera", typeof(Camera));
            // Centring the UI camera on the screen with a half-height of Screen.height / 2 makes
            // one world unit one pixel. At 1920x1080 the camera sits at (960, 540) with size 540.
            uiCamera.transform.position = new Vector3(Screen.width / 2f, Screen.height / 2f, -100);
            uiCamera.GetComponent<Camera>().orthographicSize = Screen.height / 2f;

            var root = new GameObject("UIRoot", typeof(RectTransform));
            var ugui = new GameObject("UGUI", typeof(RectTransform), typeof(Canvas), typeof(UGUIManager));
            ugui.transform.SetParent(root.transform, false);
            ugui.GetComponent<UGUIManager>().uiCamera_2d = uiCamera.GetComponent<Camera>();
            var rect = (RectTransform)ugui.transform;
            rect.sizeDelta = new Vector2(Screen.width, Screen.height);
            rect.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
            // Each layer path from WindowDef is built one '/' segment at a time, and segments that
            // already exist are reused. Layers sharing a prefix therefore share parent nodes, and
            // every new node is stretched to fill its parent.
            foreach (KeyValuePair<WindowDef.LayerType, string> layer in WindowDef.uGuiLayerPathDict)
            {
                Transform parent = ugui.transform;
                foreach (string name in layer.Value.Split('/'))
                {
                    Transform child = parent.Find(name);
                    if (child == null)
                    {
                        child = new GameObject(name, typeof(RectTransform)).transform;
                        child.SetParent(parent, false);
                        var stretch = (RectTransform)child;
                        stretch.anchorMin = Vector2.zero;
                        stretch.anchorMax = Vector2.one;
                        stretch.sizeDelta = Vector2.zero;
                    }
                    parent = child;
                }
            }
            // Find with the full layer path succeeds because the loop above has just created every
            // node on it.
            Transform loadingLayer = ugui.transform.Find(WindowDef.uGuiLayerPathDict[WindowDef.LayerType.Loading]);
            new GameObject("LoadingWindow", typeof(RectTransform), typeof(LoadingWindow)).transform.SetParent(loadingLayer, false);
            new GameObject("BusyWindow", typeof(RectTransform), typeof(BusyWindow)).transform.SetParent(loadingLayer, false);
        }
    }
}
