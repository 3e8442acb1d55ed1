/*
 * Keeps per-device pools of player projectiles and a per-device power meter for seven device
 * indices. PlayerProjInit must finish before firing: it resets every slot, then asynchronously
 * loads the primary and secondary guns' prefabs and instantiates their pools, setting their lights
 * from per-world constants. Each frame Update recharges power, drives the HUD power bar and a
 * blinking alert at 30 or below, and keeps the flamethrower aligned with the weapon.
 * FireProjectile gates shots on key state, power and fire rate, then takes the next pool slot or
 * starts the flamethrower. SwapDevice credits the device being switched to with recharge for the
 * time it was away.
 */
using UnityEngine;
using UnityEngine.UI;
public class ProjectileController : MonoBehaviour {

    public FlameThrowerController FlameThrower;

    private bool alertRunning;
    /// <summary>
    /// Time the current alert blink began; 0 means not started yet, and Update fills it in on the
    /// next frame.
    /// </summary>
    private float pingPongStart;

    //after stopping shooting, we need to have the fire button up to start shooting again
    private bool needsKeyUpBeforeStart;

    //array of projectiles of the given type in the world
    private GameObject[][] theProjectiles = new GameObject[7][];

    /// <summary>
    /// Index of the last pool slot handed out per device; -1 after init, so the first shot takes
    /// slot 0.
    /// </summary>
    private int[] lastPoolUsed = new int[7];

    //The time the player started holding the shoot key down for each device
    //Time = 0 when not firing
    private float[] keyDownStartTime = new float[7];

    //remaining power of the given device
    private float[] devicePower = new float[7];

    /// <summary>
    /// Time of the last shot attempt per device, compared against DeviceAutoFireRate.
    /// </summary>
    private float[] lastProjectile = new float[7];

    /// <summary>
    /// Time each device was switched away from; SwapDevice uses the gap to recharge it when it is
    /// switched back.
    /// </summary>
    private float[] timeSwitchedToAnother = new float[7];

    //whether the flamethrower is running
    private bool flameThrowerOn = false;

    private void Awake() {
        // Registers itself globally in Awake, before any Start runs, so other components can reach
        // it through Globals.
        Globals.ProjectileController = this;
    }

    public System.Collections.IEnumerator PlayerProjInit() {
        for (int i = 0; i < timeSwitchedToAnother.Length; i++) {
            lastPoolUsed[i] = -1;
            keyDownStartTime[i] = 0f;
            devicePower[i] = 100f;
            lastProjectile[i] = 0f;
            timeSwitchedToAnother[i] = 0f;
        }

        flameThrowerOn = false;

        // Only owned devices get a pool; the device index picks both the prefab path and the pool
        // slot.
        if (Globals.DataStoreInventory.HasDevice(Globals.DataStoreGeneral.Customize.CurrPrimaryGun)) {
            ResourceRequest resRequest = Resources.LoadAsync(Consts.RESOURCES.PREFABS.PLAYER_PROJECTILES[Globals.DataStoreGeneral.Customize.CurrPrimaryGun]);
            yield return resRequest;
            LoadProjectils(Globals.DataStoreGeneral.Customize.CurrPrimaryGun, resRequest.asset as GameObject);
        }

        // Yields a frame once more than 1/60 s has passed since the last load yield, which is
        // shared with LevelController, to spread loading over frames.
        if (Time.realtimeSinceStartup - Globals.LevelController.lastLoadYieldTime > .016666668f) {
            yield return null;
            Globals.LevelController.lastLoadYieldTime = Time.realtimeSinceStartup;
        }
        // A secondary gun equal to the primary is skipped, because loading it again would rebuild
        // and replace the same pool.
        if (Globals.DataStoreInventory.HasDevice(Globals.DataStoreGeneral.Customize.CurrSecondaryGun) && Globals.DataStoreGeneral.Customize.CurrSecondaryGun != Globals.DataStoreGeneral.Customize.CurrPrimaryGun) {
            ResourceRequest resRequest = Resources.LoadAsync(Consts.RESOURCES.PREFABS.PLAYER_PROJECTILES[Globals.DataStoreGeneral.Customize.CurrSecondaryGun]);
            yield return resRequest;
            LoadProjectils(Globals.DataStoreGeneral.Customize.CurrSecondaryGun, resRequest.asset as GameObject);
        }
    }

    private void LoadProjectils(int deviceType, GameObject theGO) {
        // Pool size comes from the current world and device; a count of 0 leaves an empty array.
        theProjectiles[deviceType] = new GameObject[Consts.PLAYER.PROJECTILES.WORLD[Globals.DataStoreGeneral.CurrWorldID].NUM_OF[deviceType]];
        for (int i = 0; i < Consts.PLAYER.PROJECTILES.WORLD[Globals.DataStoreGeneral.CurrWorldID].NUM_OF[deviceType]; i++) {
            GameObject newProj = Instantiate(theGO, transform);
            newProj.name = theGO.name + "_" + i;

            if (deviceType == 3) {
                // Each instance overwrites FlameThrower, so only the last one created is driven,
                // and theProjectiles[3] stays filled with nulls.
                FlameThrower = newProj.GetComponent<FlameThrowerController>();
                //set the light position
                FlameThrower.theLight.transform.position += new Vector3(0f, 0f, Consts.PLAYER.PROJECTILES.WORLD[Globals.DataStoreGeneral.CurrWorldID].LIGHT_Z_POS[deviceType]);
                FlameThrower.theLight.range = Consts.PLAYER.PROJECTILES.WORLD[Globals.DataStoreGeneral.CurrWorldID].LIGHT_RANGE[deviceType];
                FlameThrower.theLight.color = Consts.PLAYER.PROJECTILES.WORLD[Globals.DataStoreGeneral.CurrWorldID].LIGHT_COLOR[deviceType];
                FlameThrower.theLight.intensity = Consts.PLAYER.PROJECTILES.WORLD[Globals.DataStoreGeneral.CurrWorldID].LIGHT_INTENSITY[deviceType];
            }
            else {
                // The pooled entry is ColliderGen.TheObject rather than the instantiated root, and
                // ProjectileID records its slot index.
                theProjectiles[deviceType][i] = newProj.GetComponent<ColliderGen>().TheObject;
                theProjectiles[deviceType][i].GetComponent<ProjectileAI>().ProjectileID = i;

                //set the light position
                Light l = theProjectiles[deviceType][i].GetComponent<ProjectileAI>().TheLight;
                // The projectile's own light is optional and is skipped when absent.
                if (l) {
                    l.transform.position += new Vector3(0f, 0f, Consts.PLAYER.PROJECTILES.WORLD[Globals.DataStoreGeneral.CurrWorldID].LIGHT_Z_POS[deviceType]);
                    l.range = Consts.PLAYER.PROJECTILES.WORLD[Globals.DataStoreGeneral.CurrWorldID].LIGHT_RANGE[deviceType];
                    l.color = Consts.PLAYER.PROJECTILES.WORLD[Globals.DataStoreGeneral.CurrWorldID].LIGHT_COLOR[deviceType];
                    l.intensity = Consts.PLAYER.PROJECTILES.WORLD[Globals.DataStoreGeneral.CurrWorldID].LIGHT_INTENSITY[deviceType];
                }

                //set the IMPACT light position
                l = theProjectiles[deviceType][i].GetComponent<ProjectileAI>().TheImpact.GetComponent<ProjectileImpact>().TheLight.GetComponent<Light>();
                l.transform.position += new Vector3(0f, 0f, Consts.PLAYER.PROJECTILES.WORLD[Globals.DataStoreGeneral.CurrWorldID].IMPACT_LIGHT_Z_POS[deviceType]);
                l.range = Consts.PLAYER.PROJECTILES.WORLD[Globals.DataStoreGeneral.CurrWorldID].IMPACT_LIGHT_RANGE[deviceType];
                l.color = Consts.PLAYER.PROJECTILES.WORLD[Globals.DataStoreGeneral.CurrWorldID].IMPACT_LIGHT_COLOR[deviceType];
                l.intensity = Consts.PLAYER.PROJECTILES.WORLD[Globals.DataStoreGeneral.CurrWorldID].IMPACT_LIGHT_INTENSITY[deviceType];
                // The impact light's fade time also comes from the per-world table.
                l.GetComponent<ProjectileImpactLight>().life = Consts.PLAYER.PROJECTILES.WORLD[Globals.DataStoreGeneral.CurrWorldID].IMPACT_LIGHT_DIM_TIME[deviceType];

                if (deviceType == 4) {
                    // Each pooled device-4 sprite gets its own sorting order: slot 0 gets 200 and
                    // slot 2 gets 202.
                    theProjectiles[deviceType][i].GetComponent<SpriteRenderer>().sortingOrder = 200 + i;
                }
            }
        }
    }

    void Update() {
        // Device indices 0 and below get no power handling.
        if (Globals.PlayerController.PlayerInfo.CurrDevice <= 0) {
            return;
        }

        if (Globals.PlayerController.PlayerInfo.CurrDevice == 4) {
            // Device 4's power tracks how long the use key has been held: 100 minus t/1.5 of 100,
            // so 0.75 s gives 50 and 1.5 s gives 0. When the reported time is 0, power snaps back
            // to 100, and the HUD is updated only if it changed.
            float t = Globals.PlayerController.KeyUseBeenDownFor(true);
            if (t == 0f) {
                if (devicePower[Globals.PlayerController.PlayerInfo.CurrDevice] != 100f) {
                    devicePower[Globals.PlayerController.PlayerInfo.CurrDevice] = 100f;
                    Globals.GUI_Hud.UpdateDevicePower(devicePower[Globals.PlayerController.PlayerInfo.CurrDevice]);
                }
            }
            else {
                devicePower[Globals.PlayerController.PlayerInfo.CurrDevice] = 100f - t / 1.5f * 100f;
                Globals.GUI_Hud.UpdateDevicePower(devicePower[Globals.PlayerController.PlayerInfo.CurrDevice]);
            }
        }
        // Devices with no continuous fire duration skip recharge, the alert and flamethrower
        // tracking.
        if (Globals.DataStoreInventory.GetItem(24, Globals.PlayerController.PlayerInfo.CurrDevice).DeviceContinuousFireDur == 0) {
            return;
        }

        //we only want to recharge 
        if (keyDownStartTime[Globals.PlayerController.PlayerInfo.CurrDevice] == 0f && devicePower[Globals.PlayerController.PlayerInfo.CurrDevice] != 100f) {
            UpdatePower(Globals.PlayerController.PlayerInfo.CurrDevice, Time.deltaTime);
        }
        if (devicePower[Globals.PlayerController.PlayerInfo.CurrDevice] <= 30f) {
            AlertStart();
        }
        else {
            AlertStop();
        }
        if (alertRunning) {
            if (pingPongStart == 0f) {
                pingPongStart = Time.time;
            }

            // PingPong at speed 4 sweeps the lerp value from 0 to 1 in 0.25 s and back in another
            // 0.25 s, counted from when the alert began.
            AlertSetColor(Globals.PlayerController.PlayerInfo.CurrDevice, (Mathf.PingPong((Time.time - pingPongStart) * 4f, 1f)));
        }

        if (flameThrowerOn && Globals.PlayerController.PlayerInfo.CurrDevice == 3) {
            UpdateFlameThrowerPos();
        }
    }

    private void UpdateFlameThrowerPos() {
        // Maps the weapon's 2D z rotation, shifted by 180°, onto the flame's x rotation with y
        // fixed at -90, then places the flame at the weapon's fire point.
        float angle = Globals.PlayerController.TheWeapon.transform.rotation.eulerAngles.z - 180f;
        FlameThrower.transform.rotation = Quaternion.Euler(angle, -90f, 0f);
        FlameThrower.transform.position = Globals.PlayerController.TheWeaponFirePoint.position;
    }

    //power appears full even with projectiles that can be fired "continuously"
    //when they're really not, in which case we want to use that device's reload time to calculate
    //the size of the power bar
    private void UpdatePower(int device, float time) {
        // Adds time × 100 / DeviceContinuousFireReload, capped at 100, so with a reload of 2 s,
        // 0.8 s adds 40. Device 0 or a zero reload leaves power unchanged but still refreshes the
        // HUD, and nothing happens while the player is dead.
        if (Globals.PlayerController.PlayerKilled()) {
            return;
        }

        if (device != 0 && Globals.DataStoreInventory.GetItem(24, device).DeviceContinuousFireReload != 0) {
            devicePower[device] += time * (100f / Globals.DataStoreInventory.GetItem(24, device).DeviceContinuousFireReload);
            if (devicePower[device] > 100) {
                devicePower[device] = 100;
            }
        }
        Globals.GUI_Hud.UpdateDevicePower(devicePower[device]);
    }

    private void AlertSetColor(int device, float lerpVal) {
        // Lerps from a light to a dark color by lerpVal (0 is light, 1 is dark) and paints the
        // outline and filler alike: orange by default, the empty colors at exactly 0, and flat
        // green above 30.
        Color lightColor = Globals.GUIController.OrangeLightColor;
        Color darkColor = Globals.GUIController.OrangeDarkColor;

        if (devicePower[device] == 0) {
            lightColor = Globals.GUIController.DeviceAlertEmptyLightColor;
            darkColor = Globals.GUIController.DeviceAlertEmptyDarkColor;
        }
        //about to have more power now, so we want to lerp into getting that color
        if (devicePower[device] > 30f) {
            lightColor = Globals.GUIController.GreenHudOutlineColor;
            darkColor = Globals.GUIController.GreenHudOutlineColor;
        }

        Globals.GUI_Hud.DevicePowerOutline.GetComponent<Image>().color = Color.Lerp(lightColor, darkColor, lerpVal);
        Globals.GUI_Hud.DevicePowerFiller.GetComponent<Image>().color = Globals.GUI_Hud.DevicePowerOutline.GetComponent<Image>().color;
    }

    private void AlertStop() {
        // Restores green only when leaving the alert, so it does not repaint every frame.
        if (alertRunning) {
            Globals.GUI_Hud.DevicePowerOutline.GetComponent<Image>().color = Globals.GUIController.GreenHudOutlineColor;
            Globals.GUI_Hud.DevicePowerFiller.GetComponent<Image>().color = Globals.GUIController.GreenHudOutlineColor;
            alertRunning = false;
        }
    }

    private void AlertStart() {
        if (!alertRunning) {
            alertRunning = true;
            // Resetting pingPongStart to 0 makes Update restart the blink phase at the current
            // time.
            pingPongStart = 0f;
        }
    }

    public void SwapDevice(int currDevice, int newDevice) {
        if (currDevice == newDevice) {
            return;
        }
        alertRunning = false;
        pingPongStart = 0f;

        // Clearing the new device's key-down time lets Update recharge it.
        keyDownStartTime[newDevice] = 0;

        // Credits recharge for the time away: a device left at 20 at t=10 and returned to at t=13
        // with a reload of 5 s gains 3 × 20 and shows 80. A device never switched away from has 0
        // stored, so the whole Time.time counts.
        UpdatePower(newDevice, (Time.time - timeSwitchedToAnother[newDevice]));
        AlertSetColor(newDevice, 1f);

        // -1 means there was no previous device; otherwise that device's switch-away time is
        // stored, and the fire key must be released before the new device fires.
        if (currDevice != -1) {
            timeSwitchedToAnother[currDevice] = Time.time;
            needsKeyUpBeforeStart = true;
        }
        if (currDevice == 3 && flameThrowerOn) {
            StopFlameThrower();
        }
        if (currDevice == 4) {
            //We need to recreate the keyuseTime becauseit will return the old time when checking calculations
            Globals.PlayerController.ResetKeyUseDownTime();
            // The device being left is refilled to full.
            devicePower[currDevice] = 100f;
        }
    }

    public void ProjectileReset() {
        // Clears the current device's hold so it can recharge and the flamethrower can restart,
        // lifts the key-up requirement and stamps LastShotFiredTime.
        keyDownStartTime[Globals.PlayerController.PlayerInfo.CurrDevice] = 0;
        needsKeyUpBeforeStart = false;
        if (Globals.PlayerController.PlayerInfo.CurrDevice == 3) {
            StopFlameThrower();
        }
        Globals.PlayerController.PlayerInfo.LastShotFiredTime = Time.time;
    }

    public void StopFlameThrower() {
        // Does nothing unless the flamethrower exists and is lit, so callers can call it
        // unconditionally; it also stops sound 37, which FireFlameThrower starts.
        if (FlameThrower != null && flameThrowerOn) {
            FlameThrower.StopFlame();
            Globals.SoundController.StopSound(37);
            flameThrowerOn = false;
        }
    }

    public void KeyDown() {
        // Clears the key-up gate; devices with no continuous fire duration refill to full on each
        // press.
        needsKeyUpBeforeStart = false;
        if (Globals.DataStoreInventory.GetItem(24, Globals.PlayerController.PlayerInfo.CurrDevice).DeviceContinuousFireDur == 0) {
            devicePower[Globals.PlayerController.PlayerInfo.CurrDevice] = 100;
        }
    }

    //return if we actually shot
    public bool FireProjectile() {
        // Checks run in order: key-up gate, empty power, fire rate, then the power drain. The
        // drain is scaled by Time.deltaTime, so it matches a per-second rate only when called once
        // per frame while the key is held.
        bool returnVal = false;
        if (needsKeyUpBeforeStart) {
            return returnVal;
        }
        // At 0 power nothing fires and a lit flamethrower is stopped.
        if (devicePower[Globals.PlayerController.PlayerInfo.CurrDevice] == 0) {
            if (Globals.PlayerController.PlayerInfo.CurrDevice == 3) {
                StopFlameThrower();
            }
            return returnVal;
        }

        if (Globals.DataStoreInventory.GetItem(24, Globals.PlayerController.PlayerInfo.CurrDevice).DeviceContinuousFireDur == 0) {
            // Single-shot devices (no continuous duration) need a key release before the next
            // shot.
            needsKeyUpBeforeStart = true;
        }
        // A rate of 0 means no limit; otherwise the gap must exceed the rate, so with a rate of
        // 0.2 and the last shot at 5.0, a call at 5.15 fires nothing. lastProjectile is updated
        // even when the pool slot was busy, and device 3 reports true once this check passes.
        if (Globals.DataStoreInventory.GetItem(24, Globals.PlayerController.PlayerInfo.CurrDevice).DeviceAutoFireRate == 0 || (Time.time - lastProjectile[Globals.PlayerController.PlayerInfo.CurrDevice] > Globals.DataStoreInventory.GetItem(24, Globals.PlayerController.PlayerInfo.CurrDevice).DeviceAutoFireRate)) {
            if (Globals.PlayerController.PlayerInfo.CurrDevice == 3) {
                FireFlameThrower();
                returnVal = true;
            }
            else {
                returnVal = FireProjectile(Globals.PlayerController.PlayerInfo.CurrDevice);
            }
            lastProjectile[Globals.PlayerController.PlayerInfo.CurrDevice] = Time.time;
        }

        if (keyDownStartTime[Globals.PlayerController.PlayerInfo.CurrDevice] == 0) {
            // Set after firing: FireFlameThrower needs this to still be 0 on the first call of a
            // hold.
            keyDownStartTime[Globals.PlayerController.PlayerInfo.CurrDevice] = Time.time;
        }

        if (Globals.DataStoreInventory.GetItem(24, Globals.PlayerController.PlayerInfo.CurrDevice).DeviceContinuousFireDur == 0) {
            devicePower[Globals.PlayerController.PlayerInfo.CurrDevice] = 100;
        }
        else {
            if (flameThrowerOn || Globals.PlayerController.PlayerInfo.CurrDevice != 3) {
                // Continuous devices drain 100 / duration per second, so a duration of 4 drains 25
                // per second, about 0.42 per frame at 60 fps. The flamethrower drains only while
                // lit, and power is clamped at 0.
                devicePower[Globals.PlayerController.PlayerInfo.CurrDevice] -= Time.deltaTime * (100f / Globals.DataStoreInventory.GetItem(24, Globals.PlayerController.PlayerInfo.CurrDevice).DeviceContinuousFireDur);
                if (devicePower[Globals.PlayerController.PlayerInfo.CurrDevice] < 0) {
                    devicePower[Globals.PlayerController.PlayerInfo.CurrDevice] = 0;
                }

                Globals.GUI_Hud.UpdateDevicePower(devicePower[Globals.PlayerController.PlayerInfo.CurrDevice]);
            }
        }

        return returnVal;
    }

    private bool FireProjectile(int type) {
        // Advances round-robin through the pool and wraps at the world's count, so with 5 slots,
        // slot 4 is followed by slot 0. A slot whose collider object is still active fires
        // nothing, but the index has already advanced, so the next call tries the following slot.
        lastPoolUsed[type]++;
        if (lastPoolUsed[type] >= Consts.PLAYER.PROJECTILES.WORLD[Globals.DataStoreGeneral.CurrWorldID].NUM_OF[type]) {
            lastPoolUsed[type] = 0;
        }

        if (theProjectiles[type][lastPoolUsed[type]].GetComponent<ProjectileAI>().ColliderObject.activeSelf) {
            return false;
        }
        theProjectiles[type][lastPoolUsed[type]].GetComponent<ProjectileAI>().FireProjectile();

        return true;
    }

    private void FireFlameThrower() {
        // Called on every allowed flamethrower shot; the flag check keeps a lit flame from being
        // restarted and sound 37 from being replayed.
        if (flameThrowerOn) {
            return;
        }
        //don't keep the flamethrower going unless they've released the key, make them go back and forth
        if (keyDownStartTime[Globals.PlayerController.PlayerInfo.CurrDevice] != 0) {
            return;
        }

        FlameThrower.StartFlame();
        UpdateFlameThrowerPos();
        Globals.SoundController.PlaySound(37);
        flameThrowerOn = true;
    }
}
