/*
 * Runs one segment of the Terrator: its health, hits, shield, health bar, touch damage and
 * staggered death. InitLoad caches the parts once. InitSeg then resets the segment and counts it
 * into the controller's segmentsAlive, which DamageTerrator lowers on each death. The head turns
 * damage away until it is the last segment alive, and its death starts the controller's KillHim.
 */
using System.Collections;
using UnityEngine;

public class TerratorSegment : MonoBehaviour {
	public TerratorController TheController;
	public SpriteAnimator TheShield;
	public GameObject HealthBar;
	public CircleCollider2D TheTouchTrigger;
	public ParticleSystem TheLightning;
	public GameObject TheLightningLight;

	[Header("Seconds between each segment starting to die")]
	public float deathDelay = 0.1f;
	[Header("Seconds a segment takes to die")]
	public float deathTime = 0.5f;

	private int segID;
	private float maxHealth;
	private float currHealth;
	private float travelDir = 1f;
	private float timeOfLastDamage;
	private bool damageOff;
	private bool dying;
	private bool deathStarted;
	private MeshRenderer shieldMR;
	private Flasher theFlash = new Flasher();

	public void InitLoad() {
		// The sibling index is the segment ID; it picks the health entry, the head check and the
		// death delay, so the order of the children matters.
		segID = transform.GetSiblingIndex();
		shieldMR = TheShield.GetComponent<MeshRenderer>();
		theFlash.FlashInitLoad(GetComponent<MeshRenderer>());
		TheLightning.Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);
		TheLightningLight.SetActive(false);
		HealthBar.SetActive(false);
	}

	public void InitSeg(float travelDirX) {
		travelDir = travelDirX;
		maxHealth = Consts.TERRATOR.SEG_HEALTH[Globals.DataStoreGeneral.CurrWorldID][segID];
		currHealth = maxHealth;
		timeOfLastDamage = 0f;
		damageOff = false;
		dying = false;
		deathStarted = false;
		theFlash.FlashInit(false);
		// The health bar is a child of the flipped segment, so flip it back.
		HealthBar.transform.localScale = new Vector3(travelDir, 1f, 1f);
		HealthBar.SetActive(false);
		TheShield.AnimationSet(19, 0, 9, 0f, 0f, false, false, false, 2);
		// The head stays shielded until it is the last segment alive.
		shieldMR.enabled = IsHead();
		TheController.segmentsAlive++;
	}

	public bool IsHead() {
		return segID == Consts.TERRATOR.HEAD_SEG;
	}

	public bool IsHeadCanDamage() {
		return TheController.segmentsAlive == 1;
	}

	public bool IsSegmentDead() {
		return currHealth <= 0f;
	}

	public float GetCurrHealth() {
		return currHealth;
	}

	public int DamageTerrator(int damageSource, float damage, float timeBetweenDamages) {
		if (IsSegmentDead() || damageOff || !TheController.IsActive()) {
			return Consts.TERRATOR.DAMAGE_TYPE.NONE;
		}
		// Returned while segmentsAlive is above 1, that is, while any other segment still lives.
		if (IsHead() && !IsHeadCanDamage()) {
			return Consts.TERRATOR.DAMAGE_TYPE.SHIELD;
		}
		// A nonzero timeBetweenDamages limits the rate of hits. For example, 0.5 after a hit at
		// 10.2 ignores hits until 10.7. Zero lets every hit through. The timer belongs to the
		// segment and is shared by all sources.
		if (timeBetweenDamages != 0f && Time.time - timeOfLastDamage < timeBetweenDamages) {
			return Consts.TERRATOR.DAMAGE_TYPE.NONE;
		}
		timeOfLastDamage = Time.time;

		currHealth -= damage;
		DropPickup();

		if (currHealth > 0f) {
			HealthBar.SetActive(true);
			// Scale x carries travelDir so the bar stays unflipped; for example, 30 of 120 health
			// with travelDir -1 gives -0.25.
			HealthBar.transform.localScale = new Vector3(travelDir * currHealth / maxHealth, 1f, 1f);
			StartCoroutine(theFlash.FlashIt());
			return Consts.TERRATOR.DAMAGE_TYPE.HIT;
		}

		currHealth = 0f;
		HealthBar.SetActive(false);
		TheController.segmentsAlive--;
		if (IsHead()) {
			TheController.StartCoroutine(TheController.KillHim());
		}
		else if (IsHeadCanDamage()) {
			TheController.theSegmentsShieldMR[Consts.TERRATOR.HEAD_SEG].enabled = false;
		}
		return Consts.TERRATOR.DAMAGE_TYPE.DEAD;
	}

	private void DropPickup() {
		DataStoreEnemy.EnemyData data = Globals.DataStoreEnemy.GetEnemyData(39 + Globals.DataStoreGeneral.CurrWorldID);
		// The chance is 1 in PICKUP_DROP_CHANCE, and a drop happens only when the controller
		// allows another one.
		if (TheController.CanWeDropPickupAgain() && Random.Range(0, Consts.TERRATOR.PICKUP_DROP_CHANCE) == 0) {
			Globals.PhysObjectController.SpawnObject(transform.position, data.dropPhysObject, null, Globals.DataStoreInventory.GetItem(Consts.INVENT.ITEM_TYPES.PHYS_OBJECT, data.dropPhysObject).DroppedLifeTime, false);
		}
	}

	public void TerratorTouchOnTriggerStay2D(Collider2D collision) {
		if (!damageOff && !IsSegmentDead() && collision.CompareTag("ThePlayerTag")) {
			TheController.DamagePlayer(segID);
		}
	}

	public void DamageOffSeg() {
		damageOff = true;
		TheTouchTrigger.enabled = false;
		HealthBar.SetActive(false);
		shieldMR.enabled = false;
	}

	public void KillSegment() {
		dying = true;
		deathStarted = false;
		StartCoroutine(DieCO());
	}

	public bool IsDying() {
		return dying;
	}

	public bool DeathActuallyStarted() {
		return deathStarted;
	}

	// Time is slowed down while the Terrator dies, so the death runs in unscaled time.
	private IEnumerator DieCO() {
		float startTime = Time.unscaledTime;
		// Each segment waits deathDelay times its ID, so with 0.1 s, segment 4 starts 0.4 s after
		// segment 0 and the deaths ripple along the body.
		while (Time.unscaledTime - startTime < deathDelay * segID) {
			yield return null;
		}
		// DeathActuallyStarted reports true from here on, while IsDying stays true until deathTime
		// more seconds pass.
		deathStarted = true;
		StartCoroutine(theFlash.FlashIt());
		startTime = Time.unscaledTime;
		while (Time.unscaledTime - startTime < deathTime) {
			yield return null;
		}
		dying = false;
	}
}
