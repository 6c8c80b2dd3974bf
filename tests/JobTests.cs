/*
 * Plays each job of the game through the example host and checks the state it leaves behind. Every
 * test inherits Play, whose constructor restarts the scene and parks the first wave in a corner,
 * so each test starts from the same player, enemies and pickups. Warrior takes parked enemies one
 * at a time and puts them where a test needs them. Input hands a line to Host.Play and fails the
 * test if the host rejects it. The checks then read components and fields, along with what the
 * stub engine records, such as Animator.parameters and GUI.labels.
 */
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>One test a job of the game, played through the example host.</summary>
    public class JobTests : Play
    {
        [Fact]
        public void Move()
        {
            // With the mouse right of centre and both D and W given, x and y grow by the same
            // amount, and Rotation 1 is the right-facing sector.
            Input("@1500,540 D W *11");
            Near(0.283f, PlayerObject.transform.position.x, 0.01f);
            Near(0.283f, PlayerObject.transform.position.y, 0.01f);
            var animator = PlayerObject.GetComponent<Animator>();
            Assert.Equal(1f, animator.parameters["Horizontal"]);
            Assert.Equal(1f, animator.parameters["Vertical"]);
            Assert.Equal(true, animator.parameters["IsWalk"]);
            Assert.Equal(1, animator.parameters["Rotation"]);
            Input("*2");
            Vector3 stopped = PlayerObject.transform.position;
            Input("*10");
            Assert.Equal(stopped, PlayerObject.transform.position);
            Assert.Equal(false, animator.parameters["IsWalk"]);
        }

        [Fact]
        public void Aim()
        {
            // Screen y grows upward, so 1000 is 460 above the 540 centre and the muzzle points at
            // 90 degrees; the view field starts 35 degrees past that, at 125.
            Input("@960,1000");
            Near(90, GameObject.Find("Muzzle").transform.rotation.angle, 0.5f);
            Near(125, Parameter.viewField.startingAngle, 0.5f);
            // Away from the world origin the aim is still taken from the screen centre.
            Input("D *100");
            Input("@962,540");
            Near(0, GameObject.Find("Muzzle").transform.rotation.angle, 0.5f);
            Assert.Equal(1, Parameter.Rotation);
        }

        [Fact]
        public void Shoot()
        {
            // The warrior at 3,0 lies on the line of fire to the right; one shot leaves 11 of the
            // 12 rounds and slows the player to 2, and the bullet, gone within 40 steps, took 5
            // from the 50 shield.
            Enemy warrior = Warrior(3, 0);
            Input("@1500,540 L");
            Assert.Equal(11, Count(ItemType.normalBullet));
            Assert.Equal(2f, Parameter.speed);
            Input("*40");
            Assert.Empty(All<BulletByPlayer>());
            Assert.Equal(45f, warrior.currentSheild);
        }

        [Fact]
        public void CalmMode()
        {
            Inventory.AddItem(ItemType.heavyBullet);
            Input("F");
            Assert.Equal(PlayerStatus.calm, Parameter.playerStatus);
            Input("*100");
            Near(8, GameObject.Find("VirtualCamera").GetComponent<Cinemachine.CinemachineVirtualCamera>().m_Lens.OrthographicSize);
            Assert.Equal(25f, Parameter.viewField.fov);
            Assert.Equal(8f, GameScene.GetField(Parameter.viewField, "viewDistance"));
            Input("@1500,540 L");
            // In calm mode the shot is the heavy kind, BulletByPlayer2, and one step later the
            // heavy bullet is spent and the mode is normal again.
            Assert.Single(All<BulletByPlayer2>());
            Assert.Empty(All<BulletByPlayer>());
            Input("*1");
            Assert.Equal(0, Count(ItemType.heavyBullet));
            Assert.Equal(PlayerStatus.normal, Parameter.playerStatus);
        }

        [Fact]
        public void Melee()
        {
            Input("*510");
            Enemy warrior = Warrior(1, 0);
            Input("R");
            // Through Object's overloaded equality, a destroyed warrior compares equal to null;
            // the player ends on the warrior's x of 1.
            Assert.True(warrior == null);
            Near(1, PlayerObject.transform.position.x);
            Assert.Single(All<Flash>());
            // A kill with the target's shield intact raises the player's shield from 50 to 75 and
            // restarts the melee timer near 10; TakeDamage(10) during the attack leaves 75.
            Assert.Equal(75f, Player.currentSheild);
            Assert.True(Parameter.meleeAttackTimer > 9.9f);
            Assert.Equal(true, PlayerObject.GetComponent<Animator>().parameters["IsAttack"]);
            Player.TakeDamage(10);
            Assert.Equal(75f, Player.currentSheild);
            Input("*20");
            Assert.False(Parameter.IsAttack);
            Assert.Equal(false, PlayerObject.GetComponent<Animator>().parameters["IsAttack"]);
        }

        [Fact]
        public void Heal()
        {
            // 70 damage empties the 50 shield and takes 20 of 50 health, leaving 30, and a potion
            // adds 10; from 45 the second potion stops at 50, which fits a cap at full health.
            Player.TakeDamage(70);
            Inventory.AddItem(ItemType.healthPotion);
            Inventory.AddItem(ItemType.healthPotion);
            Input("V");
            Assert.Equal(40f, Player.currentHealth);
            Assert.Equal(1, Count(ItemType.healthPotion));
            Player.currentHealth = 45;
            Input("V");
            Assert.Equal(50f, Player.currentHealth);
            Assert.Equal(0, Count(ItemType.healthPotion));
        }

        [Fact]
        public void PickUp()
        {
            Input("S *50");
            Input("D *50");
            Input("E");
            Assert.Equal(1, Count(ItemType.healthPotion));
            Assert.Contains("healthPotion", Inventory.transform.Cast<Transform>().Select(t => t.gameObject.name));
            Assert.Equal(2, All<global::PickUp>().Length);
            Assert.Equal("POtion NUm1", GUI.labels.Single());
        }

        [Fact]
        public void Quit()
        {
            Input("Esc");
            Assert.True(Application.quitRequested);
        }

        [Fact]
        public void Waves()
        {
            // Once the five enemies of the first wave die, two steps bring a wave of seven
            // warriors and three shooters, each inside x -10..10 and y -6..6.
            Assert.Equal(5, Enemies.Length);
            foreach (Enemy enemy in Enemies)
                enemy.TakeDamage(9999);
            Input("*2");
            Assert.Equal(7, All<MouseWarrior>().Length);
            Assert.Equal(3, All<MouseShooter>().Length);
            Assert.All(Enemies, e => Assert.InRange(e.transform.position.x, -10, 10));
            Assert.All(Enemies, e => Assert.InRange(e.transform.position.y, -6, 6));
        }

        [Fact]
        public void EnemyAttack()
        {
            // Only the warrior at 1.8 closes in and strikes, for 15, taking the shield from 50 to
            // 35; the one at 5 never moves.
            Enemy chaser = Warrior(1.8f, 0);
            Enemy idle = Warrior(5, 0);
            Input("*60");
            Assert.True(chaser.transform.position.x < 1.2f);
            Assert.Equal(new Vector3(5, 0), idle.transform.position);
            Assert.Equal(35f, Player.currentSheild);

            // After kill-all and a step, a new wave exists; all of it is parked except one shooter
            // at 3,0, whose bullet takes 10 more, down to 25.
            Input("kill-all");
            Input("*1");
            foreach (Enemy enemy in Enemies)
                enemy.transform.position = Corner;
            All<MouseShooter>()[0].transform.position = new Vector3(3, 0);
            Input("*50");
            Assert.NotEmpty(All<BulletByEnemy1>());
            Assert.Equal(25f, Player.currentSheild);
        }

        [Fact]
        public void DamageAndShields()
        {
            Enemy warrior = Warrior(1.8f, 0);
            // 60 damage breaks the 50 shield and leaves 40 health; while broken, the warrior stays
            // at 1.8 and its damage is halved from 15 to 7.5, and 200 steps later both are whole
            // again.
            warrior.TakeDamage(60);
            Assert.True(warrior.shieldBroken);
            Assert.Equal(40f, warrior.currentHealth);
            Input("*60");
            Near(1.8f, warrior.transform.position.x);
            Assert.Equal(7.5f, warrior.damage);
            Input("*200");
            Assert.False(warrior.shieldBroken);
            Assert.Equal(50f, warrior.currentSheild);
            Assert.Equal(15f, warrior.damage);
            warrior.TakeDamage(9999);
            Input("*1");
            Assert.True(warrior == null);
        }

        [Fact]
        public void Hud()
        {
            Player.TakeDamage(70);
            Input("D *100");
            GameObject hud = GameObject.Find("HUD");
            Near(0.6f, hud.GetComponent<HealthBar>().Fill.fillAmount, 0.02f);
            Assert.InRange(hud.GetComponent<ShieldBar>().ShieldFill.fillAmount, 0, 0.1f);
            Assert.Equal(PlayerObject.transform.position, hud.transform.position);
        }

        [Fact]
        public void ViewField()
        {
            Input("@960,1000 *2");
            Vector3[] open = Parameter.viewField.GetComponent<MeshFilter>().mesh.vertices;
            Assert.Equal(62, open.Length);
            Near(5, open[31].y);
            PlayerObject.transform.position = new Vector3(0.5f, 3);
            Input("@960,1000 *2");
            Near(6, Parameter.viewField.GetComponent<MeshFilter>().mesh.vertices[31].y);
        }

        [Fact]
        public void Sound()
        {
            // The stub AudioSource logs each clip as a 'sound: ' line, so console output is
            // captured around moving, firing and melee, and standard output is restored before the
            // asserts.
            Debug.Flush();
            var output = new StringWriter();
            System.Console.SetOut(output);
            Input("*510");
            Warrior(1, 0);
            Input("D @1500,540 L R");
            System.Console.SetOut(new StreamWriter(System.Console.OpenStandardOutput()) { AutoFlush = true });
            Assert.Contains("sound: PlayerMove", output.ToString());
            Assert.Contains("sound: PlayerAttack", output.ToString());
            Assert.Contains("sound: PlayerMeleeAttack", output.ToString());
        }

        [Fact]
        public void Drops()
        {
            // No EnemyDeath object is left after the leftward shot; normal bullets are kept out of
            // the final count because the inventory starts with them.
            Input("@0,540 L");
            Input("*40");
            Assert.Empty(All<EnemyDeath>());
            global::PickUp drop = All<global::PickUp>().Single(p => p.transform.position == new Vector3(-3, 0));
            Input("A *70");
            Input("E");
            Assert.True(drop == null);
            Assert.Equal(1, Inventory.items.Count(i => i.Key != ItemType.normalBullet));
        }

        [Fact]
        public void Exit()
        {
            // Walking right from 7.1,4 ends the scene: the old player is destroyed, and the
            // rebuilt scene's player starts with x between 0 and 0.5.
            PlayerObject.transform.position = new Vector3(7.1f, 4);
            GameObject before = PlayerObject;
            Input("D *10");
            Assert.True(before == null);
            Assert.InRange(PlayerObject.transform.position.x, 0, 0.5f);
        }

        [Fact]
        public void KillAll()
        {
            Input("kill-all");
            Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
        }

        [Fact]
        public void Chase()
        {
            PlayerObject.transform.position = new Vector3(-5, 4);
            Input("*1");
            Assert.Equal(new Vector2(1, 0), GameScene.chaseMove);
            PlayerObject.transform.position = new Vector3(-6.5f, 4);
            Input("*1");
            Assert.Equal(Vector2.zero, GameScene.chaseMove);
            Assert.Equal(1, GameScene.chaseAttacks);
            // chaseMove is set to 1,1 by hand, so the step with the player at the origin proves
            // that the move is cleared rather than left over, and chaseAttacks stays at 1.
            GameScene.chaseMove = new Vector2(1, 1);
            PlayerObject.transform.position = Vector3.zero;
            Input("*1");
            Assert.Equal(Vector2.zero, GameScene.chaseMove);
            Assert.Equal(1, GameScene.chaseAttacks);
        }

        [Fact]
        public void Resolution()
        {
            // Host.Begin puts back a 1920 by 1080 full screen, whatever was set before; the mouse
            // positions in these tests assume that screen, with 960,540 at its centre.
            Screen.SetResolution(800, 600, false);
            Host.Begin();
            Assert.Equal((1920, 1080, true), (Screen.width, Screen.height, Screen.fullScreen));
        }
    }
}
