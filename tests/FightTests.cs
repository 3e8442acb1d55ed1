// J14-J16: enemies, the player's weapons and the Terrator, in a world entered by the ship's teleporter; what meets what is
// reported by the engine's triggers and particles.
using System.Linq;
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

    // The game runs (at most the seconds given) until the condition holds.
    static bool Until(TestGame game, System.Func<bool> condition, float seconds = 30f)
    {
        for (float t = 0f; t < seconds && !condition(); t += 0.1f) game.Run("wait 0.1");
        return condition();
    }

    // The player points the mouse at a spot and presses the fire button.
    static void FireAt(TestGame game, Vector3 at)
    {
        game.Run(string.Format(System.Globalization.CultureInfo.InvariantCulture, "point {0} {1}", at.x, at.y), "key Mouse0");
    }

    static float Health() { return Globals.PlayerController.PlayerInfo.GetCurrHealth(); }

    static EnemyAI ActiveEnemy()
    {
        return Globals.EnemyController.GetComponentsInChildren<EnemyAI>(true).FirstOrDefault(e => e.EnemyIsActive);
    }

    // J14: the level's spawn template (template 0, a Strank) puts one enemy in the world (off screen); the player walking
    // towards it comes into its attraction zone, which turns it towards him, its touch hurts him, and it dies of the damage it takes.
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

            game.Run("hold A 1.5");
            Assert.True(Until(game, () => enemy._inPlayerAttractionZone && enemy._lockedOntoPlayer && enemy._currMoveDir == (int)Mathf.Sign(Globals.PlayerController.transform.position.x - enemy.TheBody.transform.position.x)));

            float health = Health();
            Assert.True(Until(game, () => Health() < health));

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
            Assert.True(Utils.IsBitSet(Globals.DataStoreEnemy.GetEnemyData(ActiveEnemy().GetEnemyType()).Distribution, world));
            // (each of the planet's enemies but the Jaxer, which only its spawner brings, spawned by the dev console beside the player)
            Vector3 at = Globals.PlayerController.PlayerInfo.TheBody.transform.position;
            Globals.DataStoreGeneral.DevConsoleAvialable = true;
            foreach (int type in Enumerable.Range(0, Consts.ENEMY.TERRATOR.ID).Where(t => t != Consts.ENEMY.ENEMY_TYPES.JAXER && Utils.IsBitSet(Globals.DataStoreEnemy.GetEnemyData(t).Distribution, world)))
            {
                Globals.GUIController.DisplayPanel("DEV_CONSOLE");
                game.Run($"type spawn enemy {type} 1 {(int)at.x + 3},{(int)at.y}", "key Return", "key Escape", "wait 0.1");
            }
            Assert.Empty(errors);
        }
    }

    // J14: each enemy of Metis that shoots, spawned and made to fire by the dev console (the Damidon over the player, the
    // others beside him), fires its own projectile type (1, 2 and 4 here); the projectile's trigger meeting the player hurts
    // him and ends its flight, the 4's particles (playing on awake) reaching him hurt him, the 3 hits him by its ray.
    [Fact]
    public void EnemiesFireTheirProjectilesWhichHurtThePlayer()
    {
        using (TestGame game = Metis())
        {
            Vector3 at = Globals.PlayerController.PlayerInfo.TheBody.transform.position;
            Globals.DataStoreGeneral.DevConsoleAvialable = true;
            foreach (var (type, dx, dy) in new[] { (2, 0, 3), (4, 3, 0), (6, 3, 0) })
            {
                float health = Health();
                at = Globals.PlayerController.PlayerInfo.TheBody.transform.position;
                Globals.GUIController.DisplayPanel("DEV_CONSOLE");
                game.Run($"type spawn enemy {type} 1 {(int)at.x + dx},{(int)at.y + dy}", "key Return", "key Escape", "wait 0.05");
                Globals.GUIController.DisplayPanel("DEV_CONSOLE");
                game.Run("type enemy fire 1 5", "key Return", "key Escape", "wait 0.02");
                string nav = "EnemyProjectileType" + Globals.DataStoreEnemy.GetEnemyData(type).ProjectileType + "Nav";
                MonoBehaviour shot = Globals.EnemyController.transform.Find("Enemy_1_ProjectilesController").GetComponentsInChildren<MonoBehaviour>().First(b => b.GetType().Name == nav);
                GameObject flying = (GameObject)shot.GetType().GetField("TheProjectile").GetValue(shot);
                Assert.True(Until(game, () => Health() < health, 5f), nav);
                if (type != 6) Assert.False(flying.activeSelf);
                game.Run("wait 2");
            }

            // (the Dipper's waves rise from its fire points: the player over one is hit by its raycast, the impact at him as he is knocked back)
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
            Assert.True(Vector2.Distance(Globals.PlayerController.transform.position, wave.TheImpact.transform.position) < 1f);
        }
    }

    // J14: an Oyse hit (the dev console's "kill enemies") curls up for its rolling spikes (projectile type 8, which Metis
    // loads, the Oyse living there) and dies of the hit without an exception.
    [Fact]
    public void OyseDiesMidAttack()
    {
        using (TestGame game = Metis())
        {
            System.Collections.Generic.List<string> errors = new System.Collections.Generic.List<string>();
            Application.logMessageReceived += (condition, stackTrace, type) => { if (type == LogType.Exception) errors.Add(condition + stackTrace); };
            Vector3 at = Globals.PlayerController.PlayerInfo.TheBody.transform.position;
            Globals.DataStoreGeneral.DevConsoleAvialable = true;
            Globals.GUIController.DisplayPanel("DEV_CONSOLE");
            game.Run($"type spawn enemy 1 1 {(int)at.x + 3},{(int)at.y}; kill enemies", "key Return", "key Escape", "wait 1");
            Assert.DoesNotContain(Globals.EnemyController.GetComponentsInChildren<EnemyAI>(), e => e.GetEnemyType() == 1);
            Assert.Empty(errors);
        }
    }

    // J15: the gun key takes out the primary gun; once the enemy has walked within its reach, the fire button aimed at it
    // shoots one of its pooled shots, which flies to the enemy's touch trigger, hurts it and shows its impact; more kill it.
    [Fact]
    public void PlayersShotHitsTheEnemy()
    {
        using (TestGame game = Metis())
        {
            EnemyAI enemy = ActiveEnemy();
            game.Run("key Alpha1");
            Assert.Equal(Globals.PlayerController.PlayerInfo.DevicePrimary, Globals.PlayerController.PlayerInfo.CurrDevice);
            Assert.Empty(Globals.ProjectileController.GetComponentsInChildren<ProjectileAI>());
            Assert.True(Until(game, () => Mathf.Abs(enemy.TheBody.transform.position.x - Globals.PlayerController.transform.position.x) < 4f));
            FireAt(game, enemy.TheBody.transform.position);
            ProjectileAI shot = Globals.ProjectileController.GetComponentsInChildren<ProjectileAI>().Single();
            Assert.True(Until(game, () => shot.TheImpact.activeInHierarchy, 1f));
            Assert.False(shot.gameObject.activeSelf);
            Assert.True(enemy.HealthBar.activeSelf);
            for (int shots = 0; shots < 20 && enemy.EnemyIsActive; shots++)
            {
                FireAt(game, enemy.TheBody.transform.position);
                game.Run("wait 0.5");
            }
            Assert.False(enemy.EnemyIsActive);
        }
    }

    // J16: the dev console's "spawn something fore" summons a Terrator (kept from eating the player, "something eat off"): its
    // head and segments come alive, shots aimed at a segment reach its touch trigger and damage that segment.
    [Fact]
    public void TerratorComesWithItsSegmentsAndTakesShots()
    {
        using (TestGame game = Metis())
        {
            Assert.Equal(0, Globals.LevelController.TerratorSpawner.TerratorsActive);
            Globals.GUIController.DisplayPanel("DEV_CONSOLE");
            game.Run("type something eat off; spawn something fore", "key Return", "key Escape", "wait 3");
            Assert.Equal(1, Globals.LevelController.TerratorSpawner.TerratorsActive);
            Assert.Equal(1f, Time.timeScale);
            TerratorController terrator = Globals.LevelController.TerratorSpawner.GetComponentsInChildren<TerratorController>(true).First();
            Assert.True(terrator.IsActive());
            Assert.Equal(Consts.TERRATOR.SEG_SIZE[2] + 1, terrator.body.transform.childCount);
            Assert.Same(terrator.TheHead.transform, terrator.body.transform.GetChild(0));
            TerratorSegment segment = terrator.theSegmentsScript[3];
            Assert.Equal("TerratorSegmentTag", segment.TheTouchTrigger.tag);

            game.Run("key Alpha1");
            float health = segment.GetCurrHealth();
            Assert.True(health > 0);
            for (int shots = 0; shots < 30 && segment.GetCurrHealth() == health; shots++)
            {
                FireAt(game, segment.transform.position);
                game.Run("wait 0.3");
            }
            Assert.True(segment.GetCurrHealth() < health);
            Assert.True(segment.HealthBar.activeSelf);
        }
    }

    // J16: the Terrator comes for the player; his coming into its mouth zone makes it open its mouth (breathing flames, world 2);
    // its eat zone catching him swallows him: frozen and pulled into the mouth, he is counted eaten and the death message says so.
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
            // (the mouth opens only when shut; a seed its one-in-three "not this time" does not fall on)
            Assert.True(Until(game, () => { Random.InitState(1); return head.Flames.IsFlaming(); }, 30f));
            Assert.True(Until(game, () => { Random.InitState(1); return Globals.GUIController.IsModalOpen(); }, 20f));
            Assert.Equal(1, Globals.DataStoreStats.NumTimesEaten[2]);
            Assert.Contains("Something ate my Alien!", game.Screen());
        }
    }

    // J15: the flame thrower built at the ship (dev console) and set as the second gun (as the weapons set button stores it);
    // its key takes it out, a pull of the fire button aimed at an enemy spawned beside the player (dev console) lets out a
    // burst of flame whose particles meeting the enemy's body burn it, and whose light fades out.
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
            Vector3 at = Globals.PlayerController.transform.position;
            Globals.GUIController.DisplayPanel("DEV_CONSOLE");
            game.Run($"type spawn enemy 0 1 {(int)at.x - 2},{(int)at.y}", "key Return", "key Escape", "wait 0.05");
            EnemyAI enemy = Globals.EnemyController.GetComponentsInChildren<EnemyAI>().First(e => e.EnemyIsActive && Vector2.Distance(e.TheBody.transform.position, at) < 3f);
            Assert.False(enemy.HealthBar.activeSelf);
            FireAt(game, enemy.TheBody.transform.position);
            Assert.True(Until(game, () => enemy.HealthBar.activeSelf, 1f));
            game.Run("wait 1.5");
            Assert.False(flames.gameObject.activeSelf);
        }
    }
}
