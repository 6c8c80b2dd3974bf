/*
 * Checks, one rule per test, the rules the jobs depend on, and that actions made without their
 * requirements leave the state unchanged; each test starts from Play's fresh scene.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The rules and branches that the jobs rest on, and the mistakes that change nothing.</summary>
    public class RuleTests : Play
    {
        [Fact]
        public void FacingSectorFollowsTheMouse()
        {
            // Screen y grows upward, so 960,100 is below the centre and 960,1000 above it; right,
            // down, up and left give sectors 1 to 4.
            foreach ((string mouse, int sector) in new[] { ("@1500,540", 1), ("@960,100", 2), ("@960,1000", 3), ("@100,540", 4) })
            {
                Input(mouse);
                Assert.Equal(sector, Parameter.Rotation);
            }
        }

        [Fact]
        public void TwelfthBulletStartsReloadAndFiringSlowsThePlayer()
        {
            Input("@1500,540 L *123");
            Assert.Equal(0, Count(ItemType.normalBullet));
            Input("L *70");
            Assert.Equal(0, Count(ItemType.normalBullet));
            Input("L *10");
            Assert.Equal(11, Count(ItemType.normalBullet));
            Input("*100");
            Assert.Equal(2f, Parameter.speed);
            Input("*20");
            Assert.Equal(3.5f, Parameter.speed);
        }

        [Fact]
        public void ShieldTakesDamageFirstThenBreaksAndHitsLeaveInvulnerability()
        {
            Enemy warrior = Warrior(5, 0);
            // The second 30 falls within the first hit's invulnerability, so the shield only drops
            // to 20; six steps later, 30 empties those 20 and sends 10 to health, and with the
            // shield broken, 5 goes straight to health.
            warrior.TakeDamage(30);
            warrior.TakeDamage(30);
            Assert.Equal((20f, 50f, false), (warrior.currentSheild, warrior.currentHealth, warrior.shieldBroken));
            Input("*6");
            warrior.TakeDamage(30);
            Assert.Equal((0f, 40f, true), (warrior.currentSheild, warrior.currentHealth, warrior.shieldBroken));
            Input("*6");
            warrior.TakeDamage(5);
            Assert.Equal((0f, 35f), (warrior.currentSheild, warrior.currentHealth));
        }

        [Fact]
        public void PlayerShieldRegrowsOnlyBelowHalf()
        {
            // A shield of 30 out of 50 does not regrow; after a second 20 it is 10, below half,
            // and it climbs to about 12.
            Player.TakeDamage(20);
            Input("*60");
            Assert.Equal(30f, Player.currentSheild);
            Player.TakeDamage(20);
            Input("*50");
            Near(12, Player.currentSheild);
        }

        [Fact]
        public void MeleePrefersABrokenShieldAndGivesNothingForIt()
        {
            Input("*510");
            Enemy intact = Warrior(1, 0);
            Enemy broken = Warrior(-1, 0);
            // The broken-shield warrior at -1 is chosen over the intact one at 1; the player's
            // shield stays at 50 and the melee timer is not set.
            broken.TakeDamage(60);
            Input("*6");
            Input("R");
            Assert.True(broken == null);
            Assert.False(intact == null);
            Near(-1, PlayerObject.transform.position.x);
            Assert.Equal(50f, Player.currentSheild);
            Assert.True(Parameter.meleeAttackTimer < 0);
        }

        [Fact]
        public void MistakesChangeNothing()
        {
            // With no potion, no heavy bullet, no pickup in reach and no wait before R, each
            // action leaves things as they were.
            Player.TakeDamage(60);
            Input("V");
            Assert.Equal(40f, Player.currentHealth);
            Input("F");
            Assert.Equal(PlayerStatus.normal, Parameter.playerStatus);
            Input("E");
            Assert.Single(Inventory.items);
            Assert.Equal(3, All<global::PickUp>().Length);
            Enemy warrior = Warrior(1, 0);
            Input("R");
            Assert.False(warrior == null);
            Assert.False(Parameter.IsAttack);
            Assert.Empty(All<Flash>());
        }
    }
}
