// J14-J16: enemies, the player's weapons and the Terrator, in a world entered by the ship's teleporter; the trigger messages
// the engine's physics would send are sent by the test.
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class FightTests
{
    // A new game (tutorial skipped, as the difficulty panel's toggle stores it) entered into Metis, whose floor reaches past the screen.
    static TestGame Metis(System.Action<TestGame> atShip = null)
    {
        TestGame game = new TestGame();
        Globals.DataStoreGeneral.Settings.SkipTutorial = true;
        game.EnterWorld(2, () => atShip?.Invoke(game));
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

    // J14: the level's spawn template (template 0, a Strank) puts one enemy in the world (off screen, though it may walk in since); the player entering its attraction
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
            Assert.Equal(0, enemy.GetEnemySpawnTemplateID());

            Send(enemy.PlayerAttractionZone.transform, "OnTriggerEnter2D");
            Send(enemy.PlayerAttackZone.transform, "OnTriggerEnter2D");
            Assert.True(enemy._inPlayerAttractionZone);
            System.Func<bool> chasing = () => enemy._lockedOntoPlayer && enemy._currMoveDir == (int)Mathf.Sign(Globals.PlayerController.transform.position.x - enemy.TheBody.transform.position.x);
            for (int step = 0; step < 150 && !chasing(); step++) game.Run("wait 0.1");
            Assert.True(chasing());

            float health = Globals.PlayerController.PlayerInfo.GetCurrHealth();
            Send(enemy.EnemyTouchTrigger, "OnTriggerStay2D", Globals.PlayerController.TheBodyCollider);
            Assert.True(Globals.PlayerController.PlayerInfo.GetCurrHealth() < health);

            // (an enemy killed mid attack stays counted until its attack ends)
            int shots = 0;
            while (!Globals.EnemyController.DamageEnemy(enemy.EnemySlotNo, 10, true, true, true, 0, 0)) Assert.True(++shots < 20);
            Assert.False(enemy.gameObject.activeSelf);
            Assert.Equal(enemy.IsAttacking() ? 1 : 0, Globals.EnemyController.EnemiesActiveGet());
        }
    }

    // J14: the other planets' spawn templates put their enemy in the world too, from its own sprite rows; no script logs an exception.
    [Theory]
    [InlineData(Consts.TELEPORTER.PLANETS.AURA)]
    [InlineData(Consts.TELEPORTER.PLANETS.TARTARUS)]
    [InlineData(Consts.TELEPORTER.PLANETS.LELANTOS)]
    public void EnemiesSpawnOnEveryPlanet(int world)
    {
        using (TestGame game = new TestGame())
        {
            System.Collections.Generic.List<string> errors = new System.Collections.Generic.List<string>();
            Application.logMessageReceived += (condition, stackTrace, type) => { if (type == LogType.Exception) errors.Add(condition + stackTrace); };
            Globals.DataStoreGeneral.Settings.SkipTutorial = true;
            game.EnterWorld(world);
            Assert.Equal(world, Globals.DataStoreGeneral.CurrWorldID);
            Assert.NotNull(ActiveEnemy());
            Assert.Empty(errors);
        }
    }

    // J14: each enemy of Metis that shoots, spawned and made to fire by the dev console, fires its own projectile type
    // (0, 1 and 2 here; the 4 hits by its particles, which the stand-in does not simulate); the projectile's trigger meeting the player hurts him
    // and ends its flight, the 3 hits him by its ray.
    [Fact]
    public void EnemiesFireTheirProjectilesWhichHurtThePlayer()
    {
        using (TestGame game = Metis())
        {
            Vector3 at = Globals.PlayerController.PlayerInfo.TheBody.transform.position;
            Globals.DataStoreGeneral.DevConsoleAvialable = true;
            foreach (int type in new[] { 1, 2, 4 })
            {
                Globals.GUIController.DisplayPanel("DEV_CONSOLE");
                game.Run($"type spawn enemy {type} 1 {(int)at.x + 3},{(int)at.y}", "key Return", "key Escape", "wait 0.05");
                Globals.GUIController.DisplayPanel("DEV_CONSOLE");
                game.Run("type enemy fire 1 5", "key Return", "key Escape", "wait 0.02");
                string nav = "EnemyProjectileType" + Globals.DataStoreEnemy.GetEnemyData(type).ProjectileType + "Nav";
                MonoBehaviour shot = Globals.EnemyController.transform.Find("Enemy_1_ProjectilesController").GetComponentsInChildren<MonoBehaviour>().First(b => b.GetType().Name == nav);
                GameObject flying = (GameObject)shot.GetType().GetField("TheProjectile").GetValue(shot);
                float health = Globals.PlayerController.PlayerInfo.GetCurrHealth();
                Send(flying.transform, "OnTriggerEnter2D", Globals.PlayerController.TheBodyCollider);
                Assert.True(Globals.PlayerController.PlayerInfo.GetCurrHealth() < health, nav);
                Assert.False(flying.activeSelf);
                game.Run("wait 2");
            }

            // (the Dipper's waves rise from its fire points: the player standing over one is hit by its raycast, the impact at him)
            Globals.GUIController.DisplayPanel("DEV_CONSOLE");
            game.Run($"type spawn enemy 5 1 {(int)at.x + 3},{(int)at.y}", "key Return", "key Escape", "wait 0.05");
            Globals.GUIController.DisplayPanel("DEV_CONSOLE");
            game.Run("type enemy fire 1 5", "key Return", "key Escape");
            EnemyProjectileType3Nav wave = Globals.EnemyController.transform.Find("Enemy_1_ProjectilesController").GetComponentsInChildren<EnemyProjectileType3Nav>().First();
            float before = Globals.PlayerController.PlayerInfo.GetCurrHealth();
            Globals.PlayerController.transform.position = wave.transform.position + new Vector3(0f, 1f, 0f);
            game.Run("wait 0.3");
            Assert.True(Globals.PlayerController.PlayerInfo.GetCurrHealth() < before);
            Assert.True(wave.TheImpact.activeSelf);
            Assert.Equal(Globals.PlayerController.transform.position, wave.TheImpact.transform.position);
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

    // J16: the player inside the Terrator's mouth zone makes it open its mouth (breathing flames, world 2, which burn him); its
    // eat zone catching him swallows him: frozen and pulled into the mouth, he is counted eaten and the death message says so.
    [Fact]
    public void TerratorEatsThePlayer()
    {
        using (TestGame game = Metis())
        {
            Globals.GUIController.DisplayPanel("DEV_CONSOLE");
            game.Run("type spawn something fore", "key Return", "key Escape", "wait 3");
            TerratorSpawner spawner = Globals.LevelController.TerratorSpawner;
            TerratorController terrator = spawner.GetComponentsInChildren<TerratorController>(true).First();
            TerratorHead head = terrator.TheHead.GetComponent<TerratorHead>();
            Collider2D body = Globals.PlayerController.TheBodyCollider;
            // (the mouth opens only when shut; a seed its one-in-three "not this time" does not fall on)
            for (int step = 0; spawner.TerratorEating == -1; step++)
            {
                Assert.True(step < 100);
                Random.InitState(1);
                Send(head.mouthOpenZone.transform, "OnTriggerEnter2D", body);
                if (spawner.TerratorEating == -1) game.Run("wait 0.1");
            }
            Assert.True(head.Flames.IsFlaming());
            float health = Globals.PlayerController.PlayerInfo.GetCurrHealth();
            Send(head.Flames, "OnParticleCollision", body.gameObject);
            game.Run("wait 0.2");
            Assert.True(Globals.PlayerController.PlayerInfo.GetCurrHealth() < health);

            Globals.PlayerController.PlayerInfo.CachePlayerTransform.position = head.eatZone.transform.position;
            Send(head.eatZone.transform, "OnTriggerStay2D", body);
            for (int step = 0; step < 100 && !Globals.GUIController.IsModalOpen(); step++) game.Run("wait 0.2");
            Assert.Equal(1, Globals.DataStoreStats.NumTimesEaten[2]);
            Assert.Contains("Something ate my Alien!", game.Screen());
        }
    }

    // J15: the flame thrower built at the ship (dev console) and set as the second gun (as the weapons set button stores it);
    // its key takes it out, a pull of the fire button lets out a burst of flame whose light fades out; its particles meeting an
    // enemy's body burn it.
    [Fact]
    public void FlameThrowerBurnsTheEnemy()
    {
        using (TestGame game = Metis(atShip =>
        {
            Globals.DataStoreGeneral.DevConsoleAvialable = true;
            Globals.GUIController.DisplayPanel("DEV_CONSOLE");
            atShip.Run("type build item 24,3", "key Return", "key Escape");
            Globals.DataStoreGeneral.Customize.CurrSecondaryGun = Consts.DEVICES.FLAMER;
        }))
        {
            game.Run("key Alpha2");
            Assert.Equal(Consts.DEVICES.FLAMER, Globals.PlayerController.PlayerInfo.CurrDevice);
            FlameThrowerController flames = Globals.ProjectileController.FlameThrower;
            Assert.False(flames.gameObject.activeSelf);
            game.Run("key Mouse0");
            Assert.True(flames.gameObject.activeSelf);
            game.Run("wait 1.5");
            Assert.False(flames.gameObject.activeSelf);

            EnemyAI enemy = ActiveEnemy();
            Assert.False(enemy.HealthBar.activeSelf);
            flames.GetType().GetMethod("OnParticleCollision", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(flames, new object[] { enemy.TheBody });
            Assert.True(enemy.HealthBar.activeSelf);
        }
    }
}
