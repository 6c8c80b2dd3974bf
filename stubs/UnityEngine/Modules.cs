// Stand-in for the Unity engine's modules UnityEngine.Tilemaps, UnityEngine.SceneManagement,
// UnityEngine.Events and UnityEngine.UIElements: only the members the game's scripts and the
// example call. Tile cells are one unit wide.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Tilemaps
{
    public class TileBase : Object { }

    public class Tilemap : Component
    {
        private Dictionary<Vector3Int, TileBase> tiles = new Dictionary<Vector3Int, TileBase>();

        public void SetTile(Vector3Int cell, TileBase tile) => tiles[cell] = tile;
        public TileBase GetTile(Vector3Int cell) => tiles.TryGetValue(cell, out TileBase tile) ? tile : null;
        public Vector3 GetCellCenterWorld(Vector3Int cell) => transform.position + new Vector3(cell.x + 0.5f, cell.y + 0.5f);

        /// <summary>The smallest box of cells that holds every tile laid.</summary>
        public BoundsInt cellBounds
        {
            get
            {
                int x = tiles.Keys.Min(c => c.x), y = tiles.Keys.Min(c => c.y);
                return new BoundsInt(x, y, new Vector3Int(tiles.Keys.Max(c => c.x) - x + 1, tiles.Keys.Max(c => c.y) - y + 1, 1));
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>What builds each scene, registered by the host under the scene's name.</summary>
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        /// <summary>The current scene's objects go, and the named scene is built, at the end of the frame.</summary>
        public static void LoadScene(string sceneName)
        {
            if (scenes.ContainsKey(sceneName))
                EngineLoop.sceneToLoad = sceneName;
            else
                Debug.LogError("Scene '" + sceneName + "' is not registered.");
        }
    }
}

namespace UnityEngine.Events
{
    public class UnityEventBase { }

    public class UnityEvent : UnityEventBase
    {
        private Action listeners;
        public void AddListener(Action listener) => listeners += listener;
        public void Invoke() => listeners?.Invoke();
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        private Action<T0> listeners;
        public void AddListener(Action<T0> listener) => listeners += listener;
        public void Invoke(T0 arg) => listeners?.Invoke(arg);
    }
}

namespace UnityEngine.UIElements
{
    /// <summary>The scripts import this namespace and use nothing of it.</summary>
    internal class Unused { }
}
