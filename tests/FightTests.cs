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

    // J15: the gun key takes out the primary gun and the fire button shoots one of its pooled shots; the shot striking the
    // enemy's touch trigger hurts it and shows its impact.
    [Fact]
    public void PlayersShotHitsTheEnemy()
    {
        using (TestGame game = Metis())
        {
            EnemyAI enemy = ActiveEnemy();
            game.Run("key Alpha1");
            Assert.Equal(Globals.PlayerController.PlayerInfo.DevicePrimary, Globals.PlayerController.PlayerInfo.CurrDevice);
            Assert.Empty(Globals.ProjectileController.GetComponentsInChildren<ProjectileAI>());
            game.Run("key Mouse0");
            ProjectileAI shot = Globals.ProjectileController.GetComponentsInChildren<ProjectileAI>().Single();

            Send(shot, "OnTriggerEnter2D", enemy.EnemyTouchTrigger);
            Assert.True(shot.TheImpact.activeInHierarchy);
            Assert.False(shot.gameObject.activeSelf);
            Assert.True(enemy.HealthBar.activeSelf || !enemy.EnemyIsActive);
        }
    }

    // J16: the dev console's "spawn something fore" summons a Terrator: its head and segments come alive, a shot on a
    // segment's touch trigger damages that segment.
    [Fact]
    public void TerratorComesWithItsSegmentsAndTakesShots()
    {
        using (TestGame game = Metis())
        {
            Assert.Equal(0, Globals.LevelController.TerratorSpawner.TerratorsActive);
            Globals.GUIController.DisplayPanel("DEV_CONSOLE");
            game.Run("type spawn something fore", "key Return", "key Escape", "wait 3");
            Assert.Equal(1, Globals.LevelController.TerratorSpawner.TerratorsActive);
            Assert.Equal(1f, Time.timeScale);
            TerratorController terrator = Globals.LevelController.TerratorSpawner.GetComponentsInChildren<TerratorController>(true).First();
            Assert.True(terrator.IsActive());
            Assert.Equal(Consts.TERRATOR.SEG_SIZE[2] + 1, terrator.body.transform.childCount);
            Assert.Same(terrator.TheHead.transform, terrator.body.transform.GetChild(0));
            TerratorSegment segment = terrator.theSegmentsScript[3];
            Assert.Equal("TerratorSegmentTag", segment.TheTouchTrigger.tag);

            game.Run("key Alpha1", "key Mouse0");
            ProjectileAI shot = Globals.ProjectileController.GetComponentsInChildren<ProjectileAI>().Single();
            float health = segment.GetCurrHealth();
            Assert.True(health > 0);
            Send(shot, "OnTriggerEnter2D", segment.TheTouchTrigger);
            Assert.True(segment.GetCurrHealth() < health);
            Assert.True(segment.HealthBar.activeSelf);
            Assert.True(shot.TheImpact.activeInHierarchy);
        }
    }
}
