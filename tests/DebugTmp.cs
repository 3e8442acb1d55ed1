using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
public class DebugTmp
{
    readonly ITestOutputHelper o; public DebugTmp(ITestOutputHelper o) { this.o = o; }
    [Fact]
    public void Dbg()
    {
        using (TestGame game = new TestGame())
        {
            System.Collections.Generic.List<string> errors = new System.Collections.Generic.List<string>();
            Application.logMessageReceived += (condition, stackTrace, type) => { if (type == LogType.Exception) errors.Add(condition + stackTrace); };
            Globals.DataStoreGeneral.Settings.SkipTutorial = true;
            game.EnterWorld(2);
            var pc = Globals.PlayerController;
            EnemyAI enemy = Globals.EnemyController.GetComponentsInChildren<EnemyAI>(true).FirstOrDefault(e => e.EnemyIsActive);
            var z = enemy._EnemyAttractZoneCol;
            for (int i = 0; i < 60; i++) { game.Run("wait 0.5"); o.WriteLine("t " + Time.time + " player " + pc.transform.position + " enemy " + enemy.TheBody.transform.position + " v " + enemy._theBodyRB.velocity + " h " + pc.PlayerInfo.GetCurrHealth() + " zone " + enemy._inPlayerAttractionZone + " zb " + z.bounds.center + z.bounds.size + " en " + z.enabled + " act " + z.gameObject.activeInHierarchy + " layer " + z.gameObject.layer + " trig " + z.isTrigger + " locked " + enemy._lockedOntoPlayer + " ts " + Time.timeScale + " touch " + enemy.EnemyTouchTrigger.bounds.center + enemy.EnemyTouchTrigger.bounds.size + enemy.EnemyTouchTrigger.enabled + enemy.EnemyTouchTrigger.gameObject.layer); }
            foreach (var e in errors.Take(3)) o.WriteLine(e);
        }
    }
}
