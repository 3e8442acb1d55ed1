// Enemies, the player's weapons and the Terrator, in a world entered by the ship's teleporter; what meets what is
// reported by the engine's triggers and particles.
using System.Linq;
using UnityEngine;
using Xunit;

public class FightTests
{
    // A new game (tutorial skipped by the difficulty panel's toggle) entered into Metis, whose floor reaches past the screen.
    static TestGame Metis(System.Action<TestGame> atShip = null)
    {
        TestGame game = new TestGame();
        // A null atShip leaves the callback doing nothing at the ship.
        return game.EnterWorld(2, true, () => atShip?.Invoke(game));
    }

    // The game runs (at most the seconds given) until the condition holds.
    static bool Until(TestGame game, System.Func<bool> condition, float seconds = 30f)
    {
        // Polls every 0.1 s, so 30 s allows 300 waits and 1 s allows 10.
        for (float t = 0f; t < seconds && !condition(); t += 0.1f) game.Run("wait 0.1");
        // Checked once more after the loop, so a condition that turns true on the last wait still
        // counts.
        return condition();
    }

    // The player points the mouse at a spot and presses the fire button.
    static void FireAt(TestGame game, Vector3 at)
    {
        // InvariantCulture keeps the decimal point a '.', so the command reads the same under any
        // system locale.
        game.Run(string.Format(System.Globalization.CultureInfo.InvariantCulture, "point {0} {1}", at.x, at.y), "key Mouse0");
    }

    static float Health() { return Globals.PlayerController.PlayerInfo.GetCurrHealth(); }

    static EnemyAI ActiveEnemy()
    {
        // Inactive children are searched too; gives null when no enemy is active.
        return Globals.EnemyController.GetComponentsInChildren<EnemyAI>(true).FirstOrDefault(e => e.EnemyIsActive);
    }

    // The level's spawn template (template 0, a Strank) puts one enemy in the world (off screen). The gun key takes out
    // the primary gun, whose shots fired into the floor, more than its pool holds (ten), come back to the pool once their impacts
    // have played out (the impact's particles end and call back). The player walking towards the enemy comes into its
    // attraction zone, which turns it towards him, and its touch hurts him; the fire button aimed at the enemy shoots one of the
    // pooled shots, which flies to the enemy's touch trigger, hurts it and shows its impact; more kill it.
    [Fact]
    public void EnemyChasesHurtsAndDiesOfThePlayersShots()
    {
        using (TestGame game = Metis())
        {
            EnemyAI enemy = ActiveEnemy();
            Assert.NotNull(enemy);
            Assert.Equal(0, enemy.GetEnemyType());
            Assert.Equal(1, Globals.EnemyController.EnemiesActiveGet());
            Assert.Equal(0, enemy.GetEnemySpawnTemplateID());

            game.Run("key Alpha1");
            Assert.Equal(Globals.PlayerController.PlayerInfo.DevicePrimary, Globals.PlayerController.PlayerInfo.CurrDevice);
            // No shot is active before the first pull of the trigger.
            Assert.Empty(Globals.ProjectileController.GetComponentsInChildren<ProjectileAI>());
            // The practice shots go 2 to the side away from the enemy and 1 down, into the floor,
            // so none of them reaches it.
            bool left = enemy.TheBody.transform.position.x < Globals.PlayerController.transform.position.x;
            // Twelve shots, half a second apart, are more than the pool of ten, so they pass only
            // if spent shots return to it.
            for (int shots = 0; shots < 12; shots++)
            {
                FireAt(game, Globals.PlayerController.transform.position + new Vector3(left ? 2f : -2f, -1f, 0f));
                // (just after a shot the HUD takes no clicks: the pointer doesn't reach its backpack button)
                game.Run("wait 0.1", shots == 0 ? "click GUI/_TheHud/MainPanel/BackpackButton" : "", "wait 0.4");
            }
            Assert.True(Globals.GUI_Backpack.IsOpen());
            Assert.Contains("BackpackButton is under _TheHud, which takes no clicks", game.Output.ToString());

            game.Run("hold " + (left ? "A" : "D") + " 1.5");
            // _currMoveDir must equal the sign of the player's x minus the enemy's, so the enemy
            // is heading towards him.
            Assert.True(Until(game, () => enemy._inPlayerAttractionZone && enemy._lockedOntoPlayer && enemy._currMoveDir == (int)Mathf.Sign(Globals.PlayerController.transform.position.x - enemy.TheBody.transform.position.x)));
            float health = Health();
            Assert.True(Until(game, () => Health() < health));
            // The enemy's health bar stays hidden until it is first hurt.
            Assert.False(enemy.HealthBar.activeSelf);
            FireAt(game, enemy.TheBody.transform.position);
            // (the shot may already have reached the enemy at his side: its collider stands till its impact has played)
            ProjectileAI shot = Globals.ProjectileController.GetComponentsInChildren<ProjectileAI>(true).Single(p => p.ColliderObject.activeSelf);
            Assert.True(Until(game, () => shot.TheImpact.activeInHierarchy, 1f));
            // The impact shows while the shot's own object is already off, so the impact does not
            // hang under it.
            Assert.False(shot.gameObject.activeSelf);
            Assert.True(enemy.HealthBar.activeSelf);
            // At most 20 shots, 0.5 s apart (10 s), stopping as soon as the enemy is down.
            for (int shots = 0; shots < 20 && enemy.EnemyIsActive; shots++)
            {
                FireAt(game, enemy.TheBody.transform.position);
                game.Run("wait 0.5");
            }
            Assert.False(enemy.EnemyIsActive);
            // Kills are counted per world; index 2 is this world.
            Assert.Equal(1, Globals.DataStoreStats.NumEnemiesKilled[2]);
            // (once its attack has ended it is no longer counted; the template puts the next one in)
            game.Run("wait 3");
            // Inactive children are left out here, so the count must match the enemies actually
            // out.
            Assert.Equal(Globals.EnemyController.GetComponentsInChildren<EnemyAI>().Length, Globals.EnemyController.EnemiesActiveGet());
        }
    }

    // Each enemy of Metis that shoots a flying projectile, spawned beside the player (health filled) and made to fire by the dev
    // console, fires its own projectile type (4, 2 and 1 here); the projectile's trigger meeting the player hurts him and ends its flight
    // (the 1 falls, so its enemy is spawned over him), the 4's particles (playing on awake) reaching him hurt him, the 3 hits him by its ray.
    [Fact]
    public void EnemiesFireTheirProjectilesWhichHurtThePlayer()
    {
        using (TestGame game = Metis())
        {
            Vector3 at = Globals.PlayerController.PlayerInfo.TheBody.transform.position;
            // The player's position is read again on each pass, since each hit may knock him
            // aside.
            foreach (int type in new[] { 6, 4, 2 })
            {
                at = Globals.PlayerController.PlayerInfo.TheBody.transform.position;
                // Type 2's projectile falls, so that enemy is put 3 above the player; the others
                // go 3 to his right.
                game.DevConsole("player fill health; " + (type == 2 ? $"spawn enemy 2 1 {(int)at.x},{(int)at.y + 3}" : $"spawn enemy {type} 1 {(int)at.x + 3},{(int)at.y}"));
                game.Run("key Escape", "wait 0.05");
                // Health is read after the spawn, so only the coming shot can lower it.
                float health = Health();
                game.DevConsole("enemy fire 1 5");
                game.Run("key Escape", "wait 0.02");
                // The Nav class is named from the enemy's projectile type; it also serves as the
                // failure message at the assert.
                string nav = "EnemyProjectileType" + Globals.DataStoreEnemy.GetEnemyData(type).ProjectileType + "Nav";
                MonoBehaviour shot = Globals.EnemyController.transform.Find("Enemy_1_ProjectilesController").GetComponentsInChildren<MonoBehaviour>().First(b => b.GetType().Name == nav);
                // The Nav classes share no base type shown here, so their TheProjectile field is
                // read by reflection.
                GameObject flying = (GameObject)shot.GetType().GetField("TheProjectile").GetValue(shot);
                // Type 6's projectile hurts by its particles and has no flight to end, so only the
                // others must have gone inactive.
                Assert.True(Until(game, () => Health() < health && (type == 6 || !flying.activeSelf), 5f), nav);
                // Lets the last projectile play out before the next enemy comes.
                game.Run("wait 2");
            }

            // (the Dipper's waves rise from its fire points: the player put over it is hit by a wave's raycast, the impact at him as he is knocked back)
            game.DevConsole($"player fill health; spawn enemy 5 1 {(int)at.x + 3},{(int)at.y}");
            game.Run("key Escape", "wait 0.05");
            game.DevConsole("enemy fire 1 5");
            game.Run("key Escape");
            // Read before the player is moved, so the drop can only come from the wave that meets
            // him.
            float before = Globals.PlayerController.PlayerInfo.GetCurrHealth();
            // Puts the player 1 above the Dipper, which stands 3 to his right.
            game.DevConsole($"player position {(int)at.x + 3},{(int)at.y + 1}");
            game.Run("key Escape", "wait 0.3");
            // The wave that hit is the one whose impact is showing; null if none shows.
            EnemyProjectileType3Nav wave = Globals.EnemyController.transform.Find("Enemy_1_ProjectilesController").GetComponentsInChildren<EnemyProjectileType3Nav>().FirstOrDefault(w => w.TheImpact.activeSelf);
            Assert.True(Globals.PlayerController.PlayerInfo.GetCurrHealth() < before);
            Assert.NotNull(wave);
            Assert.True(Vector2.Distance(Globals.PlayerController.transform.position, wave.TheImpact.transform.position) < 1f);
        }
    }

    // The dev console's "spawn something fore" summons a Terrator (kept from eating the player, "something eat off"): its
    // head and segments come alive, shots aimed at a segment reach its touch trigger and damage that segment.
    [Fact]
    public void TerratorComesWithItsSegmentsAndTakesShots()
    {
        using (TestGame game = Metis())
        {
            Assert.Equal(0, Globals.LevelController.TerratorSpawner.TerratorsActive);
            // Eating is switched off first, so the player lives through the Terrator's arrival.
            game.DevConsole("something eat off; spawn something fore");
            game.Run("key Escape", "wait 3");
            Assert.Equal(1, Globals.LevelController.TerratorSpawner.TerratorsActive);
            // The game is running again, not held paused by the console.
            Assert.Equal(1f, Time.timeScale);
            TerratorController terrator = Globals.LevelController.TerratorSpawner.GetComponentsInChildren<TerratorController>(true).First();
            Assert.True(terrator.IsActive());
            // The body holds the head, always as child 0, plus one child per segment of world 2.
            Assert.Equal(Consts.TERRATOR.SEG_SIZE[2] + 1, terrator.body.transform.childCount);
            Assert.Same(terrator.TheHead.transform, terrator.body.transform.GetChild(0));
            TerratorSegment segment = terrator.theSegmentsScript[3];
            Assert.Equal("TerratorSegmentTag", segment.TheTouchTrigger.tag);

            game.Run("key Alpha1");
            float health = segment.GetCurrHealth();
            Assert.True(health > 0);
            // Stops at the first shot that lowers the segment's health; at most 30 shots, 0.3 s
            // apart.
            for (int shots = 0; shots < 30 && segment.GetCurrHealth() == health; shots++)
            {
                FireAt(game, segment.transform.position);
                game.Run("wait 0.3");
            }
            Assert.True(segment.GetCurrHealth() < health);
            Assert.True(segment.HealthBar.activeSelf);
        }
    }

    // The Terrator comes for the player; his coming into its mouth zone makes it open its mouth (breathing flames, world 2);
    // its eat zone catching him swallows him: frozen and pulled into the mouth, he is counted eaten, lost as soon as its tail has
    // left the camera's view (while it is still out), and the death message says so.
    [Fact]
    public void TerratorEatsThePlayer()
    {
        using (TestGame game = Metis())
        {
            TerratorController terrator = Globals.LevelController.TerratorSpawner.GetComponentsInChildren<TerratorController>(true).First();
            TerratorHead head = terrator.TheHead.GetComponent<TerratorHead>();
            // The last element of theSegmentsTransform, index SEG_SIZE[2], is taken as the tail.
            GameObject tail = terrator.theSegmentsTransform[Consts.TERRATOR.SEG_SIZE[2]].gameObject;
            // (a pass it does not catch him on goes by, as one its one-in-three "not this time" falls on: the player summons it again)
            bool flamed = false;
            // At most 6 passes; a pass in which the player is not eaten summons the Terrator
            // again.
            for (int pass = 0; pass < 6 && Globals.DataStoreStats.NumTimesDied[2] == 0; pass++)
            {
                game.DevConsole("spawn something fore");
                game.Run("key Escape");
                // The |= stands first in the &&, so it runs on every poll and records flames seen
                // at any moment, even ones that stop before the player dies. The result is not
                // checked here; the asserts below do that.
                Until(game, () => (flamed |= head.Flames.IsFlaming()) && Globals.DataStoreStats.NumTimesDied[2] > 0, 15f);
            }
            Assert.True(flamed);
            // The tail is still showing when the death is counted, so he is lost before the
            // Terrator has gone.
            Assert.True(tail.activeInHierarchy);
            Assert.Equal(1, Globals.DataStoreStats.NumTimesEaten[2]);
            Assert.True(Until(game, () => Globals.GUIController.IsModalOpen(), 10f));
            Assert.Contains("Something ate my Alien!", game.Screen());
        }
    }

    // The flame thrower built at the ship (dev console) and set as the second gun by the customize panel's weapons;
    // its key takes it out, a pull of the fire button aimed at an enemy spawned beside the player (dev console) lets out a
    // burst of flame whose particles meeting the enemy's body burn it, and whose light fades out.
    [Fact]
    public void FlameThrowerBurnsTheEnemy()
    {
        using (TestGame game = Metis(atShip =>
        {
            const string Weapons = TestGame.Computer + "ShipCustomize/WeaponsSelect/";
            atShip.DevConsole("build item 24,3");
            atShip.Run("key Escape", "click " + TestGame.Computer + "TheWheelController/BUILD", "wait 2", "click " + Weapons + "RightArrow", "wait 1",
                "click " + Weapons + "RightArrow", "wait 1", "click " + Weapons + "WeaponSetButton2", "wait 1", "click " + TestGame.Computer + "TheWheelController/TELEPORT", "wait 2");
        }))
        {
            game.Run("key Alpha2");
            // Alpha2 takes out the second gun, which the customize panel set to the flamer.
            Assert.Equal(Consts.DEVICES.FLAMER, Globals.PlayerController.PlayerInfo.CurrDevice);
            FlameThrowerController flames = Globals.ProjectileController.FlameThrower;
            // The flame object stays off until the trigger is pulled.
            Assert.False(flames.gameObject.activeSelf);
            Vector3 at = Globals.PlayerController.transform.position;
            game.DevConsole($"spawn enemy 0 1 {(int)at.x - 2},{(int)at.y}");
            game.Run("key Escape", "wait 0.05");
            // Only an active enemy within 3 of the player is taken, so the template's own enemy
            // elsewhere is not picked.
            EnemyAI enemy = Globals.EnemyController.GetComponentsInChildren<EnemyAI>().First(e => e.EnemyIsActive && Vector2.Distance(e.TheBody.transform.position, at) < 3f);
            Assert.False(enemy.HealthBar.activeSelf);
            FireAt(game, enemy.TheBody.transform.position);
            // The health bar shows only once the enemy has been hurt, so the flame must reach it
            // within 1 s.
            Assert.True(Until(game, () => enemy.HealthBar.activeSelf, 1f));
            game.Run("wait 1.5");
            // After 1.5 s the burst has ended and the flame object has switched itself off.
            Assert.False(flames.gameObject.activeSelf);
        }
    }

    // Aura's spawn template puts one of Aura's own enemies in the world, and each of its enemies but the Jaxer (which only its
    // spawner brings), spawned by the dev console on the block beside the player (where those living on blocks can stand), comes
    // from its own sprite rows: it is out, of its type, and drawn, the planet's rows for it holding its state; no script logs an
    // exception.
    [Fact]
    public void EnemiesOfAPlanetSpawnFromItsOwnRows()
    {
        int world = Consts.TELEPORTER.PLANETS.AURA;
        using (TestGame game = new TestGame().EnterWorld(world, true))
        {
            // The template's enemy must carry Aura's bit in its Distribution.
            Assert.True(Utils.IsBitSet(Globals.DataStoreEnemy.GetEnemyData(ActiveEnemy().GetEnemyType()).Distribution, world));
            Vector3 at = Globals.PlayerController.PlayerInfo.TheBody.transform.position;
            // Types run from 0 up to the Terrator's ID, which is left out; only those whose
            // Distribution has Aura's bit are spawned.
            foreach (int type in Enumerable.Range(0, Consts.ENEMY.TERRATOR.ID).Where(t => t != Consts.ENEMY.ENEMY_TYPES.JAXER && Utils.IsBitSet(Globals.DataStoreEnemy.GetEnemyData(t).Distribution, world)))
            {
                game.DevConsole($"spawn enemy {type} 1 {(int)at.x + 1},{(int)at.y}");
                game.Run("key Escape", "wait 0.1");
                // Slot 1 is the one given to the console's spawn; Single fails if no active enemy
                // holds it, or more than one does.
                EnemyAI enemy = Globals.EnemyController.GetComponentsInChildren<EnemyAI>().Single(e => e.EnemyIsActive && e.EnemySlotNo == 1);
                Assert.Equal(type, enemy.GetEnemyType());
                Assert.True(SpriteInfo.HasSubType(SpriteInfo.SPRITE_TYPES.ENEMY, type, enemy._currState));
                Assert.True(enemy._EnemyAnim.Running && enemy._EnemyAnim._TheMeshR.enabled);
            }
            Assert.Empty(game.Errors);
        }
    }

    // An Oyse hit (the dev console's "kill enemies") curls up for its rolling spikes (projectile type 8, which Metis
    // loads, the Oyse living there) and dies of the hit without an exception.
    [Fact]
    public void OyseDiesMidAttack()
    {
        using (TestGame game = Metis())
        {
            Vector3 at = Globals.PlayerController.PlayerInfo.TheBody.transform.position;
            // The spawn and the kill share one console line, so the hit lands as the Oyse comes
            // out.
            game.DevConsole($"spawn enemy 1 1 {(int)at.x + 3},{(int)at.y}; kill enemies");
            game.Run("key Escape", "wait 1");
            Assert.DoesNotContain(Globals.EnemyController.GetComponentsInChildren<EnemyAI>(), e => e.GetEnemyType() == 1);
            Assert.Empty(game.Errors);
        }
    }

    // Aura's Jaxer spawner calls its Jaxer out once its ends come into the camera's view (the player nearing it), and the
    // Jaxer swings up its column to the end point when the player walks into the column.
    [Fact]
    public void JaxerComesOutOfItsSpawner()
    {
        using (TestGame game = new TestGame().EnterWorld(Consts.TELEPORTER.PLANETS.AURA, true))
        {
            System.Func<EnemyAI> jaxer = () => Globals.EnemyController.GetComponentsInChildren<EnemyAI>().FirstOrDefault(e => e.EnemyIsActive && e.GetEnemyType() == Consts.ENEMY.ENEMY_TYPES.JAXER);
            Assert.Null(jaxer());
            // From this spot the spawner's ends come into the camera's view.
            game.DevConsole("player position 66,40");
            game.Run("key Escape", "wait 1");
            Assert.NotNull(jaxer());
            // The Jaxer stays low in its column (below 41) until the player walks into it; after
            // the walk it must pass 44 within 3 s.
            Assert.True(jaxer().TheBody.transform.position.y < 41f);
            game.Run("hold A 1");
            Assert.True(Until(game, () => jaxer().TheBody.transform.position.y > 44f, 3f));
        }
    }

    // The final level's boss fight (the console's "jump to final", "spawn boss"): the two Terrators fly in through the
    // level's grid; as each comes into the Alien's view the console's "kill something one" leaves it its head alone, which his
    // shots bring down, with no exception (a hit segment may drop a pickup where it flies). The chest's ice breaks; he walks
    // to it on the ground and E opens it.
    [Fact]
    public void BossTerratorsShotDownOnTheFinalLevel()
    {
        using (TestGame game = new TestGame().EnterWorld(Consts.TELEPORTER.PLANETS.AURA, true))
        {
            game.DevConsole("jump to final");
            // Gives the final level time to load.
            game.Run("wait 10");
            // Eating and damage are switched off, so the player survives the whole fight.
            game.DevConsole("something eat off; player damage off");
            game.Run("key Escape");
            game.DevConsole("spawn boss");
            game.Run("wait 10", TestGame.ClickOk, "wait 1", "key Alpha1");
            // Inactive children are searched too, so a Terrator that has not yet flown in is still
            // taken.
            foreach (TerratorController terrator in Globals.LevelController.TerratorSpawner.GetComponentsInChildren<TerratorController>(true))
            {
                // A Terrator is cut down only once its head is within 12 of the player.
                Assert.True(Until(game, () => terrator.IsActive() && Vector2.Distance(terrator.TheHead.transform.position, Globals.PlayerController.transform.position) < 12f));
                game.DevConsole("kill something one");
                game.Run("key Escape");
                // At most 100 shots, 0.1 s apart, stopping once the Terrator is no longer active.
                for (int shots = 0; shots < 100 && terrator.IsActive(); shots++)
                {
                    FireAt(game, terrator.TheHead.transform.position);
                    game.Run("wait 0.1");
                }
                // Its body switches off only after it has gone down; allows 10 s.
                Assert.True(Until(game, () => !terrator.body.activeSelf, 10f));
            }
            Assert.Equal(2, Globals.DataStoreGeneral.TerratorsKilled);
            Assert.Empty(game.Errors);
            FixturePuzzleChest chest = Globals.LevelController.fixturesGroup.GetComponentInChildren<FixturePuzzleChest>();
            Assert.True(Until(game, () => chest.Trigger.activeSelf, 5f));
            // The player walks left for 3.3 s to stand at the chest.
            game.Run("hold A 3.3", "key E", "wait 1");
            Assert.Contains("ItemName: Wowium", game.Screen());
        }
    }
}
