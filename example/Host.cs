/*
 * Runs the game from typed lines of input. Main calls Begin once, prints a snapshot with Show,
 * then passes each line to Play and prints another snapshot, until input ends or the game asks to
 * quit. Play turns a line into held and pressed keys, mouse buttons and a mouse position, sets
 * them on Input before each fixed-length engine step, and after each step moves the player's
 * animator between Idle and Attack. Show looks objects up by name and type, so Begin must have
 * loaded the scene first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Example
{
    /// <summary>
    /// The engine's part: loads the scene, turns each line of typed input into frames of play and
    /// prints what the game shows after it.
    /// </summary>
    public static class Host
    {
        /// <summary>
        /// This is the game time per frame, so "*30" runs 30 frames, or 0.6 s.
        /// </summary>
        public const float FrameTime = 0.02f;
        /// <summary>
        /// At 0.02 s a frame, the attack state lasts 15 frames.
        /// </summary>
        public const float AttackClipLength = 0.3f;

        public static void Main()
        {
            Begin();
            Console.Write(Show());
            string line;
            // The quit flag is checked before each read, so a quit asked for during a line ends
            // the run once that line's output is printed.
            while (!Application.quitRequested && (line = Console.ReadLine()) != null)
            {
                if (!Play(line))
                    Console.WriteLine("cannot read: " + line);
                else
                    Console.Write(Show());
            }
            Debug.Flush();
        }

        /// <summary>Loads the scene afresh, with no input held, and runs its first frame of no time.</summary>
        public static void Begin()
        {
            GameScene.Register();
            // Clears input left over from a previous run; only the two button slots that Play sets
            // are reset.
            Input.keysHeld.Clear();
            Input.keysDown.Clear();
            Input.buttonsHeld[0] = Input.buttonsDown[1] = false;
            Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f);
            Application.quitRequested = false;
            SceneManager.LoadScene(GameScene.Name);
            // Zero-length steps advance no time. EngineLoop.Step builds a requested scene only at
            // the end of a step, after its messages, so the second step is the one that gives the
            // new objects their Start and first Update.
            EngineLoop.Step(0);
            EngineLoop.Step(0);
        }

        /// <summary>
        /// One line of input, such as "D W @1500,300 L *30": W A S D and L (left button) are held for
        /// all its frames; F V E Esc and R (right button) are pressed in its first frame; @x,y puts the
        /// mouse; *n runs n frames; kill-all calls KillAll.KillAllEnemies. False when it cannot be read.
        /// </summary>
        public static bool Play(string line)
        {
            var held = new HashSet<KeyCode>();
            var pressed = new HashSet<KeyCode>();
            bool left = false, right = false, killAll = false;
            int frames = 1;
            Vector3 mouse = Input.mousePosition;
            foreach (string token in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            {
                // Takes every token after its first character; for example, "@1500,300" gives
                // ["1500", "300"]. Only the * and @ branches use it.
                string[] xy = token.Substring(1).Split(',');
                // Tokens are tested in order. *n needs a whole number above zero and no comma, and
                // @x,y needs exactly two numbers. Any other token, such as "*0", "*2,3" or "Q",
                // makes Play return false before any input is applied or any frame is run.
                if (token is "W" or "A" or "S" or "D")
                    held.Add(Enum.Parse<KeyCode>(token));
                else if (token is "F" or "V" or "E")
                    pressed.Add(Enum.Parse<KeyCode>(token));
                else if (token == "Esc")
                    pressed.Add(KeyCode.Escape);
                else if (token is "L" or "R")
                    (left, right) = (left || token == "L", right || token == "R");
                else if (token == "kill-all")
                    killAll = true;
                else if (token[0] == '*' && int.TryParse(xy[0], out frames) && frames > 0 && xy.Length == 1) { }
                else if (token[0] == '@' && xy.Length == 2 && float.TryParse(xy[0], out float x) && float.TryParse(xy[1], out float y))
                    mouse = new Vector3(x, y);
                else
                    return false;
            }
            // Without an @ token, the mouse stays where the last line left it.
            Input.mousePosition = mouse;
            // Runs once, before the first frame, however many frames the line asks for.
            if (killAll)
                GameObject.Find("GameManager").GetComponent<KillAll>().KillAllEnemies();
            // Stops early if a frame asks to quit, so the line's remaining frames are skipped.
            for (int i = 0; i < frames && !Application.quitRequested; i++)
            {
                Input.keysHeld = held;
                // F, V, E, Esc and the right button count as pressed in the first frame only,
                // while keys and the left button stay held for every frame.
                Input.keysDown = i == 0 ? pressed : new HashSet<KeyCode>();
                Input.buttonsHeld[0] = left;
                Input.buttonsDown[1] = right && i == 0;
                EngineLoop.Step(FrameTime);
                Animate();
            }
            return true;
        }

        /// <summary>The player's animator controller: IsAttack enters the attack state, which is left when its clip ends.</summary>
        private static void Animate()
        {
            Animator animator = GameObject.Find("Player")?.GetComponent<Animator>();
            // The player object may be gone, and then there is no animator to drive.
            if (animator == null)
                return;
            // Attack is entered only from another state. Once 0.3 s have passed since entry, it
            // returns to Idle even if IsAttack stays true; for example, entered at 1.00 s, it
            // leaves on the first check at or after 1.30 s. The next check can then enter Attack
            // again.
            if (animator.parameters.TryGetValue("IsAttack", out object attack) && (bool)attack && animator.state != "Attack")
                animator.Play("Attack");
            else if (animator.state == "Attack" && Time.time - animator.stateEnteredAt >= AttackClipLength)
                animator.Play("Idle");
        }

        public static string Show()
        {
            // Flushes first so that a pending repeat count prints above the snapshot, not inside
            // it.
            Debug.Flush();
            var text = new StringBuilder($"-- t={Time.time:F2}s screen {Screen.width}x{Screen.height}{(Screen.fullScreen ? " full screen" : "")}\n");
            GameObject player = GameObject.Find("Player");
            if (player == null)
                return text.Append("player: gone\n").ToString();
            Player character = player.GetComponent<Player>();
            PlayerParameter parameter = player.GetComponent<FSM>().parameter;
            Animator animator = player.GetComponent<Animator>();
            text.Append($"player {At(player.transform)} health {character.currentHealth:F1}/{character.maxHealth} shield {character.currentSheild:F1}/{character.maxShield}{(character.shieldBroken ? " broken" : "")}");
            text.Append($" status {parameter.playerStatus} facing {parameter.Rotation} speed {parameter.speed} aim {GameObject.Find("Muzzle").transform.rotation.angle:F0}");
            text.Append($" animator {string.Join(" ", animator.parameters.Select(p => p.Key + "=" + p.Value))} state {animator.state ?? "-"}\n");
            Inventory inventory = parameter.inventory;
            var icons = new List<string>();
            foreach (Transform icon in inventory.transform)
                icons.Add(icon.gameObject.name);
            text.Append($"inventory {string.Join(", ", inventory.items.Select(i => i.Key + " " + i.Value))}; icons {string.Join(", ", icons)}\n");
            text.Append($"labels {string.Join(" | ", GUI.labels)}\n");
            ViewField view = parameter.viewField;
            var hud = GameObject.Find("HUD");
            text.Append($"camera {GameObject.Find("VirtualCamera").GetComponent<Cinemachine.CinemachineVirtualCamera>().m_Lens.OrthographicSize:F1}");
            // viewDistance is read by reflection whatever its access, and a mesh with no vertices
            // array counts as 0.
            text.Append($" view {view.fov:F1} deg x {GameScene.GetField(view, "viewDistance"):F1}, {view.GetComponent<MeshFilter>().mesh.vertices?.Length ?? 0} vertices");
            text.Append($" hud {At(hud.transform)} health {hud.GetComponent<HealthBar>().Fill.fillAmount:F2} shield {hud.GetComponent<ShieldBar>().ShieldFill.fillAmount:F2}\n");
            foreach (Enemy enemy in UnityEngine.Object.FindObjectsOfType<Enemy>())
                text.Append($"enemy {enemy.GetType().Name} {At(enemy.transform)} health {enemy.currentHealth:F1} shield {enemy.currentSheild:F1}{(enemy.shieldBroken ? " broken" : "")}\n");
            foreach (Bullet bullet in UnityEngine.Object.FindObjectsOfType<Bullet>())
                text.Append($"bullet {bullet.GetType().Name} {At(bullet.transform)}\n");
            foreach (PickUp item in UnityEngine.Object.FindObjectsOfType<PickUp>())
                text.Append($"pickup {item.type} {At(item.transform)}\n");
            foreach (Flash flash in UnityEngine.Object.FindObjectsOfType<Flash>())
                text.Append($"effect Flash {At(flash.transform)}\n");
            foreach (EnemyDeath crate in UnityEngine.Object.FindObjectsOfType<EnemyDeath>())
                text.Append($"crate {At(crate.transform)}\n");
            text.Append($"chaser move ({GameScene.chaseMove.x:F2},{GameScene.chaseMove.y:F2}) attacks {GameScene.chaseAttacks}\n");
            return text.ToString();
        }

        private static string At(Transform transform) => $"at ({transform.position.x:F2},{transform.position.y:F2})";
    }
}
