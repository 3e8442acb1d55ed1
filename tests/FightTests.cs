// J14-J16: enemies, the player's weapons and the Terrator, in a world entered by the ship's teleporter; the trigger messages
// the engine's physics would send are sent by the test.
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class FightTests
{
    // A new game (tutorial skipped, as the difficulty panel's toggle stores it) entered into Metis, whose floor reaches past the screen.
    static TestGame Metis()
    {
        TestGame game = new TestGame();
        Globals.DataStoreGeneral.Settings.SkipTutorial = true;
        game.EnterWorld(2);
        return game;
    }

    // The engine's message to every script on the object, as a trigger or collision sends it.
    static void Send(Component target, string message, params object[] args)
    {
        foreach (MonoBehaviour b in target.GetComponents<MonoBehaviour>())
            b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args);
    }

    static EnemyAI ActiveEnemy()
    {
        return Globals.EnemyController.GetComponentsInChildren<EnemyAI>(true).FirstOrDefault(e => e.EnemyIsActive);
    }

    // J14: the level's spawn template (template 0, a Strank) puts one enemy off screen; the player entering its attraction
    // zone turns it towards him, its touch hurts him, and the player's shots kill it.
    [Fact]
    public void EnemySpawnsFromItsTemplateChasesHurtsAndDies()
    {
        using (TestGame game = Metis())
        {
            EnemyAI enemy = ActiveEnemy();
            Assert.NotNull(enemy);
            Assert.Equal(0, enemy.GetEnemyType());
            Assert.Equal(1, Globals.EnemyController.EnemiesActiveGet());
            Assert.False(Globals.Blocks.IsOnScreen(enemy.TheBody.transform.position, 0));

            Send(enemy.PlayerAttractionZone.transform, "OnTriggerEnter2D");
            Send(enemy.PlayerAttackZone.transform, "OnTriggerEnter2D");
            Assert.True(enemy._inPlayerAttractionZone);
            int side = (int)Mathf.Sign(Globals.PlayerController.transform.position.x - enemy.TheBody.transform.position.x);
            for (int frame = 0; frame < 600 && !(enemy._lockedOntoPlayer && enemy._currMoveDir == side); frame++) game.Run("wait 0.01");
            Assert.True(enemy._lockedOntoPlayer && enemy._currMoveDir == side);

            float health = Globals.PlayerController.PlayerInfo.GetCurrHealth();
            Send(enemy.EnemyTouchTrigger, "OnTriggerStay2D", Globals.PlayerController.TheBodyCollider);
            Assert.True(Globals.PlayerController.PlayerInfo.GetCurrHealth() < health);

            for (int shot = 0; shot < 20 && enemy.EnemyIsActive; shot++)
                Assert.False(Globals.EnemyController.DamageEnemy(enemy.EnemySlotNo, 10, true, true, true, 0, 0) && enemy.EnemyIsActive);
            Assert.False(enemy.EnemyIsActive);
            Assert.Equal(0, Globals.EnemyController.EnemiesActiveGet());
        }
    }
}
