/*
 * Sets up the Room scene in code. Register names three layers, adds four sprites and the bullet,
 * enemy, flash and pick-up prefabs to Resources, and files Build as the scene's builder. It must
 * run before the scene is loaded, since Build loads prefabs by path. Build creates the player, the
 * game manager, a walled floor, the audio, the camera, a HUD wired to the player's Character,
 * three pick-ups, a crate, an exit and a chaser. The chaser's events write the two static fields
 * that the host prints, and GetField and SetField reach non-public fields by reflection.
 */
using System;
using System.Linq;
using System.Reflection;
using Cinemachine;
using Pathfinding;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Builds, in code, the scene and the prefabs that the scripts look up by name, tag, layer and
    /// path, as the engine would load them from the game's scene and prefab files. Art is blank.
    /// </summary>
    public static class GameScene
    {
        public const string Name = "Room";
        /// <summary>
        /// These are layer indices, not bit masks: Register names each one, and objects take them
        /// through GameObject.layer.
        /// </summary>
        public const int BehindMask = 8, ObjectLayer = 10, PlayerLayer = 11;

        /// <summary>What the Chase character last sent through its events.</summary>
        public static Vector2 chaseMove;
        /// <summary>
        /// Counts OnAttack events since the last Build, which sets it back to zero.
        /// </summary>
        public static int chaseAttacks;

        public static void Register()
        {
            // Host.Begin calls this before every load, so later calls leave the prefabs and the
            // scene entry as they are.
            if (SceneManager.scenes.ContainsKey(Name))
                return;
            LayerMask.layerNames[BehindMask] = "BehindMask";
            LayerMask.layerNames[ObjectLayer] = "Object";
            LayerMask.layerNames[PlayerLayer] = "Player";
            foreach (string sprite in new[] { "healthPotion", "energyPotion", "heavyBullet", "normalBullet" })
                Resources.assets["Sprite/" + sprite] = new Sprite { name = sprite };
            // Both player bullets share the PlayerBullet tag, while the enemy bullet keeps
            // Untagged.
            BulletPrefab<BulletByPlayer>("BulletByPlayer", "PlayerBullet");
            BulletPrefab<BulletByPlayer2>("BulletByPlayer2", "PlayerBullet");
            BulletPrefab<BulletByEnemy1>("BulletByEnemy1", "Untagged");
            EnemyPrefab<MouseWarrior>();
            EnemyPrefab<MouseShooter>();
            Resources.AddPrefab("Prefabs/Flash", flash =>
            {
                flash.AddComponent<Animator>();
                flash.AddComponent<Flash>();
            });
            PickUpPrefab<HealthPotion>();
            PickUpPrefab<EnergyPotion>();
            PickUpPrefab<HeavyBullet>();
            SceneManager.scenes[Name] = Build;
        }

        private static void BulletPrefab<T>(string name, string tag) where T : Bullet, new()
        {
            Resources.AddPrefab("Prefabs/" + name, bullet =>
            {
                bullet.tag = tag;
                bullet.AddComponent<Rigidbody2D>();
                bullet.AddComponent<Collider2D>().radius = 0.1f;
                bullet.AddComponent<T>();
            });
        }

        private static void EnemyPrefab<T>() where T : Enemy, new()
        {
            // The path follows the class name, for example "Prefabs/MouseWarrior".
            Resources.AddPrefab("Prefabs/" + typeof(T).Name, enemy =>
            {
                enemy.tag = "Enemy";
                // Enemies go on layer 8, named BehindMask, not on the Object or Player layer.
                enemy.layer = BehindMask;
                enemy.AddComponent<Collider2D>().radius = 0.4f;
                enemy.AddComponent<Animator>();
                enemy.AddComponent<AIPath>();
                enemy.AddComponent<AIDestinationSetter>();
                enemy.AddComponent<AiMove>();
                enemy.AddComponent<EnemyController>();
                enemy.AddComponent<T>();
                new GameObject("EnemyMuzzle").transform.SetParent(enemy.transform);
            });
        }

        private static void PickUpPrefab<T>() where T : MonoBehaviour, new()
        {
            Resources.AddPrefab("Prefabs/" + typeof(T).Name, item =>
            {
                item.AddComponent<Collider2D>().radius = 0.2f;
                item.AddComponent<PickUp>();
                item.AddComponent<T>();
            });
        }

        /// <summary>The room: a floor of 20 by 12 tiles round the origin, walled in.</summary>
        public static void Build()
        {
            // Build runs on every load of the room, so the chaser's record starts from zero each
            // time.
            chaseMove = Vector2.zero;
            chaseAttacks = 0;
            GameObject player = Make("Player", 0, 0, 0.4f);
            player.tag = "Player";
            player.layer = PlayerLayer;
            player.AddComponent<Rigidbody2D>();
            // The Attack state gets one Reset behaviour, and Host.Animate moves the animator into
            // and out of that state.
            player.AddComponent<Animator>().behaviours["Attack"] = new() { new Reset() };
            player.AddComponent<Player>();
            player.AddComponent<FSM>();
            player.AddComponent<PropManager>();

            // Muzzle, ViewField and Inventory are top-level objects at the origin, not children of
            // the player.
            Make("Muzzle", 0, 0).AddComponent<Gun>();
            GameObject viewField = Make("ViewField", 0, 0);
            viewField.AddComponent<MeshFilter>();
            viewField.AddComponent<ViewField>();
            Make("Inventory", 0, 0).AddComponent<Inventory>();

            GameObject manager = Make("GameManager", 0, 0);
            manager.AddComponent<ItemManager>();
            manager.AddComponent<Level>();
            manager.AddComponent<EnemySpawner>();
            manager.AddComponent<SetResolution>();
            manager.AddComponent<KillAll>();

            Tilemap ground = Make("Ground", 0, 0).AddComponent<Tilemap>();
            var floor = new TileBase { name = "floor" };
            // Cells with x from -11 to 10 and y from -7 to 6 make a 22 by 14 block. The inner 20
            // by 12 cells, x -10 to 9 and y -6 to 5, get floor tiles, and each of the other 68
            // cells on the rim gets a wall object.
            for (int x = -11; x <= 10; x++)
            {
                for (int y = -7; y <= 6; y++)
                {
                    if (x > -11 && x < 10 && y > -7 && y < 6)
                    {
                        ground.SetTile(new Vector3Int(x, y, 0), floor);
                        continue;
                    }
                    // Each wall sits at its cell's centre with a 0.5 collider; for example, cell
                    // (-11, -7) puts a wall at (-10.5, -6.5).
                    GameObject wall = Make("Wall", x + 0.5f, y + 0.5f, 0.5f);
                    wall.tag = "Wall";
                    wall.layer = ObjectLayer;
                }
            }

            GameObject audio = Make("Audio", 0, 0);
            audio.tag = "Audio";
            audio.AddComponent<AudioSource>();
            AudioController sounds = audio.AddComponent<AudioController>();
            sounds.PlayerMove = new AudioClip { name = "PlayerMove" };
            sounds.PlayerAttack = new AudioClip { name = "PlayerAttack" };
            sounds.PlayerMeleeAttack = new AudioClip { name = "PlayerMeleeAttack" };

            GameObject virtualCamera = Make("VirtualCamera", 0, 0);
            virtualCamera.AddComponent<CinemachineVirtualCamera>();
            virtualCamera.AddComponent<Camera>();

            // The HUD follower and both bars read this component, which is found by the Character
            // type among those added to the player above.
            Character character = player.GetComponent<Character>();
            GameObject hud = Make("HUD", 0, 0);
            hud.AddComponent<FollowCharater>().character = character;
            HealthBar healthBar = hud.AddComponent<HealthBar>();
            healthBar.character = character;
            healthBar.Fill = Make("HealthFill", 0, 0).AddComponent<Image>();
            ShieldBar shieldBar = hud.AddComponent<ShieldBar>();
            shieldBar.character = character;
            shieldBar.ShieldFill = Make("ShieldFill", 0, 0).AddComponent<Image>();
            // The fill images are made at the top level and moved under the HUD only afterwards.
            healthBar.Fill.transform.SetParent(hud.transform);
            shieldBar.ShieldFill.transform.SetParent(hud.transform);

            // Three pick-ups stand in a row at y = -2, from x = 2 to 4, made from the prefabs
            // Register filed.
            UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/HealthPotion"), new Vector3(2, -2), Quaternion.identity);
            UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/EnergyPotion"), new Vector3(3, -2), Quaternion.identity);
            UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/HeavyBullet"), new Vector3(4, -2), Quaternion.identity);

            GameObject crate = Make("Crate", -3, 0, 0.4f);
            EnemyDeath death = crate.AddComponent<EnemyDeath>();
            // Load gives null for a path that was never filed, so a renamed prefab would leave a
            // null in this array.
            death.dropItems = new[] { "HealthPotion", "EnergyPotion", "HeavyBullet" }.Select(p => Resources.Load<GameObject>("Prefabs/" + p)).ToArray();
            death.dropSpawnPoint = crate.transform;

            Make("Exit", 8, 4, 0.4f).AddComponent<Exit>().sceneName = Name;

            Chase chase = Make("Chaser", -7, 4, 0.4f).AddComponent<Chase>();
            // The field is set by reflection, as the scene file does, so it need not be public.
            SetField(chase, "player", player.transform);
            // Each movement event overwrites chaseMove with the latest direction, while attacks
            // are counted; Host.Show prints both.
            chase.OnMovemenmtInput.AddListener(direction => chaseMove = direction);
            chase.OnAttack.AddListener(() => chaseAttacks++);
        }

        /// <summary>
        /// A radius of zero, the default, adds no collider; any positive radius adds one of that
        /// size.
        /// </summary>
        private static GameObject Make(string name, float x, float y, float radius = 0)
        {
            var go = new GameObject(name);
            go.transform.position = new Vector3(x, y);
            if (radius > 0)
                go.AddComponent<Collider2D>().radius = radius;
            return go;
        }

        /// <summary>Reads a field that the scene's inspector shows, whatever its access.</summary>
        public static object GetField(object target, string name) => Find(target, name).GetValue(target);

        /// <summary>Sets a field as the scene file does, whatever its access.</summary>
        public static void SetField(object target, string name, object value) => Find(target, name).SetValue(target, value);

        private static FieldInfo Find(object target, string name)
        {
            // Walks from the object's own type up through its base types, because GetField with
            // NonPublic does not return private fields declared on a base class. A name that no
            // type in the chain declares runs past object, whose BaseType is null, and the next
            // lookup throws NullReferenceException.
            for (Type type = target.GetType(); ; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (field != null)
                    return field;
            }
        }
    }
}
