using System.Linq;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Starts the example's scene afresh for each test, with the first wave's warriors sent to a far
    /// corner so that none stands by the player by chance.
    /// </summary>
    public abstract class Play
    {
        protected Play()
        {
            Host.Begin();
            foreach (Enemy enemy in Enemies)
                enemy.transform.position = Corner;
            Input("*1");
        }

        protected static readonly Vector3 Corner = new Vector3(-9.5f, -5.5f);

        protected static void Input(string line) => Assert.True(Host.Play(line));

        protected static GameObject PlayerObject => GameObject.Find("Player");
        protected static Player Player => PlayerObject.GetComponent<Player>();
        protected static PlayerParameter Parameter => PlayerObject.GetComponent<FSM>().parameter;
        protected static Inventory Inventory => Parameter.inventory;
        protected static Enemy[] Enemies => Object.FindObjectsOfType<Enemy>();
        protected static T[] All<T>() => Object.FindObjectsOfType<T>();
        protected static int Count(ItemType type) => Inventory.items.TryGetValue(type, out int n) ? n : 0;

        /// <summary>One warrior of the wave put at a place; the others stay in the corner.</summary>
        protected static Enemy Warrior(float x, float y)
        {
            Enemy warrior = Enemies.First(e => e.transform.position == Corner);
            warrior.transform.position = new Vector3(x, y);
            return warrior;
        }

        protected static void Near(float expected, float actual, float tolerance = 0.05f) =>
            Assert.InRange(actual, expected - tolerance, expected + tolerance);
    }
}
