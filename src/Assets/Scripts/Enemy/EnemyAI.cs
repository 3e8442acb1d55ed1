/*
 * Drives one reusable enemy in a block grid. EnemyInit resets every field and builds colliders,
 * zones, physics, sounds and animation from a DataStoreEnemy.EnemyData record. Each frame, Update
 * handles ambient and movement sounds, the mining flags on cells under block-living enemies and
 * the JAXER motion. Each physics step, FixedUpdate snapshots positions, runs the family's attack
 * check, may start a special effect (dash, spin or ball), runs the branch for the current state
 * and then writes the Rigidbody2D velocity. Trigger relays, TakeDamage and the attack-stop calls
 * come from outside and change the same pause, lock-on and effect fields, so EnemyInit has to run
 * before either update reads _enemyData.
 */
using UnityEngine;
using System;
using System.Collections;

public class EnemyAI : MonoBehaviour{
	/// <summary>
	/// Per-type time of the last roll made by RandomChancePerSecond, indexed by the
	/// RANDOM_TIMED_CHANCE_TYPES constants, whose NUM_TYPES sets the size. EnemyInit zeroes every
	/// entry, so the first roll of each type can happen straight away.
	/// </summary>
	float[] _randomChanceStarTime = new float[(int)RANDOM_TIMED_CHANCE_TYPES.NUM_TYPES];
	
	/// <summary>
	/// Gap between the top of the hitbox and the health bar. FixedUpdate also reads this 0.1 value
	/// as an edge tolerance, as the x accuracy when following the player and as the minimum time
	/// since the last fall for the hole check.
	/// </summary>
	const float HEALTH_BAR_OFFSET_Y = 0.1f;

	//component pointers	
	public GameObject TheBody;
	public GameObject TheEnemySprite;
	public GameObject HealthBar;
	public GameObject HealthBarDamage;
	public GameObject PlayerAttractionZone;
	public GameObject PlayerAttackZone;
	public BoxCollider2D EnemyTouchTrigger;
	public CircleCollider2D EnemyCircleTouchTrigger;
	public CapsuleCollider2D EnemyCapsuleTouchTrigger;
	public PolygonCollider2D EnemyPolygonTouchTrigger;
	public EnemyProjectiles Projectiles;
	public ParticleSystem PS;
	public Webs TheWeb;
	public SpriteAnimator ExpAnim;
	public GameObject KatorHitExp;

	public GameObject MonodonParticleEffect;
	
	public AudioSource TheSoundAmbient;
	public AudioSource TheSoundFire;
	public AudioSource TheSoundFireImpact;
	public AudioSource TheSoundDeath;
	public AudioSource TheSoundEvent0;
	public AudioSource TheSoundEvent1;

	/// <summary>
	/// Index of this enemy in the controller's slots. It is passed with every damage, projectile
	/// and block-flag call, and it is also used as the renderer's sorting order, so each enemy gets
	/// its own order.
	/// </summary>
	public int EnemySlotNo;
	
	/// <summary>
	/// Template record set by EnemyInit. Almost every method reads its type, sizes, speeds, damage
	/// and sound settings from it, so none of them can run before the first EnemyInit.
	/// </summary>
	DataStoreEnemy.EnemyData _enemyData;
	public bool EnemyIsActive;
	/// <summary>
	/// Time the slot was released when an attack ended on an object that was already inactive.
	/// EnemyInit sets it back to 0.
	/// </summary>
	public float EnemyDeathCoolDownStart;
	
	//local pointers	
	public Rigidbody2D _theBodyRB;
	public SpriteAnimator _EnemyAnim;
	public ColliderGen _EnemyColliderGen;
	public BoxCollider2D _EnemyCollider;
	public CapsuleCollider2D _EnemyCapsuleCollider;
	public PolygonCollider2D _EnemyPolygonCollider;
	public CircleCollider2D _EnemyCircleCollider;
	public CircleCollider2D _EnemyAttractZoneCol;
	public CircleCollider2D _EnemyAttackZoneCol;
	public MeshRenderer _EnemyMR;

	//misc vars
	bool firstTimeIn;
	bool _firstFrame;
	bool colliderShapeBox;
	bool _facingLeft;
	float _currHealth;
	Flasher theFlash = new Flasher();
		
	/// <summary>
	/// Time of the last clear change of direction or jump. After a dead stop, FixedUpdate only
	/// tries a jump or a turn once more than a second has passed since this time. The value -1
	/// makes that test pass at once.
	/// </summary>
	float _timeSinceObviousMove; //for enemies with chance to pause
	float _lastJumpXPos;
	float _lastJumpTime;
	public bool InLiquid;

	//Constants
	const int MAX_JUMP_SAME_POS_TIMES = 1;

	public bool _inPlayerAttractionZone;
	public bool _lockedOntoPlayer;
	public bool _inPlayerAttackZone;

	/// <summary>
	/// _currStartPoint, _currMoveDist, _currMoveDir and _currSpeed describe the current walking
	/// leg. The enemy heads along _currMoveDir (-1 left, 1 right) at _currSpeed until its center is
	/// more than _currMoveDist in x from the start point. A dash toward the player uses 9999, which
	/// the distance test practically never reaches.
	/// </summary>
	public Vector2 _currStartPoint;
	public float _currMoveDist;
	public int _currMoveDir;
	public float _currSpeed;
	/// <summary>
	/// Matches the case numbers in FixedUpdate's state switch and the DataStoreEnemy.ENEMY_STATE
	/// constants. It is also the index into the StateSpeedMin, StateSpeedMax and StateAnimSpeed
	/// arrays.
	/// </summary>
	public int _currState;
	
	/// <summary>
	/// _nextSprite is the animation state chosen in this step and _prevSprite is the last one sent
	/// to the animator. A value of -1 forces the first swap.
	/// </summary>
	int _nextSprite;
	int _prevSprite;
	
	/// <summary>
	/// Length in seconds of the current pause, where 0 means not paused. While it is nonzero,
	/// FixedUpdate returns early until the time runs out, and then ResetPause restores
	/// _randomPausePrevState.
	/// </summary>
	public float _randomPause;
	public float _randomPauseStartTime;
	const float TIME_BEFORE_ANOTHER_PAUSE = 1f;

	public Quaternion _randomPrevRot;
	public int _randomPausePrevState;

	/// <summary>
	/// -1 when no special effect runs; otherwise 0 for dash, 1 for spin or 2 for ball, as set in
	/// StartSpecialEffect. The finish time stays -1 until StopSpecialEffect ends an effect, and
	/// FixedUpdate's state-0 branch then uses it to start walking.
	/// </summary>
	int _specialEffectType;
	float _specialEffectFinishTime;
	float _specialEffectStartTime;
	float _specialEffectDuration;
	
	/// <summary>
	/// While _attacking is true no new shot starts, until AttackStop or StopWebAttack clears it.
	/// The two times that follow form the projectile cooldown window set by ResetProjectileFire.
	/// </summary>
	bool _attacking;
	float _timeFiredLastProjectiles;
	float _timeTillProjectilesAgain;

	/// <summary>
	/// Up to four grid cells the enemy overlaps while it lives on blocks. An X of -1 marks an
	/// unused entry after Reset. Update clears and re-marks their mining flags each frame.
	/// </summary>
	Utils.IntVector2[] colliderOverBlocks = new Utils.IntVector2[4];

	float _timeOfLastDamage;

	//Enemy specific vars
	float _startedLeap;
	/// <summary>
	/// True during the 0.35 s force phase of a gap leap. _startedLeap holds the start time of that
	/// phase, or -1 when no leap runs.
	/// </summary>
	bool leaping;
	
	/// <summary>
	/// Movement data for state 3. It holds a heading and speeds, chosen at random or toward the
	/// player, which flyVelLerp blends in from flyStartVel over about a third of a second. There is
	/// one flag per side, so a wall on that side triggers only one turn until the enemy moves away
	/// from it.
	/// </summary>
	float flyStartMoveTime;
	float flyDur;
	float flySpeedHorizontal;
	float flySpeedVertical;
	float flyVelLerp;
	float flyLastAttactTime;
	bool flyAvoidingEdgeL;
	bool flyAvoidingEdgeR;
	bool flyAvoidingEdgeT;
	bool flyAvoidingEdgeB;
	Vector2 flyStartVel;
	Vector2 flyDir;

	/// <summary>
	/// Start of a two-second window in which an off-screen enemy ignores the cliff check. 0 means
	/// no window is open.
	/// </summary>
	float suppressEdgeBlockStartTime;
	
	/// <summary>
	/// State-5 counterparts of the fly fields. Each crawlAvoidingEdge value holds what
	/// IsOnBlockAllowed returned for the cell beyond that side, and 0 means no turn is pending for
	/// that side.
	/// </summary>
	float crawlStartMoveTime;
	float crawlDur;
	float crawlSpeedHorizontal;
	float crawlSpeedVertical;
	float crawlVelLerp;
	float crawlStartRot;
	int crawlAvoidingEdgeL;
	int crawlAvoidingEdgeR;
	int crawlAvoidingEdgeT;
	int crawlAvoidingEdgeB;
	Vector2 crawlStartVel;
	Vector2 crawlDir;
	/// <summary>
	/// Cell whose block was found missing under the enemy in Update, recorded just before the enemy
	/// is damaged. TakeDamage drops its pickup at this cell.
	/// </summary>
	Utils.IntVector2 crawlBlockKilledOn;
	
	/// <summary>
	/// Collider edges relative to the transform, filled in by SetColliderOffsets. Every
	/// EnemyCollider Int and Float edge helper adds one of them to the live position.
	/// </summary>
	float _offsetRightCollider;
	float _offsetLeftCollider;
	float _offsetBottomCollider;
	float _offsetTopCollider;

	/// <summary>
	/// Time the player last took touch or web damage from this enemy. Both of those paths wait half
	/// a second between hits.
	/// </summary>
	float _lastDamageGiven;

	//Hide vars
	float _HideIdleStartTime;
	/// <summary>
	/// The _HideIdle fields time the visible wait in state 0, and the _Hide fields time how long
	/// the enemy stays hidden. Both are rolled from the HideWait ranges in the enemy data.
	/// </summary>
	float _HideIdleDur;
	float _HideStartTime;
	float _HideDur;
	/// <summary>
	/// Candidate cells for HideMoveToNewLoc. The scan covers at most 5 by 5 cells and skips the
	/// center, which gives no more than 24 candidates, so 25 entries always fit.
	/// </summary>
	Vector2[] HideMoveToList = new Vector2[25];

	//cached for speed
	float _lastPauseFinishedTime;
	/// <summary>
	/// _lastPauseFinishedTime keeps random pauses at least a second apart. _lastFallingTime is the
	/// last step with downward velocity, and the hole check uses it to ignore holes right after a
	/// fall.
	/// </summary>
	float _lastFallingTime;
	Transform _cachePlayerTransform;
	Transform _cacheEnemyTransform;
	/// <summary>
	/// True while the enemy holds still after an attack. It is passed along with the mining flags
	/// in SetProhibitMining, and ResetPause clears it.
	/// </summary>
	bool stationary;

	/// <summary>
	/// lastSpecialEffectTime can lie in the future, because StopSpecialEffect adds the pause plus
	/// up to 3 s. StartSpecialEffect refuses to start anything within a second of it.
	/// lastLiquidDamageTime keeps liquid damage one second apart.
	/// </summary>
	float lastSpecialEffectTime;
	float lastLiquidDamageTime;

	/// <summary>
	/// Indexes into _randomChanceStarTime, so each kind of random roll keeps its own
	/// once-per-second timer.
	/// </summary>
	private static class RANDOM_TIMED_CHANCE_TYPES{
		public const int
		PAUSE = 0,
		LOCK_ONTO_PLAYER = 1,
		LEAP = 2,
		WEB = 4,
		ATTACK_BREAK_PAUSE = 5,
		HOVER = 6,
		NUM_TYPES = 7;
	}
	
	//Cached for performance
	float bornTime;
	/// <summary>
	/// Snapshots taken at the top of each FixedUpdate, so every check in a step sees the same
	/// position. Update and the public getters read the live transform instead.
	/// </summary>
	Vector2 cachedEnemyCenter;
	int cachedEnemyCenterIntX;
	int cachedEnemyCenterIntY;
	int cachedEnemyColliderIntLeft;
	int cachedEnemyColliderIntRight;
	int cachedEnemyColliderIntTop;
	int cachedEnemyColliderIntBottom;
	float cachedEnemyColliderFloatBottom;
	Vector2 cachePlayerBody;
	
	/// <summary>
	/// Time the next ambient sound may start. It stays 0 until Update schedules the first one.
	/// </summary>
	float nextSound;
	/// <summary>
	/// Set by TakeDamage so that a running pause ends at the next FixedUpdate, after which the
	/// enemy starts a fresh leg from where it stands.
	/// </summary>
	bool damagedOnPauseChk;

	bool bagiceStaticHanging;
	/// <summary>
	/// -1 while hanging and 1 while standing. Subtracting it from a row gives the supporting row:
	/// the row above when hanging, the row below when standing.
	/// </summary>
	int bagiceBlockOnOffset;

	/// <summary>
	/// Spawn template looked up at the spawn cell. A wide enemy reports it back when it dies.
	/// </summary>
	int spawnedTemplateID;

	public JaxerSpawner jaxerSpawner;
	/// <summary>
	/// JAXER motion runs in Update in three phases, each a lerp from 0 to 1: a bobbing hide near
	/// jaxerHideStartPos, a shot to the spawner's end point, and a burrow. A value of -1 marks a
	/// phase that has not started yet.
	/// </summary>
	float jaxerHideLerp;
	Vector2 jaxerHideBobNext;
	Vector2 jaxerHideStartPos;
	Vector2 jaxerHideLerpFrom;
	Vector2 jaxerHideLerpTo;
	
	/// <summary>
	/// End of the random sink of 0 to 0.5 s before each shot. It is -1 until one is picked.
	/// </summary>
	float jaxerShootDealyEnd;
	Vector2 jaxerShootStartPos;
	Vector2 jaxerShootEndPos;
	float jaxerShootLerp;

	Vector2 jaxerBurrowStartPos;
	Vector2 jaxerBurrowEndPos;
	float jaxerBurrowLerp;

	/// <summary>
	/// Caches the player and body transforms and loads the flash. firstTimeIn lets the first
	/// EnemyInit attach the flash material only once.
	/// </summary>
	void Awake(){
		_cachePlayerTransform = Globals.PlayerController.transform;
		_cacheEnemyTransform = TheBody.transform;
		theFlash.FlashInitLoad(_EnemyMR);
		firstTimeIn = true;
	}

	public void SetJaxerSpawner(JaxerSpawner js){
		jaxerSpawner = js;
	}

	/// <summary>
	/// Stores the orientation only. SetBagiceSpecifics applies it to the collider, sprite and body,
	/// and bagiceBlockOnOffset picks the supporting row to match.
	/// </summary>
	public void SetBagiceStaticHanging(bool staticHanging){
		bagiceStaticHanging = staticHanging;
		if(bagiceStaticHanging){
			bagiceBlockOnOffset = -1;
		}
		else{
			bagiceBlockOnOffset = 1;
		}
	}

	/// <summary>
	/// Switches a BAGICE between hanging and standing. A hanging one is mirrored vertically, has
	/// its collider shifted up and is frozen in place with collision generation disabled. A
	/// standing one has its collider shifted down and can fall, but cannot slide sideways or
	/// rotate.
	/// </summary>
	private void SetBagiceSpecifics(){
		if(bagiceStaticHanging){
			_EnemyCollider.offset = new Vector2(0, 0.25f);
			EnemyTouchTrigger.offset = new Vector2(0, 0.25f);
			TheEnemySprite.transform.localScale = new Vector3(1, -1, 1);
			_theBodyRB.constraints = RigidbodyConstraints2D.FreezeAll;
			_EnemyColliderGen.Disable();
		}
		else{
			_EnemyCollider.offset = new Vector2(0, -0.25f);
			EnemyTouchTrigger.offset = new Vector2(0, -0.25f);
			TheEnemySprite.transform.localScale = new Vector3(1, 1, 1);
			_theBodyRB.constraints = RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezeRotation;
			_EnemyColliderGen.Reset(1);
		}
	}

	/// <summary>
	/// Prepares this slot for a new life. enemyAttackingRespawn keeps _attacking from the previous
	/// life, forceGrow plays the grow clip before the start state, and noRandomPos keeps x exactly
	/// as given instead of jittering static enemies inside their cell.
	/// </summary>
	public void EnemyInit(DataStoreEnemy.EnemyData enemyData, float x, float y, int slotNo, bool forceGrow, bool enemyAttackingRespawn, bool noRandomPos){
		EnemySlotNo = slotNo;
		_enemyData = enemyData;
		// Registers the enemy with the controller and reads the spawn template at the same
		// truncated cell.
		Globals.EnemyController.EnemiesActiveAdd((int)x, (int)y, enemyData.type);

		spawnedTemplateID = Globals.Blocks.GetEnemiesSpawnTemplate((int)x, (int)y);
		
		for(int i=0; i<(int)RANDOM_TIMED_CHANCE_TYPES.NUM_TYPES; i++){
			_randomChanceStarTime[i] = 0;
		}

		_facingLeft = true;
		_firstFrame = true;
		
		_currSpeed = 0;
		
		ChangeEnemyState(_enemyData.StartState);
		
		_nextSprite = -1;
		_prevSprite = -1;
		
		_randomPause = 0f;
		_randomPauseStartTime = 0;
		_randomPrevRot = Quaternion.identity;
		
		_inPlayerAttractionZone = false;
		_inPlayerAttackZone = false;
		_lockedOntoPlayer = false;
		
		_lastJumpXPos = 0;
		_lastJumpTime = 0;

		_specialEffectType = -1;
		_specialEffectFinishTime = -1;
		_specialEffectStartTime = -1;

		_startedLeap = -1;
		leaping = false;

		bornTime = Time.time;
		stationary = false;

		_lastDamageGiven = -1f;

		_lastPauseFinishedTime = 0f;
		
		jaxerSpawner = null;
		jaxerHideLerp = 1f;

		suppressEdgeBlockStartTime = 0;

		// A respawn during an attack keeps _attacking set, so the attack checks start no second
		// shot until AttackStop clears it.
		if(!enemyAttackingRespawn){
			_attacking = false;
		}

		nextSound = 0;
		// Each clip comes from a per-type table on the controller. A null ambient clip makes
		// Update skip ambient sound altogether.
		TheSoundAmbient.clip = Globals.EnemyController.EnemyAudioAmbient[_enemyData.type];
		TheSoundFire.clip = Globals.EnemyController.EnemyAudioFire[_enemyData.type];
		TheSoundFireImpact.clip = Globals.EnemyController.EnemyAudioFireImpact[_enemyData.type];
		TheSoundDeath.clip = Globals.EnemyController.EnemyAudioDeath[_enemyData.type];
		TheSoundEvent0.clip = Globals.EnemyController.EnemyAudioEvent0[_enemyData.type];
		TheSoundEvent1.clip = Globals.EnemyController.EnemyAudioEvent1[_enemyData.type];

		// A range of 2 to 2 gives a fixed two-second wait before the first shot.
		ResetProjectileFire(2, 2);
		
		_timeOfLastDamage = 0f;

		lastSpecialEffectTime = 0;
		lastLiquidDamageTime = 0;

		flyStartMoveTime = 0f;
		flyDur = 0f;
		flyVelLerp = 0f;
		flySpeedHorizontal = 0f;
		flySpeedVertical = 0f;
		flyDir = Vector2.zero;
		flyStartVel = Vector2.zero;
		flyAvoidingEdgeL = false;
		flyAvoidingEdgeR = false;
		flyAvoidingEdgeT = false;
		flyAvoidingEdgeB = false;
		flyLastAttactTime = 0f;
		
		crawlStartMoveTime = 0f;
		crawlDur = 0f;
		crawlVelLerp = 0f;
		crawlSpeedHorizontal = 0f;
		crawlSpeedVertical = 0f;
		crawlDir = Vector2.zero;
		crawlStartVel = Vector2.zero;
		crawlStartVel = Vector2.zero;
		crawlAvoidingEdgeL = 0;
		crawlAvoidingEdgeR = 0;
		crawlAvoidingEdgeT = 0;
		crawlAvoidingEdgeB = 0;
		crawlStartRot = 0;
		crawlBlockKilledOn.Reset();
		
		_HideIdleStartTime = 0f;
		_HideIdleDur = 0f;
		_HideStartTime = 0f;
		_HideDur = 0f;
		
		for(int i=0; i<4; i++){
			colliderOverBlocks[i].Reset();
		}
		
		_theBodyRB.bodyType = RigidbodyType2D.Dynamic;
		
		// Enemies that start in state 3 or live on blocks steer their own vertical speed, so their
		// gravity is switched off.
		if(_enemyData.StartState == 3 || _enemyData.OnBlocks != 0){
			_theBodyRB.gravityScale = 0;
		}
		else{
			_theBodyRB.gravityScale = 1;
		}

		if(_enemyData.type == 19){
			MonodonParticleEffect.SetActive(true);
		}
		else{
			MonodonParticleEffect.SetActive(false);
		}
		
		_currStartPoint = new Vector2(x, y);
		_currMoveDir = 0;
		_currMoveDist = -1;
		
		// Static enemies other than VOLAVI get a random x inside their spawn cell that keeps the
		// whole hitbox in the cell. For example, a width of 0.4 gives 0.2 to 0.8 past the cell's
		// left edge.
		if(!noRandomPos && _enemyData.Static && _enemyData.type != (int)ENEMY_TYPE.VOLAVI){
			_currStartPoint.x = (int)_currStartPoint.x + UnityEngine.Random.Range(_enemyData.HitBoxSize.x/2, 1-_enemyData.HitBoxSize.x/2);
		}
		
		_cacheEnemyTransform.position = _currStartPoint;
		TheBody.transform.localScale = new Vector3(1, 1, 1);
		
		ResetHealth();

		//set up colliders
		_EnemyCapsuleCollider.enabled = false;
		EnemyCapsuleTouchTrigger.enabled = false;
		_EnemyPolygonCollider.enabled = false;
		EnemyPolygonTouchTrigger.enabled = false;

		// A hitbox width of zero selects a circle whose radius is HitBoxSize.y. The box offset is
		// zeroed because EnemyCenter adds the box offset, so in circle mode the center is the
		// transform position.
		if(_enemyData.HitBoxSize.x == 0){
			//use circle collider
			colliderShapeBox = false;
			_EnemyCircleCollider.enabled = true;
			EnemyCircleTouchTrigger.enabled = true;
			
			_EnemyCollider.enabled = false;
			_EnemyCollider.offset = Vector2.zero;
			EnemyTouchTrigger.enabled = false;

			_EnemyCircleCollider.radius = _enemyData.HitBoxSize.y;
			_EnemyCircleCollider.offset = Vector2.zero;

			EnemyCircleTouchTrigger.radius = _enemyData.HitBoxSize.y;
			EnemyCircleTouchTrigger.offset =Vector2.zero;
		}
		else{
			//use box collider
			colliderShapeBox = true;
			_EnemyCircleCollider.enabled = false;
			EnemyCircleTouchTrigger.enabled = false;

			_EnemyCollider.enabled = true;
			EnemyTouchTrigger.enabled = true;

			_EnemyCollider.size = _enemyData.HitBoxSize;
			_EnemyCollider.offset = new Vector2(_enemyData.HitBoxOffset.x, _enemyData.HitBoxOffset.y);

			EnemyTouchTrigger.size = _EnemyCollider.size;
			EnemyTouchTrigger.offset = _EnemyCollider.offset;
			
			// EFF and UFF swap the box for polygon shapes, whose points FixedUpdate swaps when the
			// enemy turns. BASTOID types use a capsule plus a small circle, and FixedUpdate
			// mirrors the circle's x offset on every turn.
			if(_enemyData.type == ENEMY_TYPE.EFF || _enemyData.type == ENEMY_TYPE.UFF){
				EnemyPolygonTouchTrigger.enabled = true;
				EnemyTouchTrigger.enabled = false;
				_EnemyPolygonCollider.enabled = true;
				_EnemyCollider.enabled = false;
			}
			else if(_enemyData.type == ENEMY_TYPE.BASTOID || _enemyData.type == ENEMY_TYPE.BASTOID_CRYSTAL){
				_EnemyCollider.enabled = false;
				_EnemyCapsuleCollider.enabled = true;
				_EnemyCapsuleCollider.offset = new Vector2(0, .15f + -.56f);
				_EnemyCapsuleCollider.size = new Vector2(.8f, .18f);
				EnemyPolygonTouchTrigger.enabled = false;
				
				_EnemyCircleCollider.enabled = true;
				_EnemyCircleCollider.offset = new Vector2(-.27f, -.18f);
				_EnemyCircleCollider.radius = .13f;
				EnemyTouchTrigger.enabled = false;
				
				EnemyCapsuleTouchTrigger.enabled = true;
				EnemyCapsuleTouchTrigger.offset = _EnemyCapsuleCollider.offset;
				EnemyCapsuleTouchTrigger.size = _EnemyCapsuleCollider.size;
				EnemyTouchTrigger.enabled = false;
				
				EnemyCircleTouchTrigger.enabled = true;
				EnemyCircleTouchTrigger.offset = _EnemyCircleCollider.offset;
				EnemyCircleTouchTrigger.radius = _EnemyCircleCollider.radius;
			}
		}
		
		TheEnemySprite.transform.localScale = new Vector3(1, 1, 1);

		// Applies the orientation chosen earlier through SetBagiceStaticHanging.
		if(_enemyData.type == ENEMY_TYPE.BAGICE){
			SetBagiceSpecifics();
		}
		
		//player and attack zones
		if(_enemyData.PlayerAttractionZoneRadius == 0){
			// A radius of 0 switches the zone off, so its relays never set _inPlayerAttractionZone
			// and the lock-on rolls that need it never run.
			PlayerAttractionZone.SetActive(false);
		}
		else{
			PlayerAttractionZone.SetActive(true);
			_EnemyAttractZoneCol.offset = new Vector2(_enemyData.HitBoxOffset.x, _enemyData.HitBoxOffset.y);
			_EnemyAttractZoneCol.radius = (float)_enemyData.PlayerAttractionZoneRadius;
		}
		
		if(_enemyData.PlayerAttackZoneRadius == 0){
			// A radius of 0 switches the attack zone off, so the attack checks and the zone-driven
			// special-effect attempt never start.
			PlayerAttackZone.SetActive(false);
		}
		else{
			PlayerAttackZone.SetActive(true);
			_EnemyAttackZoneCol.offset = new Vector2(_enemyData.HitBoxOffset.x, _enemyData.HitBoxOffset.y);
			_EnemyAttackZoneCol.radius = (float)_enemyData.PlayerAttackZoneRadius;
		}
		
		TheEnemySprite.transform.rotation = Quaternion.identity;
		_theBodyRB.constraints = RigidbodyConstraints2D.FreezeRotation;
		
		//animations
		bool randomStartFrame = false;
		
		// The collider generator gets the block rules. An enemy whose data asks for it and that
		// spawns inside a jail cell is flagged JailedEnemy, which selects the jail layers below.
		_EnemyColliderGen.onBlockType = _enemyData.OnBlocks;
		if(_enemyData.JailIfSpawnInJail && Globals.Blocks.IsJail((int)_currStartPoint.x, (int)_currStartPoint.y)){
			_EnemyColliderGen.JailedEnemy = true;
		}
		else{
			_EnemyColliderGen.JailedEnemy = false;
		}
		
		// A static enemy either hangs frozen in place or can only move vertically. Either way it
		// has a 50% chance to start its animation on a random frame.
		if(_enemyData.Static){
			if((enemyData.StaticHanging) || (_enemyData.type == ENEMY_TYPE.BAGICE && bagiceStaticHanging)){
				_theBodyRB.constraints = RigidbodyConstraints2D.FreezeAll;
				_EnemyColliderGen.Disable();
			}
			else{
				_theBodyRB.constraints = RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezeRotation;
				_EnemyColliderGen.Reset(1);
			}
			
			int randRes = (UnityEngine.Random.value < 0.5f) ? 0 : 1;
			randomStartFrame = (randRes != 0);
		}
		else{
			_EnemyColliderGen.Reset(0);
		}
		
		if(_EnemyColliderGen.JailedEnemy){
			gameObject.layer = Consts.LAYERS.INDEX.ENEMIES_GEOM_JAIL;
			TheBody.layer = Consts.LAYERS.INDEX.ENEMIES_JAIL;
		}
		else{
			gameObject.layer = Consts.LAYERS.INDEX.ENEMIES_GEOM;
			TheBody.layer = Consts.LAYERS.INDEX.ENEMIES;
		}

		if(enemyData.InfrontOfPlayer){
			_EnemyMR.sortingLayerName = "SortLayerTheEnemiesSmall";
		}
		else{
			_EnemyMR.sortingLayerName = "SortLayerTheEnemies";
		}

		_EnemyMR.sortingOrder = slotNo;
		
		_EnemyAnim.HardResetInit();
		
		// JAXER gets no touch trigger or collision generation and its body is frozen, because
		// Update moves its transform directly. It is drawn in the TilesFG sorting layer at order
		// -1.
		if(_enemyData.type == ENEMY_TYPE.JAXER){
			EnemyTouchTrigger.enabled = false;
			_EnemyColliderGen.Disable();
			_theBodyRB.constraints = RigidbodyConstraints2D.FreezeRotation | RigidbodyConstraints2D.FreezePosition;
			_EnemyMR.sortingLayerName = "TilesFG";
			_EnemyMR.sortingOrder = -1;

			jaxerHideStartPos = _currStartPoint;
			jaxerShootDealyEnd = -1;
			jaxerShootLerp = -1;
			jaxerBurrowLerp = -1;
		}
		
		// With forceGrow, the grow clip plays first and its init callback returns to the start
		// state; in the meantime the state is GROW.
		if(forceGrow){
			_EnemyAnim.InitSwapSprite((int)SPRITE_ATLAS_ID.ENEMIES, _enemyData.type, DataStoreEnemy.ENEMY_STATE.GROW, _enemyData.StateAnimSpeed[DataStoreEnemy.ENEMY_STATE.GROW]);
			_EnemyAnim.SetInitCallBack(() => {
				ChangeEnemyState(_enemyData.StartState);
			});
			ChangeEnemyState(DataStoreEnemy.ENEMY_STATE.GROW);
		}
		
		_EnemyAnim.AnimationSet((int)SPRITE_ATLAS_ID.ENEMIES, _enemyData.type, _enemyData.StartState, _enemyData.StateAnimSpeed[_enemyData.StartState], 0, true, randomStartFrame, false, 0, false, _enemyData.SizeX, _enemyData.SizeY);
		if(firstTimeIn){
			//Better not do flashes before the first actual init, wrong materials attached.
			_EnemyAnim.AnimationSetFlashMat();
			firstTimeIn = false;
		}
		
		_timeSinceObviousMove = Time.time;

		// This has to follow the collider setup above, because the edge helpers read the offsets
		// it computes.
		SetColliderOffsets();

		theFlash.FlashInit(_enemyData.LightColor);
		
		_EnemyMR.enabled = true;
		_EnemyAnim.FreezeOnLastFrame(false);
		_EnemyAnim.SetLoop(true);
		// Clears any pulse left over from the previous life and restores the damage flash colour.
		SetEnemyPulse(false);

		gameObject.SetActive(true);
		
		EnemyIsActive = true;
		EnemyDeathCoolDownStart = 0;
		InLiquid = false;

		damagedOnPauseChk = false;
	}

	/// <summary>
	/// Turns the active collider into edge offsets from the transform. For example, a box with
	/// offset (0,-0.25) and size (0.8,0.5) gives left -0.4, right 0.4, top 0 and bottom -0.5. A
	/// circle of radius r gives plus or minus r on every side and ignores the circle's own offset.
	/// </summary>
	void SetColliderOffsets(){
		if(colliderShapeBox){
			_offsetRightCollider = _EnemyCollider.offset.x + _EnemyCollider.size.x/2;
			_offsetLeftCollider = _EnemyCollider.offset.x - _EnemyCollider.size.x/2;
			_offsetTopCollider = _EnemyCollider.offset.y + _EnemyCollider.size.y/2;
			_offsetBottomCollider = _EnemyCollider.offset.y - _EnemyCollider.size.y/2;
		}
		else{
			_offsetRightCollider = _EnemyCircleCollider.radius;
			_offsetLeftCollider = -_EnemyCircleCollider.radius;
			_offsetTopCollider = _EnemyCircleCollider.radius;
			_offsetBottomCollider = -_EnemyCircleCollider.radius;
		}
	}
	
	public void SetEnemyAnimSpeed(float speed){
		_EnemyAnim.SetAnimSpeed(speed);
	}
	
	public int GetEnemyAnimCurrFrame(){
		return _EnemyAnim.AnimationGetCurrFrame();
	}
	
	/// <summary>
	/// The pulse and the damage flash share the animator's flash colour, so switching the pulse off
	/// puts the damage colour back.
	/// </summary>
	public void SetEnemyPulse(bool enable){
		if(enable){
			_EnemyAnim.AnimationSetFlashColorVal(Consts.ENEMY.PULSE_COLOR);
			_EnemyAnim.AnimationPulseColor(true);
		}
		else{
			_EnemyAnim.AnimationSetFlashColorVal(Consts.ENEMY.DAMAGE_FLASH_COLOR);
			_EnemyAnim.AnimationPulseColor(false);
		}
	}
	
	/// <summary>
	/// Hides the bar, empties its damage part and sets health back to SpawnHealth. The bar sits
	/// HEALTH_BAR_OFFSET_Y above the hitbox top.
	/// </summary>
	void ResetHealth(){
		HealthBarDamage.transform.localScale = new Vector3(0, 1, 1);
		HealthBar.SetActive(false);
		HealthBar.transform.localPosition = new Vector2(_enemyData.HitBoxOffset.x, _enemyData.HitBoxOffset.y + _enemyData.HitBoxSize.y/2 + HEALTH_BAR_OFFSET_Y);
		_currHealth = _enemyData.SpawnHealth;
	}
	
	public bool IsAttacking(){
		return _attacking;
	}
	
	/// <summary>
	/// Clears the web at the cell by setting web type 255 and lets the player go. If the object
	/// went inactive during the attack, the slot is released here and the cooldown start time is
	/// recorded.
	/// </summary>
	public void StopWebAttack(int x, int y){
		Globals.Blocks.SetWebType(x, y, 255, null);
		Globals.PlayerController.PlayerInfo.SetInWeb(false, _enemyData.type);

		_attacking = false;
		if(!gameObject.activeInHierarchy){
			Globals.EnemyController.EnemiesActiveRemove(EnemySlotNo, _enemyData.type);
			EnemyIsActive = false;
			EnemyDeathCoolDownStart = Time.time;
		}
	}

	/// <summary>
	/// Ends a projectile attack and restarts the cooldown, at 2 to 4 s for VOLAVI and type 23 and 0
	/// to 2 s for the rest. VOLAVI also plays clip 11, queues STAY and pauses for two seconds.
	/// </summary>
	public void AttackStop(){
		_attacking = false;
		
		float lowWaitTime = 0;
		float highWaitTime = 2;
		
		switch(_enemyData.type){
		case ENEMY_TYPE.VOLAVI:
		case 23:
			lowWaitTime = 2;
			highWaitTime = 4;
			break;
		}
		ResetProjectileFire(lowWaitTime, highWaitTime);
		
		if(!gameObject.activeInHierarchy){
			Globals.EnemyController.EnemiesActiveRemove(EnemySlotNo, _enemyData.type);
			EnemyIsActive = false;
			EnemyDeathCoolDownStart = Time.time;
		}

		if(_enemyData.type == ENEMY_TYPE.VOLAVI){
			_EnemyAnim.FreezeOnLastFrame(false);
			
			_EnemyAnim.InitSwapSprite((int)SPRITE_ATLAS_ID.ENEMIES, _enemyData.type, 11, _enemyData.StateAnimSpeed[11]);
			_EnemyAnim.SwapSprite((int)SPRITE_ATLAS_ID.ENEMIES, _enemyData.type, DataStoreEnemy.ENEMY_STATE.STAY, _enemyData.StateAnimSpeed[DataStoreEnemy.ENEMY_STATE.STAY]);
			_randomPausePrevState = _currState;
			_randomPauseStartTime = Time.time;
			_randomPause = 2;
		}
	}
	
	/// <summary>
	/// True when Blocks.IsStationaryEnemy reports a stationary enemy for any recorded cell, given
	/// this slot. While it is true, Wallstar attacks and the state-5 wall stop are refused.
	/// </summary>
	bool IsAnyStationaryOnOurBlocks(){
		for(int i=0; i<4; i++){
			if(colliderOverBlocks[i].X != -1 && Globals.Blocks.IsStationaryEnemy(colliderOverBlocks[i].X, colliderOverBlocks[i].Y, EnemySlotNo)){
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Runs when the hide clip freezes on its last frame. The enemy is hidden and healed. In two
	/// cases out of three (Range(0,3) gives 0, 1 or 2, and 0 or 1 pass), it then rerolls its
	/// hanging orientation and jumps to a random suitable cell within two cells of its center.
	/// </summary>
	void HideMoveToNewLoc(){
		_EnemyMR.enabled = false;
		EnemyTouchTrigger.enabled = false;
		ResetHealth();
		
		if(UnityEngine.Random.Range(0, 3) <= 1){

			bool prevBagiceStaticHanging = bagiceStaticHanging;
			SetBagiceStaticHanging(Globals.EnemyController.BagiceStaticHangingChance());

			if(prevBagiceStaticHanging != bagiceStaticHanging){
				SetBagiceSpecifics();
			}

			int possMoveTos = 0;
			// The scan box is clamped to the level and covers up to 5 by 5 cells around the center
			// cell, which itself is skipped.
			int startX = Mathf.Max(0, cachedEnemyCenterIntX - 2);
			int endX = Mathf.Min(Globals.LevelController.CurrInfo.levelSizeWidth-1, cachedEnemyCenterIntX + 2);
			int startY = Mathf.Max(0, (int) EnemyCenterY() - 2);
			int endY = Mathf.Min(Globals.LevelController.CurrInfo.levelSizeHeight-1, cachedEnemyCenterIntY + 2);
			
			for(int zX = startX; zX <= endX; zX++){
				for(int zY = startY; zY <= endY; zY++){
					if(zX != cachedEnemyCenterIntX || zY != cachedEnemyCenterIntY){
						// A cell qualifies when it is empty, not liquid and holds nothing static,
						// and its supporting cell (below when standing, above when hanging) is
						// visible but is not a physics block.
						if(Globals.Blocks.IsEmpty(zX, zY) && Globals.Blocks.IsVisible(zX, zY-bagiceBlockOnOffset) && !Globals.Blocks.IsLiquid(zX, zY) && !Globals.Blocks.IsPhysBlock(zX, zY-bagiceBlockOnOffset) && !Globals.EnemyController.IsSomethingHereStatic(zX, zY, EnemySlotNo)){
							HideMoveToList[possMoveTos++] = new Vector2(zX, zY); 
						}
					}
				}
			}
			
			if(possMoveTos != 0){
				int randPos = UnityEngine.Random.Range(0, possMoveTos);
				float offsetStaticHanging = 0f;
				if(!bagiceStaticHanging){
					offsetStaticHanging = 0.05f;
				}
				// The enemy is placed in the middle of the chosen cell, raised by the collider
				// height, plus another 0.05 when standing.
				TheBody.transform.position = HideMoveToList[randPos] + new Vector2(0.5f, _EnemyCollider.size.y + offsetStaticHanging);
			}
			else{
				// No cell fits the new orientation, so the old orientation is restored and the
				// enemy stays where it was.
				if(prevBagiceStaticHanging != bagiceStaticHanging){
					SetBagiceStaticHanging(prevBagiceStaticHanging);
					SetBagiceSpecifics();
				}
			}

		}
	}
	
	/// <summary>
	/// Checks the row above the center at the collider's left, center and right columns. A block in
	/// any of them rules out a jump.
	/// </summary>
	bool FixedUpdateBlocksAbove(){
		bool blockAbove = false;

		if(Globals.Blocks.IsVisible(cachedEnemyColliderIntLeft, cachedEnemyCenterIntY+1) || Globals.Blocks.IsVisible(cachedEnemyCenterIntX, cachedEnemyCenterIntY+1) || Globals.Blocks.IsVisible(cachedEnemyColliderIntRight, cachedEnemyCenterIntY+1)){
			blockAbove = true;
		}

		return blockAbove;
	}
	
	/// <summary>
	/// True only when visible blocks lie in the row below the center under the left edge, the
	/// center and the right edge. Each edge is pulled 0.05 inward, so an edge sitting exactly on a
	/// cell boundary does not count the next cell.
	/// </summary>
	bool FixedUpdateFullyOnBlock(){
		bool beingAttackedOnScreen = false;
		
		if(Globals.Blocks.IsVisible((int)(EnemyColliderFloatLeft()+.05f), cachedEnemyCenterIntY-1)
		   && Globals.Blocks.IsVisible(cachedEnemyCenterIntX, cachedEnemyCenterIntY-1)
		   && Globals.Blocks.IsVisible((int)(EnemyColliderFloatRight()-.05f), cachedEnemyCenterIntY-1)
		   ){
			beingAttackedOnScreen = true;
		}
		
		return beingAttackedOnScreen;
	}
	
	/// <summary>
	/// Fires when the player is in the attack zone, the cooldown has passed and TutorialStage is
	/// 99. VOLAVI holds attack clip 6 on its last frame until AttackStop releases it.
	/// </summary>
	void FixedUpdateAttack_Ovaline(){
		if(_inPlayerAttackZone && !_attacking && (Globals.DataStoreGeneral.TutorialStage == 99) && (Time.time - _timeFiredLastProjectiles >= _timeTillProjectilesAgain)){
			_attacking = true;
			Projectiles.Fire(cachedEnemyCenter, _enemyData.ProjectileType, _enemyData.ProjectileSubType, EnemySlotNo, _enemyData.ProjectileFirePoints, _facingLeft);
			if(_enemyData.type == ENEMY_TYPE.VOLAVI){
				_EnemyAnim.FreezeOnLastFrame(true);
				_EnemyAnim.SwapSprite((int)SPRITE_ATLAS_ID.ENEMIES, _enemyData.type, 6, _enemyData.StateAnimSpeed[6]);
			}
		}
	}
	
	/// <summary>
	/// Within 1.2 of the player, and where the player's cell has neither web nor door, a web is
	/// tried with a 1 in 2 chance at most once a second, using a random texture set from the web
	/// atlas. On success the web is stored in Blocks and the attack holds until StopWebAttack.
	/// </summary>
	void FixedUpdateAttack_Creeble(){
		if(!_attacking && Vector2.Distance(cachePlayerBody, cachedEnemyCenter) < 1.2f && !Globals.Blocks.IsWeb(Globals.PlayerController.PlayerInfo.CurrBlockX, Globals.PlayerController.PlayerInfo.CurrBlockY) && !Globals.Blocks.IsDoor(Globals.PlayerController.PlayerInfo.CurrBlockX, Globals.PlayerController.PlayerInfo.CurrBlockY)){
			if(RandomChancePerSecond(RANDOM_TIMED_CHANCE_TYPES.WEB, 1)){
				int texSet = UnityEngine.Random.Range(0, SpriteInfo.AtlasInfo[(int)SPRITE_ATLAS_ID.WEBS].Count);
				if(TheWeb.StartWeb(Globals.PlayerController.PlayerInfo.CurrBlockX, Globals.PlayerController.PlayerInfo.CurrBlockY, texSet)){
					PlayEnemySound(TheSoundEvent1, _enemyData.soundEvent1MaxVol, _enemyData.soundEvent1MaxDist);
					Globals.Blocks.SetWebType(Globals.PlayerController.PlayerInfo.CurrBlockX, Globals.PlayerController.PlayerInfo.CurrBlockY, texSet, TheWeb.gameObject);
					_attacking = true;
				}
			}
		}
	}
	
	/// <summary>
	/// While locked on, not moving vertically, more than 0.5 away and off cooldown, the enemy
	/// spawns a physics-object projectile at the fire point for its facing (index 1 facing left, 0
	/// facing right) with a life of 1 to 3 s, then waits 2 to 5 s. This path leaves _attacking
	/// alone, so only the cooldown spaces the shots.
	/// </summary>
	void FixedUpdateAttack_Draker(Vector2 velocity){
		if(GetLockedOntoPlayer() && _inPlayerAttackZone && !_attacking && (velocity.y == 0) && (Vector2.Distance(cachePlayerBody, cachedEnemyCenter) > .5f) && (Time.time - _timeFiredLastProjectiles >= _timeTillProjectilesAgain)){
			Vector2 fireOffset;
			if(_facingLeft){
				fireOffset = _enemyData.ProjectileFirePoints[1];
			}
			else{
				fireOffset = _enemyData.ProjectileFirePoints[0];
			}
			
			float propLife = UnityEngine.Random.Range(1f, 3f);
			PlayProjectileFireSound();
			Globals.PhysObjectController.SpawnObject(cachedEnemyCenter + fireOffset, ENEMY_DRAKER.PROJECTILE_SUB_TYPE, null, propLife, false);
			
			ResetProjectileFire(2, 5);
		}
	}
	
	/// <summary>
	/// Uses the same gate as Draker, plus a distance over 1 and line of sight. SKRIMMER throws a
	/// physics object. Other types first take a pause of 0.3 to 0.6 s, fire only on the step that
	/// pause ends (comeOffPause), and then pause another 0.5 to 1 s.
	/// </summary>
	void FixedUpdateAttack_Arrog(Vector2 velocity, bool comeOffPause){
		if(GetLockedOntoPlayer() && _inPlayerAttackZone && !_attacking && (velocity.y == 0) && (Vector2.Distance(cachePlayerBody, cachedEnemyCenter) > 1) && (Time.time - _timeFiredLastProjectiles >= _timeTillProjectilesAgain) && Globals.Blocks.HasLineOfSightToPlayer(cachedEnemyCenter)){
			if(_enemyData.type == ENEMY_TYPE.SKRIMMER){
				Vector2 fireOffset;
				if(_facingLeft){
					fireOffset = _enemyData.ProjectileFirePoints[1];
				}
				else{
					fireOffset = _enemyData.ProjectileFirePoints[0];
				}
				
				Globals.PhysObjectController.SpawnObject(cachedEnemyCenter + fireOffset, ENEMY_SKRIMMER.PROJECTILE_SUB_TYPE, null, Globals.DataStoreInventory.GetItem((int)GAME_GRID_OBJECTS.PHYS_OBJ, ENEMY_SKRIMMER.PROJECTILE_SUB_TYPE).DroppedLifeTime, false);
				ResetProjectileFire(2, 5);
			}
			else{
				if(comeOffPause){
					Projectiles.Fire(cachedEnemyCenter, _enemyData.ProjectileType, _enemyData.ProjectileSubType, EnemySlotNo, _enemyData.ProjectileFirePoints, _facingLeft);
					_attacking = true;
					_randomPausePrevState = _currState;
					_randomPauseStartTime = Time.time;
					_randomPause = UnityEngine.Random.Range(.5f, 1f);
				}
				else if(_randomPause == 0){
					_randomPausePrevState = _currState;
					_randomPauseStartTime = Time.time;
					_randomPause = UnityEngine.Random.Range(.3f, .6f);
				}
			}
		}
	}
	
	/// <summary>
	/// Projectile attack gated by lock-on, the attack zone, a distance over 1, the cooldown and
	/// line of sight.
	/// </summary>
	void FixedUpdateAttack_Damidon(){
		if(GetLockedOntoPlayer() && _inPlayerAttackZone && !_attacking && (Vector2.Distance(cachePlayerBody, cachedEnemyCenter) > 1) && (Time.time - _timeFiredLastProjectiles >= _timeTillProjectilesAgain) && Globals.Blocks.HasLineOfSightToPlayer(cachedEnemyCenter)){
			Projectiles.Fire(cachedEnemyCenter, _enemyData.ProjectileType, _enemyData.ProjectileSubType, EnemySlotNo, _enemyData.ProjectileFirePoints, _facingLeft);
			_attacking = true;
		}
	}
	
	/// <summary>
	/// Same gate as Damidon, but the player must be more than 2 away.
	/// </summary>
	void FixedUpdateAttack_Nibbler(){
		if(GetLockedOntoPlayer() && _inPlayerAttackZone && !_attacking && (Vector2.Distance(cachePlayerBody, cachedEnemyCenter) > 2) && (Time.time - _timeFiredLastProjectiles >= _timeTillProjectilesAgain) && Globals.Blocks.HasLineOfSightToPlayer(cachedEnemyCenter)){
			Projectiles.Fire(cachedEnemyCenter, _enemyData.ProjectileType, _enemyData.ProjectileSubType, EnemySlotNo, _enemyData.ProjectileFirePoints, _facingLeft);
			_attacking = true;
		}
	}
	
	/// <summary>
	/// Same gate as Nibbler, with the player more than 2 away.
	/// </summary>
	void FixedUpdateAttack_Init(){
		if(GetLockedOntoPlayer() && _inPlayerAttackZone && !_attacking && (Vector2.Distance(cachePlayerBody, cachedEnemyCenter) > 2) && (Time.time - _timeFiredLastProjectiles >= _timeTillProjectilesAgain) && Globals.Blocks.HasLineOfSightToPlayer(cachedEnemyCenter)){
			Projectiles.Fire(cachedEnemyCenter, _enemyData.ProjectileType, _enemyData.ProjectileSubType, EnemySlotNo, _enemyData.ProjectileFirePoints, _facingLeft);
			_attacking = true;
		}
	}

	/// <summary>
	/// Fires only during the ball effect (type 2), from a fire point mirrored to the facing side.
	/// The angle of the vector from the player to that point is turned by -90 degrees when facing
	/// right, and only (-45, 135] fires. Facing left with the player straight left gives 0 and
	/// fires; facing right with the player straight left gives -90 and does not fire.
	/// </summary>
	void FixedUpdateAttack_Phantus(){
		if(_specialEffectType == 2 && GetLockedOntoPlayer() && _inPlayerAttackZone && !_attacking){
			Vector2 fireFromPos = cachedEnemyCenter + new Vector2(_enemyData.ProjectileFirePoints[0].x*(_facingLeft ? 1 : -1), _enemyData.ProjectileFirePoints[0].y);
			if( (Vector2.Distance(cachePlayerBody, fireFromPos) > .3f) &&
			   (Time.time - _timeFiredLastProjectiles >= _timeTillProjectilesAgain) &&
			   !Globals.Blocks.IsVisible((int)fireFromPos.x, (int)fireFromPos.y) &&
			   Globals.Blocks.HasLineOfSightToPlayer(fireFromPos)){
				
				Vector2 fireToVect = fireFromPos-cachePlayerBody;
				float angle = Mathf.Atan2(fireToVect.y, fireToVect.x) * Mathf.Rad2Deg;
				angle -= 90 * (_facingLeft ? (0) : (1));
				if((angle > -45) && (angle <= 135)){
					Projectiles.Fire(cachedEnemyCenter, _enemyData.ProjectileType, _enemyData.ProjectileSubType, EnemySlotNo, _enemyData.ProjectileFirePoints, _facingLeft);
					_attacking = true;
				}
			}
		}
	}

	/// <summary>
	/// Fires only when the player is more than 0.3 beyond the collider edge on the side the enemy
	/// is moving toward. This line-of-sight check passes false as its extra argument.
	/// </summary>
	void FixedUpdateAttack_Stinger(){
		if(GetLockedOntoPlayer() && _inPlayerAttackZone && !_attacking && (Vector2.Distance(cachePlayerBody, cachedEnemyCenter) > 1) && (Time.time - _timeFiredLastProjectiles >= _timeTillProjectilesAgain) && Globals.Blocks.HasLineOfSightToPlayer(cachedEnemyCenter, false)){
			bool fireOk = false;
			if(_currMoveDir == -1){
				if(_cachePlayerTransform.position.x < EnemyColliderFloatLeft()-.3f){
					fireOk = true;
				}
			}
			else{
				if(_cachePlayerTransform.position.x > EnemyColliderFloatRight()+.3f){
					fireOk = true;
				}
			}
			
			if(fireOk){
				Projectiles.Fire(cachedEnemyCenter, _enemyData.ProjectileType, _enemyData.ProjectileSubType, EnemySlotNo, _enemyData.ProjectileFirePoints, _facingLeft);
				_attacking = true;
			}
		}
	}
	
	/// <summary>
	/// Needs no lock-on or line of sight: being in the attack zone and off cooldown is enough.
	/// </summary>
	void FixedUpdateAttack_Hatter(){
		if(_inPlayerAttackZone && !_attacking && (Time.time - _timeFiredLastProjectiles >= _timeTillProjectilesAgain)){
			Projectiles.Fire(cachedEnemyCenter, _enemyData.ProjectileType, _enemyData.ProjectileSubType, EnemySlotNo, _enemyData.ProjectileFirePoints, _facingLeft);
			_attacking = true;
		}
	}
	
	/// <summary>
	/// Has no cooldown check. TakeDamage also calls OyseAttack when an OYSE is hit while not
	/// attacking.
	/// </summary>
	void FixedUpdateAttack_Oyse(){
		if(_inPlayerAttackZone && !_attacking){
			OyseAttack();
		}
	}
	
	void OyseAttack(){
		Projectiles.Fire(cachedEnemyCenter, _enemyData.ProjectileType, _enemyData.ProjectileSubType, EnemySlotNo, _enemyData.ProjectileFirePoints, _facingLeft);
		_attacking = true;
	}


	/// <summary>
	/// Plays attack clip 6 and fires from its last-frame callback, then plays clip 11 and goes back
	/// to STAY. _attacking is set at once, so the chain starts only once.
	/// </summary>
	void FixedUpdateAttack_Volavi(){
		if(_inPlayerAttackZone && !_attacking && (Time.time - _timeFiredLastProjectiles >= _timeTillProjectilesAgain)){
			_EnemyAnim.FreezeOnLastFrame(true);
			_EnemyAnim.SwapSprite((int)SPRITE_ATLAS_ID.ENEMIES, _enemyData.type, 6, _enemyData.StateAnimSpeed[6]);
			_EnemyAnim.SetFreezeOnLastFrameCallBack(() => {
				Projectiles.Fire(cachedEnemyCenter, _enemyData.ProjectileType, _enemyData.ProjectileSubType, EnemySlotNo, _enemyData.ProjectileFirePoints, _facingLeft);
				
				_EnemyAnim.FreezeOnLastFrame(true);
				_EnemyAnim.SwapSprite((int)SPRITE_ATLAS_ID.ENEMIES, _enemyData.type, 11, _enemyData.StateAnimSpeed[11]);
				_EnemyAnim.SetFreezeOnLastFrameCallBack(() => {
					_EnemyAnim.FreezeOnLastFrame(false);
					_EnemyAnim.SwapSprite((int)SPRITE_ATLAS_ID.ENEMIES, _enemyData.type, DataStoreEnemy.ENEMY_STATE.STAY, _enemyData.StateAnimSpeed[DataStoreEnemy.ENEMY_STATE.STAY]);
				});
			});
			
			_attacking = true;
		}
	}
	
	/// <summary>
	/// Fires, halts for a two-second pause and marks itself stationary. The true result makes
	/// FixedUpdate zero the velocity and make the body kinematic. It refuses while a stationary
	/// enemy is reported on its cells.
	/// </summary>
	bool FixedUpdateAttack_Wallstar(){
		bool stop = false;
		
		if(_inPlayerAttackZone && !_attacking && !IsAnyStationaryOnOurBlocks() && (Time.time - _timeFiredLastProjectiles >= _timeTillProjectilesAgain)){
			Projectiles.Fire(cachedEnemyCenter, _enemyData.ProjectileType, _enemyData.ProjectileSubType, EnemySlotNo, _enemyData.ProjectileFirePoints, _facingLeft);
			_attacking = true;
			_randomPausePrevState = _currState;
			_randomPause = 2;
			_randomPauseStartTime = Time.time;
			_currSpeed = 0;

			if(_enemyData.StateCan[0]){
				ChangeEnemyState(0);
			}

			stationary = true;

			stop = true;
		}
		
		return stop;
	}

	/// <summary>
	/// In state 0 the enemy waits a random idle time, then plays the HIDE clip once, and its last
	/// frame triggers HideMoveToNewLoc. After the hidden time, once it rests on its supporting cell
	/// with no vertical speed, it either removes itself (something static here, or a puzzle area
	/// outside the world-0 terrator level) or plays GROW and returns to state 0.
	/// </summary>
	void FixedUpdateAttack_Bagice(Vector2 velocity){
		if(_currState == 0){
			if(_HideIdleStartTime == 0){
				_HideStartTime = 0;
				_HideIdleStartTime = Time.time;
				_HideIdleDur = UnityEngine.Random.Range(_enemyData.HideWaitIdleMin, _enemyData.HideWaitIdleMax);
			}
			
			if(Time.time - _HideIdleStartTime >= _HideIdleDur){
				_HideIdleStartTime = 0;
				_HideStartTime = Time.time;
				_HideDur = UnityEngine.Random.Range(_enemyData.HideWaitMin, _enemyData.HideWaitMax);
				
				_EnemyAnim.FreezeOnLastFrame(true);
				_EnemyAnim.SetFreezeOnLastFrameCallBack(() => {
					HideMoveToNewLoc();
				});
				_EnemyAnim.SetLoop(false);
				ChangeEnemyState(DataStoreEnemy.ENEMY_STATE.HIDE);
			}
		}
		
		if(_currState == DataStoreEnemy.ENEMY_STATE.HIDE && Time.time - _HideStartTime >= _HideDur && Globals.Blocks.IsVisible(cachedEnemyCenterIntX, cachedEnemyCenterIntY-bagiceBlockOnOffset) && velocity.y == 0){
			if(Globals.EnemyController.IsSomethingHereStatic(cachedEnemyCenterIntX, cachedEnemyCenterIntY, EnemySlotNo) || ((Globals.Blocks.IsPuzzleArea(cachedEnemyCenterIntX, cachedEnemyCenterIntY) && !(Globals.DataStoreGeneral.CurrWorldID == 0 && Globals.DataStoreGeneral.IsTerratorLevel)))){
				Globals.EnemyController.RemoveEnemy(EnemySlotNo);
				_EnemyMR.enabled = true;
				EnemyTouchTrigger.enabled = true;

				_EnemyAnim.FreezeOnLastFrame(false);
				_EnemyAnim.SetLoop(true);
			}
			else{
				ChangeEnemyState(DataStoreEnemy.ENEMY_STATE.GROW);
				
				_EnemyMR.enabled = true;
				EnemyTouchTrigger.enabled = true;
				
				PlayEnemySound(TheSoundEvent0, _enemyData.soundEvent0MaxVol, _enemyData.soundEvent0MaxDist);
				
				_EnemyAnim.SetFreezeOnLastFrameCallBack(() => {
					_EnemyAnim.FreezeOnLastFrame(false);
					_EnemyAnim.SetLoop(true);
					ChangeEnemyState(0);
					_HideIdleStartTime = 0;
				});
			}
		}
	}
	
	/// <summary>
	/// Only a wide enemy standing on a block can be refused. The result is false when the cell
	/// tests below count both its left and right sides as free.
	/// </summary>
	bool FixedUpdateCanMoveFromBlock(){
		bool canMove = true;
		
		if((_enemyData.SizeX > 1) && Globals.Blocks.IsVisible(cachedEnemyCenterIntX, cachedEnemyCenterIntY-1)){
			bool leftFree = false;
			bool rightFree = false;
			
			if(!Globals.Blocks.IsVisible(cachedEnemyCenterIntX-1, cachedEnemyCenterIntY-1) && Globals.Blocks.IsVisible(cachedEnemyCenterIntX-2, cachedEnemyCenterIntY)){
				leftFree = true;
			}
			
			if(!Globals.Blocks.IsVisible(cachedEnemyCenterIntX+1, cachedEnemyCenterIntY-1) && Globals.Blocks.IsVisible(cachedEnemyCenterIntX+2, cachedEnemyCenterIntY)){
				rightFree = true;
			}
			
			if(Globals.Blocks.IsVisible(cachedEnemyCenterIntX+1, cachedEnemyCenterIntY)){
				if(!_enemyData.StateCan[4] || (Globals.Blocks.IsVisible(cachedEnemyCenterIntX+1, cachedEnemyCenterIntY+1))){
					rightFree = true;
				}
			}
			
			if(Globals.Blocks.IsVisible(cachedEnemyCenterIntX-1, cachedEnemyCenterIntY)){
				if(!_enemyData.StateCan[4] || (Globals.Blocks.IsVisible(cachedEnemyCenterIntX-1, cachedEnemyCenterIntY+1))){
					rightFree = true;
				}
			}
			
			if(leftFree && rightFree){
				canMove = false;
			}
		}
		
		return canMove;
	}

	/// <summary>
	/// Ends a pause. It restores the state saved in _randomPausePrevState, records the end time so
	/// the next random pause waits a second, and clears stationary. Setting _prevSprite to the
	/// paused state makes the next sprite check swap clips whenever the restored state differs.
	/// </summary>
	void ResetPause(){
		_randomPause = 0;
		_prevSprite = _currState;
		ChangeEnemyState(_randomPausePrevState);
		_lastPauseFinishedTime = Time.time;
		stationary = false;
	}

	/// <summary>
	/// The center is the transform plus the box collider offset. In circle mode that offset is
	/// zero, and during the ball effect it is HitBox2Offset.
	/// </summary>
	public Vector2 EnemyCenter(){
		return (Vector2)_cacheEnemyTransform.position + _EnemyCollider.offset;
	}

	public float EnemyCenterX(){
		return _cacheEnemyTransform.position.x + _EnemyCollider.offset.x;
	}

	public float EnemyCenterY(){
		return _cacheEnemyTransform.position.y + _EnemyCollider.offset.y;
	}

	/// <summary>
	/// The Int edge helpers truncate toward zero, which gives the cell index for non-negative
	/// positions.
	/// </summary>
	int EnemyColliderIntLeft(){
		return (int)(_cacheEnemyTransform.position.x + _offsetLeftCollider);
	}

	int EnemyColliderIntRight(){
		return (int)(_cacheEnemyTransform.position.x + _offsetRightCollider);
	}

	int EnemyColliderIntTop(){
		return (int)(_cacheEnemyTransform.position.y + _offsetTopCollider);
	}

	int EnemyColliderIntBottom(){
		return (int)(_cacheEnemyTransform.position.y + _offsetBottomCollider);
	}

	float EnemyColliderFloatTop(){
		return _cacheEnemyTransform.position.y + _offsetTopCollider;
	}
	
	float EnemyColliderFloatBottom(){
		return _cacheEnemyTransform.position.y + _offsetBottomCollider;
	}

	float EnemyColliderFloatLeft(){
		return _cacheEnemyTransform.position.x + _offsetLeftCollider;
	}
	
	float EnemyColliderFloatRight(){
		return _cacheEnemyTransform.position.x + _offsetRightCollider;
	}

	/// <summary>
	/// A box covers every cell between its truncated edges. For example, x from 2.3 to 3.1 and y
	/// from 5.0 to 5.6 covers cells (2,5) and (3,5). A circle counts only its center row at the
	/// cells of its left and right extremes.
	/// </summary>
	public bool IsEnemyInBlock(int x, int y){
		bool inBlock = false;

		if(colliderShapeBox){
			int left = EnemyColliderIntLeft();
			int right = EnemyColliderIntRight();
			int bottom = EnemyColliderIntBottom();
			int top = 	EnemyColliderIntTop();
			inBlock = right >= x && left <= x && bottom <= y && top >= y;
		}
		else{
			int cY = (int)EnemyCenter().y;
			int left = EnemyColliderIntLeft();
			int right = EnemyColliderIntRight();
			inBlock = ((cY == y) && ((left == x) || (right == x)));
		}

		return inBlock;
	}
	
	/// <summary>
	/// Tests the hitbox circle (radius HitBoxSize.y less 0.04) against the unit cell centered on
	/// rectCenter. Too far on either axis fails, within half a cell on either axis passes, and
	/// otherwise the nearest corner decides. For example, radius 0.3 and a distance of (0.7,0.7)
	/// give a corner gap of 0.2 on each axis, and 0.08 &lt;= 0.09, so the circle touches.
	/// </summary>
	private bool CircleInsertectRect(Vector2 circleCenter, Vector2 rectCenter){
		Vector2 circleDistance = new Vector2();
		circleDistance.x = Mathf.Abs(circleCenter.x - rectCenter.x);
		circleDistance.y = Mathf.Abs(circleCenter.y - rectCenter.y);
		
		float radius = _enemyData.HitBoxSize.y - .04f;
		
		if (circleDistance.x > (0.5f + radius)){ return false; }
		if (circleDistance.y > (0.5f + radius)){ return false; }
			
		if (circleDistance.x <= (0.5f)) { return true; } 
		if (circleDistance.y <= (0.5f)) { return true; } 
				
		return Mathf.Pow((circleDistance.x - 0.5f),2) + Mathf.Pow((circleDistance.y - 0.5f), 2) <= Mathf.Pow(radius, 2);
	}
	
	/// <summary>
	/// Per-frame work outside physics: ambient and movement sounds, the cells marked under
	/// block-living enemies, damage to hanging enemies whose support is gone, and the JAXER motion,
	/// which moves the transform directly.
	/// </summary>
	void Update(){
		// Does nothing while time is stopped.
		if(Time.timeScale == 0){
			return;
		}

		Vector2 myCenter = EnemyCenter();
		int myCenterX = (int)myCenter.x;
		int myCenterY = (int)myCenter.y;

		// The first gap is rolled once, and each play schedules the next after the clip length
		// plus a new gap. For example, a 2 s clip with a 3 to 6 s gap plays again 5 to 8 s later.
		// The volume follows the player's distance while the clip plays.
		if(TheSoundAmbient.clip != null){
			if(nextSound == 0){
				nextSound = Time.time + UnityEngine.Random.Range(_enemyData.soundAmbientGapMin, _enemyData.soundAmbientGapMax);
			}
			
			if(Time.time >= nextSound && !TheSoundAmbient.isPlaying){
				PlayEnemySound(TheSoundAmbient, _enemyData.soundAmbientMaxVol, _enemyData.soundAmbientMaxDist);
				nextSound = Time.time + TheSoundAmbient.clip.length + UnityEngine.Random.Range(_enemyData.soundAmbientGapMin, _enemyData.soundAmbientGapMax);
			}

			if(TheSoundAmbient.isPlaying){
				TheSoundAmbient.volume = GetVol(_enemyData.soundAmbientMaxVol, _enemyData.soundAmbientMaxDist);
			}
		}
		
		// These types use event 0 as a movement sound. It plays while the body moves and is on
		// blocks, grounded or in state 3, and it stops when they are not; KATOR is left out while
		// in state 3.
		if(_enemyData.type == 16
		   || _enemyData.type == 28
		   || _enemyData.type == 30
		   || _enemyData.type == ENEMY_TYPE.BASTOID
		   || _enemyData.type == ENEMY_TYPE.BASTOID_CRYSTAL
		   || _enemyData.type == 33
		   || _enemyData.type == 5
		   || _enemyData.type == ENEMY_TYPE.SKRIMMER
		   || _enemyData.type == 13
		   || (_enemyData.type == ENEMY_TYPE.KATOR && _currState != 3)
		   || _enemyData.type == 11
		   || _enemyData.type == 17
		   || _enemyData.type == 26
		   || _enemyData.type == 27
		   || _enemyData.type == 7
		   || _enemyData.type == 18
		   || _enemyData.type == 0
		   || _enemyData.type == 2
		   || _enemyData.type == 14
		   || _enemyData.type == 12
		   || _enemyData.type == 9
		   || _enemyData.type == ENEMY_TYPE.WING
		   || _enemyData.type == 35
		   || _enemyData.type == 36
		   || _enemyData.type == 37
		   ){
			if((_theBodyRB.velocity != Vector2.zero) && (_enemyData.OnBlocks != 0 || Grounded() || _currState == 3)){
				if(!TheSoundEvent0.isPlaying){
					PlayEnemySound(TheSoundEvent0, _enemyData.soundEvent0MaxVol, _enemyData.soundEvent0MaxDist);
				}
				else{
					TheSoundEvent0.volume = GetVol(_enemyData.soundEvent0MaxVol, _enemyData.soundEvent0MaxDist);
				}
			}
			else{
				if(TheSoundEvent0.isPlaying){
					TheSoundEvent0.Stop();
				}
			}
		}
		
		// PHANTUS keeps its looping state-3 sound level tracking the player's distance.
		if(_enemyData.FamilyType == ENEMY_FAMILY.PHANTUS){
			if(_currState == 3 && TheSoundEvent1.isPlaying){
				TheSoundEvent1.volume = GetVol(_enemyData.soundEvent1MaxVol, _enemyData.soundEvent1MaxDist);
			}
		}
		
		//Special Case, for bastids, if blam sound is playing keep updatng volume.
		if(_enemyData.FamilyType == ENEMY_FAMILY.BASTOID && _specialEffectType != -1 && TheSoundEvent1.isPlaying){
			TheSoundEvent1.volume = GetVol(_enemyData.soundEvent1MaxVol, _enemyData.soundEvent1MaxDist);
		}
		
		//remove blocks previously occupied
		if(_enemyData.OnBlocks != 0){
			// The previous frame's marks are cleared before the new cells are worked out, so no
			// cell stays marked after the enemy leaves it.
			for(int i=0; i<4; i++){
				if(colliderOverBlocks[i].X != -1){
					Globals.Blocks.SetProhibitMining(colliderOverBlocks[i].X, colliderOverBlocks[i].Y, false, stationary, EnemySlotNo, _enemyData.OnBlocksProhibitMining);
				}
			}
			
			// Entry 0 is always the center cell. At most one vertical, one horizontal and one
			// diagonal neighbour follow, so four entries are enough. The 0.04 margins stop an edge
			// that sits on a boundary from counting the next cell.
			colliderOverBlocks[0].X = myCenterX;
			colliderOverBlocks[0].Y = myCenterY;
			int numB = 1;

			bool insertTop = false;
			bool insertBottom = false;
			if(EnemyColliderFloatTop()-.04f > myCenterY+1){
				colliderOverBlocks[numB].X = myCenterX;
				colliderOverBlocks[numB++].Y = myCenterY+1;
				insertTop = true;
			}
			else if(EnemyColliderFloatBottom()+.04f < myCenterY){
				colliderOverBlocks[numB].X = myCenterX;
				colliderOverBlocks[numB++].Y = myCenterY-1;
				insertBottom = true;
			}

			if(EnemyColliderFloatRight()-.04f > myCenterX+1){
				colliderOverBlocks[numB].X = myCenterX+1;
				colliderOverBlocks[numB++].Y = myCenterY;

				// A diagonal cell is added only when the hitbox circle actually reaches into it.
				if(insertTop && CircleInsertectRect(myCenter, new Vector2(myCenterX+1+.5f, myCenterY+1+.5f))){
					colliderOverBlocks[numB].X = myCenterX+1;
					colliderOverBlocks[numB++].Y = myCenterY+1;
				}
				if(insertBottom && CircleInsertectRect(myCenter, new Vector2(myCenterX+1+.5f, myCenterY-1+.5f))){
					colliderOverBlocks[numB].X = myCenterX+1;
					colliderOverBlocks[numB++].Y = myCenterY-1;
				}
			}
			else if(EnemyColliderFloatLeft()+.04f < myCenterX){
				colliderOverBlocks[numB].X = myCenterX-1;
				colliderOverBlocks[numB++].Y = myCenterY;

				if(insertTop && CircleInsertectRect(myCenter, new Vector2(myCenterX-1+.5f, myCenterY+1+.5f))){
					colliderOverBlocks[numB].X = myCenterX-1;
					colliderOverBlocks[numB++].Y = myCenterY+1;
				}
				if(insertBottom && CircleInsertectRect(myCenter, new Vector2(myCenterX-1+.5f, myCenterY-1+.5f))){
					colliderOverBlocks[numB].X = myCenterX-1;
					colliderOverBlocks[numB++].Y = myCenterY-1;
				}
			}
			
			// Entries below numB are marked. If one of them is not visible, the block under the
			// enemy is gone: the cell is kept for the drop, DamageEnemy is called with -1 and the
			// BLOCK_KILLED reason, and the loop stops. Later entries and cells outside the level
			// are reset.
			for(int i=0; i<4; i++){
				if(Globals.Blocks.IsWithinLevel(colliderOverBlocks[i].X, colliderOverBlocks[i].Y)){
					if(i < numB){
						Globals.Blocks.SetProhibitMining(colliderOverBlocks[i].X, colliderOverBlocks[i].Y, true, stationary, EnemySlotNo, _enemyData.OnBlocksProhibitMining);
						
						if(!Globals.Blocks.IsVisible(colliderOverBlocks[i].X, colliderOverBlocks[i].Y)){
							crawlBlockKilledOn = colliderOverBlocks[i];
							Globals.EnemyController.DamageEnemy(EnemySlotNo, -1, false, true, true, 0, (int)ENEMY_TAKE_DAMAGE_REASON.BLOCK_KILLED);
							break;
						}
					}
					else{
						colliderOverBlocks[i].Reset();
					}
				}
				else{
					colliderOverBlocks[i].Reset();
				}
			}
		}
		
		// When the cell above the center of a hanging enemy is no longer visible, DamageEnemy is
		// called with -1 and the HANGING_BLOCK_REMOVED reason.
		if( _enemyData.StaticHanging || (_enemyData.type == ENEMY_TYPE.BAGICE && bagiceStaticHanging)){
			if(!Globals.Blocks.IsVisible(myCenterX, myCenterY+1)){
				Globals.EnemyController.DamageEnemy(EnemySlotNo, -1, false, true, true, 0, (int)ENEMY_TAKE_DAMAGE_REASON.HANGING_BLOCK_REMOVED);
			}
		}
		
		// While the spawner status is 0, the enemy drifts toward random points in a small triangle
		// above its hide start, taking one second per leg. Otherwise it sinks for up to 0.5 s,
		// lerps to the spawner's end point at 1.5 per second (two thirds of a second) and burrows
		// at 0.5 per second (two seconds). After that the spawner is reset, its direction is
		// swapped and the sprite is flipped to match.
		if(_enemyData.type == ENEMY_TYPE.JAXER){
			if(jaxerSpawner.GetJaxerStatus() == 0){
				if(jaxerHideLerp >= 1){
					jaxerHideLerp = 0;
					jaxerHideBobNext = UnityEngine.Random.insideUnitCircle;
					jaxerHideLerpFrom = TheBody.transform.position;
					jaxerHideLerpTo = Utils.GetRandomPointInTriangle(new Vector2(jaxerHideStartPos.x-.25f, jaxerHideStartPos.y), new Vector2(jaxerHideStartPos.x, jaxerHideStartPos.y+.5f), new Vector2(jaxerHideStartPos.x+.25f, jaxerHideStartPos.y));
				}
				TheBody.transform.position = Vector2.Lerp(jaxerHideLerpFrom, jaxerHideLerpTo, jaxerHideLerp);
				jaxerHideLerp += Time.deltaTime;
			}
			else{
				jaxerHideLerp = 1;

				if(jaxerShootDealyEnd == -1){
					jaxerShootDealyEnd = Time.time + UnityEngine.Random.Range(0f, .5f);
				}

				if(Time.time < jaxerShootDealyEnd){
					TheBody.transform.position = new Vector2(TheBody.transform.position.x, TheBody.transform.position.y - Time.deltaTime);
				}
				else{
					if(jaxerShootLerp == -1){
						jaxerShootLerp = 0;
						jaxerShootStartPos = TheBody.transform.position;
						// The target sits 0.2 or 0.8 into the end cell, depending on the spawner's
						// direction.
						jaxerShootEndPos = jaxerSpawner.GetJaxerEndPoint() + new Vector2(.5f, (jaxerSpawner.GetJaxerDir() == 1 ? .2f : .8f));
						DisplayHealthBarIfNeeded();
						PlayEnemySound(TheSoundEvent0, _enemyData.soundEvent0MaxVol, _enemyData.soundEvent0MaxDist);
					}

					if(jaxerBurrowLerp == -1){
						TheBody.transform.position = Vector2.Lerp(jaxerShootStartPos, jaxerShootEndPos, jaxerShootLerp);
						jaxerShootLerp += Time.deltaTime * 1.5f;

						if(jaxerShootLerp >= 1){
							jaxerBurrowLerp = 0;
							jaxerBurrowStartPos = TheBody.transform.position;
							jaxerBurrowEndPos = jaxerSpawner.GetJaxerEndPoint() + new Vector2(.5f, .5f);
							// While the status is 2 during the burrow, TakeDamage divides incoming
							// damage by 20.
							jaxerSpawner.SetStatus(2);
						}
					}
					else{
						TheBody.transform.position = Vector2.Lerp(jaxerBurrowStartPos, jaxerBurrowEndPos, jaxerBurrowLerp);
						jaxerBurrowLerp += Time.deltaTime * .5f;
						if(jaxerBurrowLerp >= 1){
							jaxerSpawner.SetStatus(0);
							jaxerSpawner.SwapDir();
							TheBody.transform.localScale = new Vector3(1, jaxerSpawner.GetJaxerDir(), 1);
							jaxerHideStartPos = jaxerSpawner.GetJaxerStartPoint() + new Vector2(.5f, .5f);
							jaxerShootDealyEnd = -1;
							jaxerShootLerp = -1;
							jaxerBurrowLerp = -1;
							HealthBar.SetActive(false);
						}
					}

				}
			}
		}
	}
	
	/// <summary>
	/// vx and vy start as the body's current velocity, and the state branches overwrite them. The
	/// final write at the bottom applies only to non-static enemies, and an early return leaves the
	/// body's velocity untouched.
	/// </summary>
	void FixedUpdate(){
		bool pausedBlock = false;
		bool webbedBlocked = false;
		
		//cached ONCE, for performance, no other vars may change before this
		cachedEnemyCenter = EnemyCenter();
		cachedEnemyCenterIntX = (int)cachedEnemyCenter.x;
		cachedEnemyCenterIntY = (int)cachedEnemyCenter.y;
		cachedEnemyColliderIntLeft = EnemyColliderIntLeft();
		cachedEnemyColliderIntRight = EnemyColliderIntRight();
		cachedEnemyColliderIntBottom = EnemyColliderIntBottom();
		cachedEnemyColliderIntTop = EnemyColliderIntTop();
		cachedEnemyColliderFloatBottom = EnemyColliderFloatBottom();
		cachePlayerBody = _cachePlayerTransform.position;
		
		Vector2 originalVelocity = _theBodyRB.velocity;
		float vx = originalVelocity.x;
		float vy = originalVelocity.y;
		
		// Liquid damage comes at most once a second. If it kills the enemy, the rest of the step
		// is skipped.
		if(_enemyData.liquidDamgeTaken != 0 && InLiquid && Time.time - lastLiquidDamageTime >= 1f){
			if(Globals.EnemyController.DamageEnemy(EnemySlotNo, _enemyData.liquidDamgeTaken, true, true, true, 0, (int)ENEMY_TAKE_DAMAGE_REASON.LIQUID)){
				//the enemy is dead, when we return, all subsequent FixedUpdates will remove the enemy from the scene
				return;
			}
			else{
				lastLiquidDamageTime = Time.time;
			}
		}
		
		// While paused, the step returns before any movement. The pause ends early after damage,
		// or for a ground enemy that is not fully supported when FixedUpdateCanMoveFromBlock
		// allows it. The dev console freeze holds the pause regardless of its time.
		if(_randomPause != 0 || Globals.EnemyController.DEVCONSOLE_EnemiesFreeze){
			bool doPause = false;
			if(_enemyData.OnBlocks == 0 && !FixedUpdateFullyOnBlock() && FixedUpdateCanMoveFromBlock()){
				doPause = true;
			}

			if(damagedOnPauseChk){
				doPause = true;
			}

			if(Time.time - _randomPauseStartTime < _randomPause && !doPause || Globals.EnemyController.DEVCONSOLE_EnemiesFreeze){
				return; //ignore any physics logic for this frame
			}				
			else{
				ResetPause();
				pausedBlock = true;
			}
		}

		//since we just finished paused, or we have been pushed around, reset
		if(damagedOnPauseChk & pausedBlock){
			_currStartPoint = cachedEnemyCenter;
            if ((int)_cachePlayerTransform.position.y == (int)cachedEnemyCenterIntY){
                _currMoveDir = _cachePlayerTransform.position.x < EnemyCenterX() ? -1 : 1;
            }
            else{
                _currMoveDir = _cachePlayerTransform.position.x < EnemyCenterX() ? 1 : -1;
            }
			_currMoveDist = UnityEngine.Random.Range(3f, 15f);
			_currSpeed = _enemyData.StateSpeedMax[_currState];
		}

		damagedOnPauseChk = false;

		// Recorded for the hole check, which ignores holes right after a fall.
		if(vy < 0){
			_lastFallingTime = Time.time;
		}

		// Attacks are off while the player stands in a puzzle area, except on the world-0 terrator
		// level.
		if(!Globals.Blocks.IsPuzzleArea(Globals.PlayerController.PlayerInfo.CurrBlockX, Globals.PlayerController.PlayerInfo.CurrBlockY) || (Globals.DataStoreGeneral.CurrWorldID == 0 && Globals.DataStoreGeneral.IsTerratorLevel)){
			switch(_enemyData.FamilyType){
			case ENEMY_FAMILY.OVALINE:
				FixedUpdateAttack_Ovaline();
				break;
			case ENEMY_FAMILY.CREEBLE:
				FixedUpdateAttack_Creeble();
				break;
			case ENEMY_FAMILY.ARROG:
				FixedUpdateAttack_Arrog(originalVelocity, pausedBlock);
				break;
			case ENEMY_FAMILY.DAMIDON:
				FixedUpdateAttack_Damidon();
				break;
			case ENEMY_FAMILY.DRAKER:
				FixedUpdateAttack_Draker(originalVelocity);
				break;
			case ENEMY_FAMILY.HATTER:
				FixedUpdateAttack_Hatter();
				break;
			case ENEMY_FAMILY.WALLSTAR:
				webbedBlocked = FixedUpdateAttack_Wallstar();
				break;
			case ENEMY_FAMILY.BAGICE:
				FixedUpdateAttack_Bagice(originalVelocity);
				break;
			case ENEMY_FAMILY.NIBBLER:
 				FixedUpdateAttack_Nibbler();
				break;
			case ENEMY_FAMILY.INIT :
 				FixedUpdateAttack_Init();
				break;
			case ENEMY_FAMILY.PHANTUS:
				FixedUpdateAttack_Phantus();
				break;
			case ENEMY_FAMILY.STINGER:
				FixedUpdateAttack_Stinger();
				break;
			case ENEMY_FAMILY.VOLAVI:
				FixedUpdateAttack_Volavi();
				break;
			case ENEMY_FAMILY.OYSE:
				FixedUpdateAttack_Oyse();
				break;
			}
		}

		//Set up for special events like breaking off and attacking player
		int attackCollision;

		// The leading column is the right edge when moving right and the left edge otherwise. The
		// in-air test below looks for floor under it.
		if(_currMoveDir == 1){
			attackCollision = cachedEnemyColliderIntRight;
		}
		else{
			attackCollision = cachedEnemyColliderIntLeft;
		}

		// Any step in the attack zone may try a special effect. StartSpecialEffect itself limits
		// this to one effect at a time and to at least a second after lastSpecialEffectTime.
		if(!leaping && _inPlayerAttackZone){
			StartSpecialEffect(cachedEnemyCenter.x, cachedEnemyCenter.y, true, false);
		}
		
		//State switching
		switch(_currState){
		// When an effect ended without switching to walk, the idle state moves to state 1 with a
		// new short leg.
		case 0:
			if(_specialEffectFinishTime != -1){
				ChangeEnemyState(1);
				GetNewMovement();
				_timeSinceObviousMove = Time.time;
				_specialEffectFinishTime = -1;
			}
			break;
		// States 1, 2 and 13 share this walking logic. The local leaping marks a jump chosen in
		// this step, while this.leaping marks the force phase of a gap leap.
		case 1:
		case 2:
		case 13:
			//MOVE
			bool startLogic = false;

			bool getNewMovement = false;
			bool doPause = false;
			bool leaping = false;
			
			//constantly checked
			if(!this.leaping){
				// Past the leg's length: in the air the leg is stretched by the enemy's width, and
				// on the ground the effect ends and a new leg is chosen.
				if((Mathf.Abs(_currStartPoint.x - cachedEnemyCenter.x) > _currMoveDist)){
					if(!Globals.Blocks.IsVisible(attackCollision, cachedEnemyCenterIntY-1)){ //if in air
						_currMoveDist += _enemyData.SizeX;
					}
					else{
						StopSpecialEffect(false, true);
						
						getNewMovement = true;
					} 
				}
				
				//Changing direction
				if(vx == 0 && vy == 0 && !_firstFrame && !pausedBlock){
					// The body had no velocity at all, and this is neither the first step nor the
					// step that ended a pause.
					int prevSpecialEffect = _specialEffectType;
					StopSpecialEffect(false, false);
					
					// A spin that stopped here has set its own 0.3 s pause, so the step ends
					// without writing velocity.
					if(prevSpecialEffect == 1 && _specialEffectType == -1){
						return;
					}
					
					if(Time.time - _timeSinceObviousMove > 1){
						if(_enemyData.StateCan[4] && !FixedUpdateBlocksAbove()){
							if(UnityEngine.Random.Range(0, 2) == 0 || GetLockedOntoPlayer()){
								// A repeat jump from within 0.1 of the last jump's x must wait
								// more than two seconds.
								if((Mathf.Abs(_lastJumpXPos - cachedEnemyCenter.x) >= .1f) || (Time.time - _lastJumpTime > 2)){
									leaping = true;
									getNewMovement = false;
									// The jump is just this upward speed, which is applied with
									// the velocity write at the end of the step.
									vy = UnityEngine.Random.Range(_enemyData.StateSpeedMin[4], _enemyData.StateSpeedMax[4]);
									_lastJumpXPos = cachedEnemyCenter.x;
									_lastJumpTime = Time.time;
									startLogic = true;
									_timeSinceObviousMove = Time.time;
								}
							}
						}
						
						// Without a jump, a free enemy turns round with a new leg of 3 to 15
						// units. A locked enemy may drop its lock, and always does for BASTOID,
						// PULMUO and WING; those types also get _timeSinceObviousMove of -1, so
						// their next stop qualifies at once.
						if(!leaping){
							if(!GetLockedOntoPlayer()){
								_currStartPoint = cachedEnemyCenter;
								_currMoveDist = UnityEngine.Random.Range(3f, 15f);
								_currMoveDir *= -1;
								_currSpeed = UnityEngine.Random.Range(_enemyData.StateSpeedMin[_currState], _enemyData.StateSpeedMax[_currState]);
								getNewMovement = false;
								startLogic = true;
								_timeSinceObviousMove = Time.time;
							}
							
							//follow player logic
							if(GetLockedOntoPlayer()){
								if(UnityEngine.Random.Range(0, 2) == 0 || _enemyData.FamilyType == ENEMY_FAMILY.BASTOID || _enemyData.type == ENEMY_TYPE.PULMUO || _enemyData.type == ENEMY_TYPE.WING){
									_lockedOntoPlayer = false; //Can have a second chance
								}
								
								if(_enemyData.FamilyType == ENEMY_FAMILY.BASTOID || _enemyData.type == ENEMY_TYPE.PULMUO || _enemyData.type == ENEMY_TYPE.WING){
									startLogic = false;
									_timeSinceObviousMove = -1;
								}
							}
						}
					}
				}
				
				//Follow player logic
				if(_inPlayerAttractionZone && (_specialEffectType == -1) && (vy==0) && !GetLockedOntoPlayer() && RandomChancePerSecond(RANDOM_TIMED_CHANCE_TYPES.LOCK_ONTO_PLAYER, 2)){
					_lockedOntoPlayer = true;
					if(GetLockedOntoPlayer()){
						getNewMovement = true;
					}
				}
				
				// Locking and unlocking share the LOCK_ONTO_PLAYER timer. Locking has a 1 in 3
				// chance per second inside the attraction zone, unlocking a 1 in 7 chance, and
				// when the lock roll ran in this step the unlock roll has to wait a second.
				if(RandomChancePerSecond(RANDOM_TIMED_CHANCE_TYPES.LOCK_ONTO_PLAYER, 6)){
					_lockedOntoPlayer = false;
				}
				
				// While locked on, the direction points at the player once the x gap is more than
				// 0.1. With more than one unit of height between them, the tolerance grows to a
				// random 1 to 7, so the enemy homes in less tightly.
				if(GetLockedOntoPlayer() && !leaping && (_specialEffectType == -1)){
					float xDist = cachedEnemyCenter.x - cachePlayerBody.x;
					float yDist = cachedEnemyCenter.y - cachePlayerBody.y;
					
					float xAccuracy = HEALTH_BAR_OFFSET_Y;
					
					if(Mathf.Abs(yDist) > 1f){
						xAccuracy = UnityEngine.Random.Range(1f, 7f);
						startLogic = true;
					}
					
					if(xDist < -xAccuracy){
						_currMoveDir = 1;
					}
					else if(xDist > xAccuracy){
						_currMoveDir = -1;
					}
				}
				if(getNewMovement){
					GetNewMovement();
					startLogic = true;
				}
				
				//don't cross cliff unless necessary.
				if(_specialEffectType == -1){
					if(suppressEdgeBlockStartTime == 0 || (Time.time - suppressEdgeBlockStartTime) > 2){
						if(!Globals.Blocks.IsOnScreen(cachedEnemyCenter, 1) && Grounded()){//Off screen, just examine floor, as having no line of sight would loop endlessly.
							if(((_currMoveDir == -1 && (!Globals.Blocks.IsVisible(EnemyColliderIntLeft(), cachedEnemyCenterIntY) && !Globals.Blocks.IsVisible(EnemyColliderIntLeft(), cachedEnemyCenterIntY-1))))
							   || ((_currMoveDir == 1 && (!Globals.Blocks.IsVisible(EnemyColliderIntRight(), cachedEnemyCenterIntY) && !Globals.Blocks.IsVisible(EnemyColliderIntRight(), cachedEnemyCenterIntY-1))))){
								
								if(UnityEngine.Random.Range(0, 10) == 0){
									suppressEdgeBlockStartTime = Time.time;
								}
								else if(UnityEngine.Random.Range(0, 2) == 0){
									_randomPausePrevState = DataStoreEnemy.ENEMY_STATE.WALK;
									ChangeEnemyState(DataStoreEnemy.ENEMY_STATE.STAY);
									_randomPause = UnityEngine.Random.Range(1f, 3f);
									_randomPauseStartTime = Time.time;
								}
								else{
									_currStartPoint = cachedEnemyCenter;
									_currMoveDist = UnityEngine.Random.Range(3f, 15f);
									_currMoveDir *= -1;
									_currSpeed = UnityEngine.Random.Range(_enemyData.StateSpeedMin[_currState], _enemyData.StateSpeedMax[_currState]);
									vx = _currSpeed * _currMoveDir;
									_timeSinceObviousMove = Time.time;
									getNewMovement = false;
									_lockedOntoPlayer = false;
								}
							}
						}
					}
				}
			} //end physics logic to be ignored
			
			//velocity for direction
			vx = _currSpeed*_currMoveDir;
			
			// attemptLeap53 holds whether TryLeap sees a one-cell gap ahead. A grounded enemy at
			// such a gap leaps with a 1 in 2 chance per second, pushed by (250 times the
			// direction, 70) and given two more units of leg. A width-2 enemy that does not leap
			// pauses instead.
			bool attemptLeap53 = true;
			if(_enemyData.StateCan[4] && _randomPause == 0){
				attemptLeap53 = TryLeap();
				if(Grounded() && attemptLeap53 && (_startedLeap == -1)){
					if(RandomChancePerSecond(RANDOM_TIMED_CHANCE_TYPES.LEAP, 1)){
						vy = 0;
						vx = 0;
						_theBodyRB.AddForce(new Vector2(250*_currMoveDir, 70));
						_startedLeap = Time.time;
						
						_currMoveDist += 2;
						this.leaping = true;
					}
					else if(_enemyData.SizeX == 2){
						_randomPausePrevState = DataStoreEnemy.ENEMY_STATE.WALK;
						ChangeEnemyState(DataStoreEnemy.ENEMY_STATE.STAY);
						_randomPause = UnityEngine.Random.Range(1f, 3f);
						_randomPauseStartTime = Time.time;
						StopSpecialEffect(false, false);
					}
				}
				
				// For 0.35 s after a leap starts, the force keeps being added each step (180 or
				// 200 by width) with the velocity zeroed; after that the leap ends.
				if(_startedLeap != -1){
					if(Time.time - _startedLeap < .35f){
						vy = 0;
						vx = 0;
						_theBodyRB.AddForce(new Vector2(((_enemyData.SizeX == 1) ? 180 : 200)*_currMoveDir, 70));
						this.leaping = true;
					}
					else{
						_startedLeap = -1;
						this.leaping = false;
					}
				}
			}

			// A wide enemy meeting a one-cell hole it does not leap over reacts. Soon after a
			// clear move, or on a coin flip, it pauses for one to eight seconds; otherwise, and
			// always right after a pause or a fall, it turns round.
			if(!this.leaping && _specialEffectType == -1 && _randomPause == 0){
				//Holes
				if(!_enemyData.StateCan[4] || !attemptLeap53){
					if((_enemyData.SizeX > 1) && HoleTooSmall()){
						if(!pausedBlock && (Time.time - _lastFallingTime > HEALTH_BAR_OFFSET_Y)){
							if((UnityEngine.Random.Range(0, 2) == 0) || (Time.time - _timeSinceObviousMove < 3)){
								vx = 0;
								_randomPausePrevState = _currState;
								ChangeEnemyState(DataStoreEnemy.ENEMY_STATE.STAY);
								_randomPause = UnityEngine.Random.Range(1f, 8f);
								_randomPauseStartTime = Time.time;
							}
							else{
								_currStartPoint = cachedEnemyCenter;
								_currMoveDist = UnityEngine.Random.Range(3f, 15f);
								_currMoveDir *= -1;
								_currSpeed = UnityEngine.Random.Range(_enemyData.StateSpeedMin[_currState], _enemyData.StateSpeedMax[_currState]);
								vx = _currSpeed * _currMoveDir;
								_timeSinceObviousMove = Time.time;
								getNewMovement = false;
								_lockedOntoPlayer = false;
							}
						}
						else{
							_currStartPoint = cachedEnemyCenter;
							_currMoveDist = UnityEngine.Random.Range(3f, 15f);
							_currMoveDir *= -1;
							_currSpeed = UnityEngine.Random.Range(_enemyData.StateSpeedMin[_currState], _enemyData.StateSpeedMax[_currState]);
							vx = _currSpeed * _currMoveDir;
							_timeSinceObviousMove = Time.time;
							getNewMovement = false;
							_lockedOntoPlayer = false;
						}
						
						StopSpecialEffect(false, false);
					}
				}
			}
				
			//pause if done an open jump or jump
			if(_enemyData.StateCan[0] && !_enemyData.DontIdle && _randomPause == 0 && (Time.time - _lastPauseFinishedTime) > 1f){
				if(startLogic && !GetLockedOntoPlayer() && _startedLeap == -1 && (Time.time - bornTime > 1) && vy==0 && FixedUpdateFullyOnBlock() && RandomChancePerSecond(RANDOM_TIMED_CHANCE_TYPES.PAUSE, 2)){ //MUST BE A STARTLOGIC IN TO BE ABLE TO PAUSE
					_randomPausePrevState = _currState;
					_randomPause = UnityEngine.Random.Range(1f, 3f);
					_randomPauseStartTime = Time.time;
				}
			}
			break;
		// State 5 moves in 2D over blocks. A side check triggers when the collider edge is within
		// 0.1 of a cell boundary and IsOnBlockAllowed is nonzero for the cell beyond it. The new
		// angle points away from that side: nearly along the wall when the cells on both sides of
		// the center pass, and a corner angle when the neighbouring side is being avoided too.
		case 5:
			//edge, left
			if(EnemyColliderFloatLeft()%1 < HEALTH_BAR_OFFSET_Y){
				// For example, a left edge at 4.05 gives 0.05, so the cell left of cell 4 is
				// checked. Angles from 0 to 90 and from 270 to 360 all have positive x, so the
				// enemy heads right.
				if(crawlAvoidingEdgeL == 0){
					crawlAvoidingEdgeL = Globals.Blocks.IsOnBlockAllowed(cachedEnemyColliderIntLeft-1, cachedEnemyCenterIntY, _enemyData.OnBlocks);
					if(crawlAvoidingEdgeL != 0){
						crawlSpeedHorizontal = UnityEngine.Random.Range(_enemyData.StateSpeedMin[_currState], _enemyData.StateSpeedMax[_currState]);
						crawlSpeedVertical = UnityEngine.Random.Range(_enemyData.StateSpeedMin[_currState], _enemyData.StateSpeedMax[_currState]);
						
						float newAngle;
						if((Globals.Blocks.IsOnBlockAllowed(cachedEnemyCenterIntX-1, cachedEnemyCenterIntY, _enemyData.OnBlocks) != 0) && (Globals.Blocks.IsOnBlockAllowed(cachedEnemyCenterIntX+1, cachedEnemyCenterIntY, _enemyData.OnBlocks) != 0)){
							newAngle = (UnityEngine.Random.Range(0, 2) == 0 ? UnityEngine.Random.Range(70f, 90f) : UnityEngine.Random.Range(270f, 290f));
							crawlDur = UnityEngine.Random.Range(1f, 4f);
						}
						else{
							newAngle = UnityEngine.Random.Range(0, 2) == 0 ? UnityEngine.Random.Range(0f, 90f) : UnityEngine.Random.Range(270f, 360f);
							crawlDur = UnityEngine.Random.Range(0.5f, 4f);
						}
						
						if(crawlAvoidingEdgeB != 0){
							newAngle = UnityEngine.Random.Range(30f, 60f);
							crawlDur = UnityEngine.Random.Range(.5f, 4);
						}
						
						if(crawlAvoidingEdgeT != 0){
							newAngle = UnityEngine.Random.Range(300f, 330f);
							crawlDur = UnityEngine.Random.Range(.5f, 4);
						}
						
						// GetDirFromAngle maps 0 degrees to +x and 90 degrees to +y.
						crawlDir = GetDirFromAngle(newAngle);
						
						// The new velocity is blended in from the current vertical speed, with
						// horizontal speed starting at 0.
						crawlVelLerp = 0;
						crawlStartVel.Set(0, vy);
						crawlStartRot = TheEnemySprite.transform.rotation.eulerAngles.z;
					}
				}
			}
			else{
				crawlAvoidingEdgeL = 0;
			}
			
			//edge, right
			if(EnemyColliderFloatRight()%1 > .9f){
				if(crawlAvoidingEdgeR == 0){
					crawlAvoidingEdgeR = Globals.Blocks.IsOnBlockAllowed(cachedEnemyColliderIntRight+1, cachedEnemyCenterIntY, _enemyData.OnBlocks);
					if(crawlAvoidingEdgeR != 0){
						crawlSpeedHorizontal = UnityEngine.Random.Range(_enemyData.StateSpeedMin[_currState], _enemyData.StateSpeedMax[_currState]);
						crawlSpeedVertical = UnityEngine.Random.Range(_enemyData.StateSpeedMin[_currState], _enemyData.StateSpeedMax[_currState]);
						
						float newAngle;
						if((Globals.Blocks.IsOnBlockAllowed(cachedEnemyCenterIntX-1, cachedEnemyCenterIntY, _enemyData.OnBlocks) != 0) && (Globals.Blocks.IsOnBlockAllowed(cachedEnemyCenterIntX+1, cachedEnemyCenterIntY, _enemyData.OnBlocks) != 0)){
							newAngle = (UnityEngine.Random.Range(0, 2) == 0 ? UnityEngine.Random.Range(90f, 110f) : UnityEngine.Random.Range(250f, 270f));
							crawlDur = UnityEngine.Random.Range(1f, 4f);
						}
						else{
							newAngle = UnityEngine.Random.Range(90f, 270f);
							crawlDur = UnityEngine.Random.Range(0.5f, 4f);
						}
						
						if(crawlAvoidingEdgeB != 0){
							newAngle = UnityEngine.Random.Range(120f, 150f);
							crawlDur = UnityEngine.Random.Range(.5f, 4);
						}
						
						if(crawlAvoidingEdgeT != 0){
							newAngle = UnityEngine.Random.Range(210f, 240f);
							crawlDur = UnityEngine.Random.Range(.5f, 4);
						}
						
						crawlDir = GetDirFromAngle(newAngle);
						
						crawlVelLerp = 0;
						crawlStartVel.Set(0, vy);
						crawlStartRot = TheEnemySprite.transform.rotation.eulerAngles.z;
					}
				}
			}
			else{
				crawlAvoidingEdgeR = 0;
			}
			
			//edge, bottom
			if(cachedEnemyColliderFloatBottom%1 < HEALTH_BAR_OFFSET_Y){
				if(crawlAvoidingEdgeB == 0){
					crawlAvoidingEdgeB = Globals.Blocks.IsOnBlockAllowed(cachedEnemyCenterIntX, cachedEnemyColliderIntBottom-1, _enemyData.OnBlocks);
					if(crawlAvoidingEdgeB != 0){
						crawlSpeedHorizontal = UnityEngine.Random.Range(_enemyData.StateSpeedMin[_currState], _enemyData.StateSpeedMax[_currState]);
						crawlSpeedVertical = UnityEngine.Random.Range(_enemyData.StateSpeedMin[_currState], _enemyData.StateSpeedMax[_currState]);
						
						float newAngle;
						if((Globals.Blocks.IsOnBlockAllowed(cachedEnemyCenterIntX, cachedEnemyCenterIntY-1, _enemyData.OnBlocks) != 0) && (Globals.Blocks.IsOnBlockAllowed(cachedEnemyCenterIntX, cachedEnemyCenterIntY+1, _enemyData.OnBlocks) != 0)){
							newAngle = (UnityEngine.Random.Range(0, 2) == 0 ? UnityEngine.Random.Range(160f, 180f) : UnityEngine.Random.Range(0f, 20f));
							crawlDur = UnityEngine.Random.Range(1f, 4f);
						}
						else{
							newAngle = UnityEngine.Random.Range(0f, 180f);
							crawlDur = UnityEngine.Random.Range(0.5f, 4f);
						}
						
						if(crawlAvoidingEdgeL != 0){
							newAngle = UnityEngine.Random.Range(30f, 60f);
							crawlDur = UnityEngine.Random.Range(.5f, 4);
						}
						
						if(crawlAvoidingEdgeR != 0){
							newAngle = UnityEngine.Random.Range(120f, 150f);
							crawlDur = UnityEngine.Random.Range(.5f, 4);
						}
						
						crawlDir = GetDirFromAngle(newAngle);
						
						crawlVelLerp = 0;
						crawlStartVel.Set(vx, 0);
						crawlStartRot = TheEnemySprite.transform.rotation.eulerAngles.z;
						
					}
				}
			}
			else{
				crawlAvoidingEdgeB = 0;
			}
			
			//edge, top 
			if(EnemyColliderFloatTop()%1 > .9f){
				if(crawlAvoidingEdgeT == 0){
					crawlAvoidingEdgeT = Globals.Blocks.IsOnBlockAllowed(cachedEnemyCenterIntX, cachedEnemyColliderIntTop+1, _enemyData.OnBlocks);
					if(crawlAvoidingEdgeT != 0){
						crawlSpeedHorizontal = UnityEngine.Random.Range(_enemyData.StateSpeedMin[_currState], _enemyData.StateSpeedMax[_currState]);
						crawlSpeedVertical = UnityEngine.Random.Range(_enemyData.StateSpeedMin[_currState], _enemyData.StateSpeedMax[_currState]);
						
						float newAngle;
						if((Globals.Blocks.IsOnBlockAllowed(cachedEnemyCenterIntX, cachedEnemyCenterIntY-1, _enemyData.OnBlocks) != 0) && (Globals.Blocks.IsOnBlockAllowed(cachedEnemyCenterIntX, cachedEnemyCenterIntY+1, _enemyData.OnBlocks) != 0)){
							newAngle = (UnityEngine.Random.Range(0, 2) == 0 ? UnityEngine.Random.Range(180f, 200f) : UnityEngine.Random.Range(340f, 360f));
							crawlDur = UnityEngine.Random.Range(1f, 4f);
						}
						else{
							newAngle = UnityEngine.Random.Range(180, 360f);
							crawlDur = UnityEngine.Random.Range(0.5f, 4f);
						}
						
						if(crawlAvoidingEdgeL != 0){
							newAngle = UnityEngine.Random.Range(300f, 330f);
							crawlDur = UnityEngine.Random.Range(.5f, 4);
						}
						
						if(crawlAvoidingEdgeR != 0){
							newAngle = UnityEngine.Random.Range(210f, 240f);
							crawlDur = UnityEngine.Random.Range(.5f, 4);
						}
						
						crawlDir = GetDirFromAngle(newAngle);
						
						crawlVelLerp = 0;
						crawlStartVel.Set(vx, 0);
						crawlStartRot = TheEnemySprite.transform.rotation.eulerAngles.z;
						
					}
				}
			}
			else{
				crawlAvoidingEdgeT = 0;
			}
			
			//check if time to change direction
			if((Time.time - crawlStartMoveTime) > crawlDur){
				crawlSpeedHorizontal = UnityEngine.Random.Range(_enemyData.StateSpeedMin[_currState], _enemyData.StateSpeedMax[_currState]);
				crawlSpeedVertical = UnityEngine.Random.Range(_enemyData.StateSpeedMin[_currState], _enemyData.StateSpeedMax[_currState]);
				crawlDir = GetDirFromAngle(UnityEngine.Random.Range(0f, 360f));
				crawlDur = UnityEngine.Random.Range(.5f, 4);
				
				//follow player
				if(GetLockedOntoPlayer()){
					crawlDir = (_cachePlayerTransform.position - _cacheEnemyTransform.position).normalized;
				}
				
				crawlAvoidingEdgeL = 0;
				crawlAvoidingEdgeR = 0;
				crawlAvoidingEdgeT = 0;
				crawlAvoidingEdgeB = 0;
				
				crawlVelLerp = 0;
				crawlStartVel.Set(vx, vy);
				crawlStartRot = TheEnemySprite.transform.rotation.eulerAngles.z;
				
				crawlStartMoveTime = Time.time;
			}
			
			if(_inPlayerAttractionZone && !GetLockedOntoPlayer() && RandomChancePerSecond(RANDOM_TIMED_CHANCE_TYPES.LOCK_ONTO_PLAYER, 2)){
				_lockedOntoPlayer = true;
				if(GetLockedOntoPlayer()){
					crawlDur = 0;
				}
			}
			
			// Index 1 is LOCK_ONTO_PLAYER, so this unlock roll shares the lock timer.
			if(GetLockedOntoPlayer() && RandomChancePerSecond(1, 6)){
				_lockedOntoPlayer = false;
				crawlDur = 0;
			}
			
			//Wallstar attacks when its stuck near a wall
			if(GetLockedOntoPlayer() && (crawlAvoidingEdgeR == 1 || crawlAvoidingEdgeL == 1 || crawlAvoidingEdgeT == 1 || crawlAvoidingEdgeB == 1)){
				// Only a value of exactly 1 on some side counts here. The enemy then stops for one
				// to three seconds as stationary, and the break skips the velocity blend below.
				if(!IsAnyStationaryOnOurBlocks()){
					vx = 0;
					vy = 0;
					_randomPausePrevState = _currState;
					_randomPause = UnityEngine.Random.Range(1f, 3f);
					_randomPauseStartTime = Time.time;
					_lockedOntoPlayer = false;
					crawlDur = 0;
					crawlVelLerp = 0;

					if(_enemyData.StateCan[0]){
						ChangeEnemyState(0);
					}

					stationary = true;
					break;
				}
			}

			//transition to new direction
			vx = Mathf.Lerp(crawlStartVel.x, crawlDir.x*crawlSpeedHorizontal, crawlVelLerp);
			vy = Mathf.Lerp(crawlStartVel.y, crawlDir.y*crawlSpeedVertical, crawlVelLerp);
			// With OnBlockFacePlayer the sprite turns toward the travel direction, less 90
			// degrees, twice as fast as the speed blend.
			if(_enemyData.OnBlockFacePlayer){
				float newRot = Mathf.Atan2(crawlDir.y, crawlDir.x)*Mathf.Rad2Deg;;
				TheEnemySprite.transform.rotation = Quaternion.Lerp(Quaternion.Euler(0, 0, crawlStartRot), Quaternion.Euler(0, 0, newRot - 90), crawlVelLerp*2);
			}
			
			// crawlVelLerp grows by 3 per second, so a blend takes a third of a second.
			if(crawlVelLerp < 1){
				crawlVelLerp += Time.deltaTime*3;
				if(crawlVelLerp > 1){
					crawlVelLerp = 1;
				}
			}
			
			break;
		// State 3 moves in open space. It turns away from cells that are visible, liquid or doors,
		// using the same edge rules as state 5, and when locked it re-aims at the player every
		// half second.
		case 3:
			StopSpecialEffect(false, true);
			
			if(EnemyColliderFloatLeft()%1 < HEALTH_BAR_OFFSET_Y){
				if(!flyAvoidingEdgeL && Globals.Blocks.IsVisibleOrLiquidOrDoor(cachedEnemyColliderIntLeft-1, cachedEnemyCenterIntY)){
					flySpeedHorizontal = UnityEngine.Random.Range(_enemyData.StateSpeedMin[_currState], _enemyData.StateSpeedMax[_currState]);
					flySpeedVertical = UnityEngine.Random.Range(_enemyData.StateSpeedMin[_currState], _enemyData.StateSpeedMax[_currState]);
					
					flyDir = GetDirFromAngle(UnityEngine.Random.Range(0, 2) == 0 ? UnityEngine.Random.Range(0f, 90f) : UnityEngine.Random.Range(270f, 360f));
					
					float newAngle;
					if(Globals.Blocks.IsVisibleOrLiquidOrDoor(cachedEnemyCenterIntX-1, cachedEnemyCenterIntY) && Globals.Blocks.IsVisibleOrLiquidOrDoor(cachedEnemyCenterIntX+1, cachedEnemyCenterIntY)){
						newAngle = (UnityEngine.Random.Range(0, 2) == 0 ? UnityEngine.Random.Range(70f, 90f) : UnityEngine.Random.Range(270f, 290f));
						flyDur = UnityEngine.Random.Range(1f, 4f);
					}
					else{
						newAngle = UnityEngine.Random.Range(0, 2) == 0 ? UnityEngine.Random.Range(0f, 90f) : UnityEngine.Random.Range(270f, 360f);
						flyDur = UnityEngine.Random.Range(0.5f, 4f);
					}
					
					if(flyAvoidingEdgeB){
						newAngle = UnityEngine.Random.Range(30f, 60f);
						flyDur = UnityEngine.Random.Range(.5f, 4);
					}
					
					if(flyAvoidingEdgeT){
						newAngle = UnityEngine.Random.Range(300f, 330f);
						flyDur = UnityEngine.Random.Range(.5f, 4);
					}
					
					flyDir = GetDirFromAngle(newAngle);
					flyVelLerp = 0;
					flyStartVel.Set(0, vy);
					flyAvoidingEdgeL = true;
				}
			}
			else{
				flyAvoidingEdgeL = false;
			}
			
			//edge, right
			if(EnemyColliderFloatRight()%1 > .9f){
				if(!flyAvoidingEdgeR && Globals.Blocks.IsVisibleOrLiquidOrDoor(cachedEnemyColliderIntRight+1, cachedEnemyCenterIntY)){
					flySpeedHorizontal = UnityEngine.Random.Range(_enemyData.StateSpeedMin[_currState], _enemyData.StateSpeedMax[_currState]);
					flySpeedVertical = UnityEngine.Random.Range(_enemyData.StateSpeedMin[_currState], _enemyData.StateSpeedMax[_currState]);
					
					float newAngle;
					if(Globals.Blocks.IsVisibleOrLiquidOrDoor(cachedEnemyCenterIntX-1, cachedEnemyCenterIntY) && Globals.Blocks.IsVisibleOrLiquidOrDoor(cachedEnemyCenterIntX+1, cachedEnemyCenterIntY)){
						newAngle = (UnityEngine.Random.Range(0, 2) == 0 ? UnityEngine.Random.Range(90f, 110f) : UnityEngine.Random.Range(250f, 270f));
						flyDur = UnityEngine.Random.Range(1f, 4f);
					}
					else{
						newAngle = UnityEngine.Random.Range(90f, 270f);
						flyDur = UnityEngine.Random.Range(0.5f, 4f);
					}
					
					if(flyAvoidingEdgeB){
						newAngle = UnityEngine.Random.Range(120f, 150f);
						flyDur = UnityEngine.Random.Range(.5f, 4);
					}
					
					if(flyAvoidingEdgeT){
						newAngle = UnityEngine.Random.Range(210f, 240f);
						flyDur = UnityEngine.Random.Range(.5f, 4);
					}
					
					flyDir = GetDirFromAngle(newAngle);
					flyVelLerp = 0;
					flyStartVel.Set(0, vy);
					flyAvoidingEdgeR = true;
				}
			}
			else{
				flyAvoidingEdgeR = false;
			}
			
			//edge, bottom
			if(cachedEnemyColliderFloatBottom%1 < HEALTH_BAR_OFFSET_Y){
				if(!flyAvoidingEdgeB && Globals.Blocks.IsVisibleOrLiquidOrDoor(cachedEnemyCenterIntX, cachedEnemyColliderIntBottom-1)){
					flySpeedHorizontal = UnityEngine.Random.Range(_enemyData.StateSpeedMin[_currState], _enemyData.StateSpeedMax[_currState]);
					flySpeedVertical = UnityEngine.Random.Range(_enemyData.StateSpeedMin[_currState], _enemyData.StateSpeedMax[_currState]);
					
					float newAngle;
					if(Globals.Blocks.IsVisibleOrLiquidOrDoor(cachedEnemyCenterIntX, cachedEnemyCenterIntY-1) && Globals.Blocks.IsVisibleOrLiquidOrDoor(cachedEnemyCenterIntX, cachedEnemyCenterIntY+1)){
						newAngle = (UnityEngine.Random.Range(0, 2) == 0 ? UnityEngine.Random.Range(160f, 180f) : UnityEngine.Random.Range(0f, 20f));
						flyDur = UnityEngine.Random.Range(1f, 4f);
					}
					else{
						newAngle = UnityEngine.Random.Range(0f, 180f);
						flyDur = UnityEngine.Random.Range(0.5f, 4f);
					}
					
					if(flyAvoidingEdgeL){
						newAngle = UnityEngine.Random.Range(30f, 60f);
						flyDur = UnityEngine.Random.Range(.5f, 4);
					}
					
					if(flyAvoidingEdgeR){
						newAngle = UnityEngine.Random.Range(120f, 150f);
						flyDur = UnityEngine.Random.Range(.5f, 4);
					}
					
					flyDir = GetDirFromAngle(newAngle);
					
					flyVelLerp = 0;
					flyStartVel.Set(vx, 0);
					flyAvoidingEdgeB = true;
				}
			}
			else{
				flyAvoidingEdgeB = false;
			}
			
			//edge, top 
			if(EnemyColliderFloatTop()%1 > .9f){
				if(!flyAvoidingEdgeT && Globals.Blocks.IsVisibleOrLiquidOrDoor(cachedEnemyCenterIntX, cachedEnemyColliderIntTop+1)){
					flySpeedHorizontal = UnityEngine.Random.Range(_enemyData.StateSpeedMin[_currState], _enemyData.StateSpeedMax[_currState]);
					flySpeedVertical = UnityEngine.Random.Range(_enemyData.StateSpeedMin[_currState], _enemyData.StateSpeedMax[_currState]);
					
					float newAngle;
					if(Globals.Blocks.IsVisibleOrLiquidOrDoor(cachedEnemyCenterIntX, cachedEnemyCenterIntY-1) && Globals.Blocks.IsVisibleOrLiquidOrDoor(cachedEnemyCenterIntX, cachedEnemyCenterIntY+1)){
						newAngle = (UnityEngine.Random.Range(0, 2) == 0 ? UnityEngine.Random.Range(180f, 200f) : UnityEngine.Random.Range(340f, 360f));
						flyDur = UnityEngine.Random.Range(1f, 4f);
					}
					else{
						newAngle = UnityEngine.Random.Range(180, 360f);
						flyDur = UnityEngine.Random.Range(0.5f, 4f);
					}
					
					if(flyAvoidingEdgeL){
						newAngle = UnityEngine.Random.Range(300f, 330f);
						flyDur = UnityEngine.Random.Range(.5f, 4);
					}
					
					if(flyAvoidingEdgeR){
						newAngle = UnityEngine.Random.Range(210f, 240f);
						flyDur = UnityEngine.Random.Range(.5f, 4);
					}
					
					flyDir = GetDirFromAngle(newAngle);
					
					flyVelLerp = 0;
					flyStartVel.Set(vx, 0);
					flyAvoidingEdgeT = true;
				}
			}
			else{
				flyAvoidingEdgeT = false;
			}
			
			//check if time to change direction
			if((Time.time - flyStartMoveTime) > flyDur){
				flySpeedHorizontal = UnityEngine.Random.Range(_enemyData.StateSpeedMin[_currState], _enemyData.StateSpeedMax[_currState]);
				flySpeedVertical = UnityEngine.Random.Range(_enemyData.StateSpeedMin[_currState], _enemyData.StateSpeedMax[_currState]);
				flyDir = GetDirFromAngle(UnityEngine.Random.Range(0f, 360f));
				flyDur = UnityEngine.Random.Range(.5f, 4);
				
				flyAvoidingEdgeL = false;
				flyAvoidingEdgeR = false;
				flyAvoidingEdgeT = false;
				flyAvoidingEdgeB = false;
				
				flyVelLerp = 0;
				flyStartVel.Set(vx, vy);
				flyStartMoveTime = Time.time;
			}
			
			//Lock onto player
			if(_inPlayerAttractionZone && !GetLockedOntoPlayer() && RandomChancePerSecond(RANDOM_TIMED_CHANCE_TYPES.LOCK_ONTO_PLAYER, 2)){
				_lockedOntoPlayer = true;
			}
			
			//MOVE
			if(GetLockedOntoPlayer()){
				//drone ai, occasionally stop following player
				if(RandomChancePerSecond(RANDOM_TIMED_CHANCE_TYPES.LOCK_ONTO_PLAYER, 6)){
					_lockedOntoPlayer = false;
					flyDur = 0;
				}
				
				// Re-aims at the player at most twice a second, with up to 0.3 of random jitter on
				// each axis.
				if(GetLockedOntoPlayer() && (Time.time - flyLastAttactTime > .5f)){
					Vector2 vecToPlayer = (cachePlayerBody - cachedEnemyCenter) + new Vector2(UnityEngine.Random.Range(-.3f, .3f), UnityEngine.Random.Range(-.3f, .3f));
					flyStartVel.Set(vx, vy);
					flyDir = vecToPlayer.normalized;
					flyVelLerp = 0;
					flyLastAttactTime = Time.time;
				}
			}
			
			// Over liquid, the vertical direction is forced upward.
			if(Globals.Blocks.IsLiquid(cachedEnemyCenterIntX, cachedEnemyColliderIntBottom)){
				flyDir.y = 1;//Can't use lerp here as flyDir is cleared above
			}
			
			vx = Mathf.Lerp(flyStartVel.x, flyDir.x*flySpeedHorizontal, flyVelLerp);
			vy = Mathf.Lerp(flyStartVel.y, flyDir.y*flySpeedVertical, flyVelLerp);
			
			if(flyVelLerp < 1){
				flyVelLerp += Time.deltaTime*3;
				if(flyVelLerp > 1){
					flyVelLerp = 1;
				}
			}
			
			break;
		// State 4 keeps the velocity read at the top of the step.
		case 4:
			break;
		}
		
		//change sprites for situations
		_nextSprite = _currState;
		
		// Walking or running shows the STAY clip while there is no sideways speed, no ground or an
		// active pause, but only for enemies that are able to idle.
		if(!_firstFrame && _enemyData.StateCan[0]){
			if(_nextSprite == DataStoreEnemy.ENEMY_STATE.WALK || _nextSprite == DataStoreEnemy.ENEMY_STATE.RUN){
				if((originalVelocity.x == 0) || !GroundedCached() || _randomPause != 0){
					_nextSprite = DataStoreEnemy.ENEMY_STATE.STAY;
				}
			}
		}
		
		//new sprite
		if(_nextSprite != _prevSprite){
			bool forceStart = false;
			
			if(_prevSprite == 0 || _prevSprite == -1){
				forceStart = false;
				forceStart = false;
			}
			
			// The clip is swapped only when the chosen state changes, so the animation is not
			// restarted every step.
			_EnemyAnim.SwapSprite((int)SPRITE_ATLAS_ID.ENEMIES, _enemyData.type, _nextSprite, _enemyData.StateAnimSpeed[_nextSprite], forceStart);
			
			_prevSprite = _nextSprite;
		}
		
		//misc mechanics, independent of changing sprite
		if(!_enemyData.Static){ //can't flip if static (e.g. the mask is facing in a different direction)
			//flipping
			if(_enemyData.OnBlocks == 0){ //can't flip the sprite if its somehow on the block... It has no reason to.
				// Turns with a 0.01 dead zone. BASTOID mirrors its small circle's x offset, and
				// EFF and UFF pick the polygon point set for the new side, index 0 when facing
				// left.
				if((vx < -.01f && !_facingLeft) || (vx > .01f && _facingLeft)){
					_facingLeft = !_facingLeft;
					
					_EnemyAnim.AnimationFlipX(false);
					
					if(_enemyData.type == ENEMY_TYPE.BASTOID || _enemyData.type == ENEMY_TYPE.BASTOID_CRYSTAL){
						_EnemyCircleCollider.offset = new Vector2(_EnemyCircleCollider.offset.x*-1, _EnemyCircleCollider.offset.y);
						EnemyCircleTouchTrigger.offset = new Vector2(EnemyCircleTouchTrigger.offset.x*-1, EnemyCircleTouchTrigger.offset.y);
					}
					
					if(_enemyData.type == ENEMY_TYPE.EFF){
						_EnemyPolygonCollider.points = Consts.ENEMY.POLYGON_COLLIDERS.EFF.POINTS[_facingLeft ? 0 : 1];
						EnemyPolygonTouchTrigger.points = Consts.ENEMY.POLYGON_COLLIDERS.EFF.POINTS[_facingLeft ? 0 : 1];
					}
					
					if(_enemyData.type == ENEMY_TYPE.UFF){
						_EnemyPolygonCollider.points = Consts.ENEMY.POLYGON_COLLIDERS.UFF.POINTS[_facingLeft ? 0 : 1];
						EnemyPolygonTouchTrigger.points = Consts.ENEMY.POLYGON_COLLIDERS.UFF.POINTS[_facingLeft ? 0 : 1];
					}
				}
			}
			
			//moving
			if(vy < 0 && _currState == DataStoreEnemy.ENEMY_STATE.WALK){
				// A walking enemy moving down gets a small upward push each step.
				_theBodyRB.AddRelativeForce(new Vector2(0, 15));
			}
			
			// Velocity is written unless the Wallstar attack held the enemy, or a pause is running
			// with no vertical motion. In those cases it is zeroed and the body becomes kinematic,
			// until UnPauseEnemy or a later velocity write sets Dynamic again.
			if(!webbedBlocked && (_randomPause == 0 || vy != 0 || _theBodyRB.velocity.y != 0)){
				_theBodyRB.velocity = new Vector2(vx, vy);
				_theBodyRB.bodyType = RigidbodyType2D.Dynamic;
			}
			else{
				_theBodyRB.velocity = Vector2.zero;
				_theBodyRB.velocity = Vector2.zero;
				_theBodyRB.bodyType = RigidbodyType2D.Kinematic;
			}
		}
		
		_firstFrame = false;
	}

	/// <summary>
	/// Unit vector for an angle in degrees; for example, 90 gives (0, 1) and 180 gives (-1, 0).
	/// </summary>
	Vector2 GetDirFromAngle(float angle){
		float rads = angle*Mathf.Deg2Rad;
		return new Vector2(Mathf.Cos(rads), Mathf.Sin(rads));
	}

	/// <summary>
	/// Clears this enemy's mining marks on every recorded cell and resets those entries.
	/// </summary>
	public void RemoveBlockFlags(){
		if(_enemyData.OnBlocks != 0){
			for(int i=0; i<4; i++){
				if(colliderOverBlocks[i].X != -1){
					Globals.Blocks.SetProhibitMining(colliderOverBlocks[i].X, colliderOverBlocks[i].Y, false, stationary, EnemySlotNo, _enemyData.OnBlocksProhibitMining);
					colliderOverBlocks[i].Reset();
				}
			}
		}
	}

	/// <summary>
	/// Tries to start the special effect named in the enemy data and returns true when one starts.
	/// The current direction and leg length are saved and put back if a dash or spin is refused, so
	/// a failed attempt leaves movement as it was.
	/// </summary>
	bool StartSpecialEffect(float enemyX, float enemyY, bool giveChance, bool randomDirChange){
		bool specialEffectEnd = false;
		bool noEffect = false;

		int storeState = _currMoveDir;
		float storeMoveDist = _currMoveDist;
		
		// Nothing starts while an effect runs or within a second of lastSpecialEffectTime.
		if(_specialEffectType != -1 || Time.time - lastSpecialEffectTime < 1){
			return false;
		}
		
		switch(_enemyData.SpecialEffectType){
		case 0:
			//dash
			if(Globals.PlayerController.PlayerInfo.CurrBlockY == (int)enemyY){
				// Dash on the player's row with line of sight. Closer than 1 cancels it.
				// Otherwise, with randomDirChange, the direction flips with a 1 in 3 chance (the
				// expression gives -1 only for 0), and a dash heading toward the player gets the
				// 9999 leg.
				if(Globals.Blocks.HasLineOfSight(Globals.PlayerController.PlayerInfo.CurrBlockX, Globals.PlayerController.PlayerInfo.CurrBlockY, (int)enemyX-Globals.PlayerController.PlayerInfo.CurrBlockX)){//yes, the player hb check is correct
					if(Mathf.Abs(Globals.PlayerController.PlayerInfo.TheBody.transform.position.x - enemyX) < 1){
						noEffect = true;
					}
					else{
						if(randomDirChange){
							_currMoveDir *= (UnityEngine.Random.Range(0,3)==0 ? 0 : 1)*2-1;
						}
						
						//wait till facing wrong way for until can reach player, or will overshoot
						//We do this at the start of the dash, as then, if the enemy overshoots the player, he will do it 2 blocks to: 1.get close enough to hit him and 2. to pass the point at which he's parallel to the player
						if(((enemyX > Globals.PlayerController.PlayerInfo.CachePlayerTransform.position.x) && _currMoveDir == -1) || ((enemyX < Globals.PlayerController.PlayerInfo.CachePlayerTransform.position.x) && _currMoveDir == 1)){
							_currMoveDist = 9999;
						}
					}
				}
			}
			else{
				// Off the player's row, within 5 units and inside the attraction zone, 1 in 3
				// cancels. Otherwise the direction becomes +1 when the enemy is right of the
				// player and -1 when left, then flips with a 1 in 5 chance. This path always sets
				// lastSpecialEffectTime, so it is tried at most once a second.
				if(_inPlayerAttractionZone && Vector2.Distance(EnemyCenter(), cachePlayerBody) < 5){
					if(UnityEngine.Random.Range(0, 3) == 0){
						noEffect = true;
					}
					else{
						if(enemyX > Globals.PlayerController.PlayerInfo.CachePlayerTransform.position.x){
							_currMoveDir = 1;
						}
						else{
							_currMoveDir = -1;
						}
							
						if(UnityEngine.Random.Range(0, 5) == 0){
							_currMoveDir *= -1;
						}
					}
				}
				else{
					noEffect = true;
				}
					
				lastSpecialEffectTime = Time.time;
			}
			
			if(!noEffect){
				// A block directly ahead, or a gap with a block two cells ahead, cancels the
				// effect.
				if(Globals.Blocks.IsVisible((int)enemyX+_currMoveDir, (int)enemyY) || (!Globals.Blocks.IsVisible((int)enemyX+_currMoveDir, (int)enemyY) && Globals.Blocks.IsVisible((int)enemyX+_currMoveDir*2, (int)enemyY))){
					noEffect = true;
				}
			}
			
			if(!noEffect && _theBodyRB.velocity.x == 0){
				noEffect = true;
			}
			
			if(noEffect){
				_currMoveDir = storeState;
				_currMoveDist = storeMoveDist;
			}
			else{
				// Dash: state 2, a new speed and a leg of 3 to 14 units (the integer Range
				// excludes 15), unless the leg is 9999.
				_specialEffectType = 0;
				_specialEffectStartTime = Time.time;
				ChangeEnemyState(2);
				_currSpeed = UnityEngine.Random.Range(_enemyData.StateSpeedMin[_currState], _enemyData.StateSpeedMax[_currState]);
				_currStartPoint = cachedEnemyCenter;
				if(_currMoveDist != 9999){
					_currMoveDist = UnityEngine.Random.Range(3, 15);
				}
				//sound
				PlayEnemySound(TheSoundEvent0, _enemyData.soundEvent0MaxVol, _enemyData.soundEvent0MaxDist);
				PlayEnemySound(TheSoundEvent1, _enemyData.soundEvent1MaxVol, _enemyData.soundEvent1MaxDist);
				specialEffectEnd = true;
			}
			
			break;
		// Spin uses the same row rules as dash. Without randomDirChange, a spin that is not
		// heading toward the player reverses; off the row it behaves like the dash.
		case 1:
			//spin
			if(Globals.PlayerController.PlayerInfo.CurrBlockY == (int)enemyY){
				if(Globals.Blocks.HasLineOfSight(Globals.PlayerController.PlayerInfo.CurrBlockX, Globals.PlayerController.PlayerInfo.CurrBlockY, (int)enemyX-Globals.PlayerController.PlayerInfo.CurrBlockX)){//yes, the player hb check is correct
					if(Mathf.Abs(Globals.PlayerController.PlayerInfo.TheBody.transform.position.x - enemyX) < 1){
						noEffect = true;
					}
					else if(randomDirChange){
						_currMoveDir *= (UnityEngine.Random.Range(0,3)==0 ? 0 : 1)*2-1;
					}
					else if(!((enemyX > Globals.PlayerController.PlayerInfo.CachePlayerTransform.position.x && _currMoveDir == -1) || (enemyX < Globals.PlayerController.PlayerInfo.CachePlayerTransform.position.x && _currMoveDir == 1))){
						_currMoveDir *= -1;
					}
				}
			}
			else{
				if(_inPlayerAttractionZone && Vector2.Distance(EnemyCenter(), cachePlayerBody) < 5){
					if(UnityEngine.Random.Range(0, 3) == 0){
						noEffect = true;
					}
					else{
						if(enemyX > Globals.PlayerController.PlayerInfo.CachePlayerTransform.position.x){
							_currMoveDir = 1;
						}
						else{
							_currMoveDir = -1;
						}
							
						if(UnityEngine.Random.Range(0, 5) == 0){
							_currMoveDir *= -1;
						}
					}
				}
				else{
					noEffect = true;
				}
					
				lastSpecialEffectTime = Time.time;
			}
			
			if(!noEffect){
				if(Globals.Blocks.IsVisible((int)enemyX+_currMoveDir, (int)enemyY) || (!Globals.Blocks.IsVisible((int)enemyX+_currMoveDir, (int)enemyY) && Globals.Blocks.IsVisible((int)enemyX+_currMoveDir*2, (int)enemyY))){
					noEffect = true;
				}
				
				if(_theBodyRB.velocity.x == 0){
					noEffect = true;
				}
				
				if(!noEffect){
					_specialEffectType = 1;
					_specialEffectStartTime = Time.time;
					_currMoveDist = 9999;
					// State 13 with intro clip 14. When the intro ends, if the enemy is still
					// spinning, its collider becomes a 0.35 circle shifted to the facing side and
					// vertical movement is frozen.
					ChangeEnemyState(13);
					_EnemyAnim.InitSwapSprite((int)SPRITE_ATLAS_ID.ENEMIES, _enemyData.type, 14, _enemyData.StateAnimSpeed[13]);
					_EnemyAnim.SetInitCallBack(() => {
						if(_specialEffectType == 1){
							_currSpeed = UnityEngine.Random.Range(_enemyData.StateSpeedMin[_currState], _enemyData.StateSpeedMax[_currState]);
							_EnemyCollider.enabled = false;
							_EnemyCircleCollider.radius = 0.35f;
							if(_facingLeft){
								_EnemyCircleCollider.offset = new Vector2(0.15f, -0.14f);
							}
							else{
								_EnemyCircleCollider.offset = new Vector2(0.83f, -0.14f);
							}
							_EnemyCircleCollider.enabled = true;
							EnemyTouchTrigger.enabled = false;
							EnemyCircleTouchTrigger.radius = _EnemyCircleCollider.radius;
							EnemyCircleTouchTrigger.offset = _EnemyCircleCollider.offset;
							EnemyCircleTouchTrigger.enabled = true;
							_theBodyRB.constraints = RigidbodyConstraints2D.FreezePositionY | RigidbodyConstraints2D.FreezeRotation;
						}
					});
					//sound
					PlayEnemySound(TheSoundEvent0, _enemyData.soundEvent0MaxVol, _enemyData.soundEvent0MaxDist);
					specialEffectEnd = true;
				}
			}
			
			if(noEffect){
				_currMoveDir = storeState;
				_currMoveDist = storeMoveDist;
			}
			break;
		// Ball needs the HitBox2 box to be clear of blocks. The HOVER roll with a chance of 0
		// passes whenever its once-per-second timer allows, and TakeDamage passes giveChance false
		// to skip the roll. The ball lasts 10 to 20 s, loops event 1 and switches to the HitBox2
		// colliders after intro clip 16.
		case 2:
			//ball
			if(Globals.Blocks.IsBoxClearOfBlocks(_cacheEnemyTransform.position, _enemyData.HitBox2Offset, _enemyData.HitBox2Size)){
				if(RandomChancePerSecond(RANDOM_TIMED_CHANCE_TYPES.HOVER, 0) || !giveChance){
					_specialEffectType = 2;
					_specialEffectStartTime = Time.time;
					_specialEffectDuration = 10 + UnityEngine.Random.Range(0f, 10f);
					TheSoundEvent0.Stop();
					PlayEnemySound(TheSoundEvent1, _enemyData.soundEvent1MaxVol, _enemyData.soundEvent1MaxDist, true);
					ChangeEnemyState(3);
					_EnemyAnim.InitSwapSprite((int)SPRITE_ATLAS_ID.ENEMIES, _enemyData.type, 16, _enemyData.StateAnimSpeed[3]);
					_EnemyAnim.SetInitCallBack(() => {
						if(_specialEffectType == 2){
							_currSpeed = UnityEngine.Random.Range(_enemyData.StateSpeedMin[_currState], _enemyData.StateSpeedMax[_currState]);
							_EnemyCollider.offset = _enemyData.HitBox2Offset;
							_EnemyCollider.size = _enemyData.HitBox2Size;
							EnemyTouchTrigger.offset = _EnemyCollider.offset;
							EnemyTouchTrigger.size = _EnemyCollider.size;
							SetColliderOffsets();
						}
					});
					specialEffectEnd = true;
				}
			}
			break;
		}

		return specialEffectEnd;
	}
	
	/// <summary>
	/// Ends a pause from outside without restoring the saved state.
	/// </summary>
	public void UnPauseEnemy(){
		_randomPause = 0;
		_theBodyRB.bodyType = RigidbodyType2D.Dynamic;
	}
	
	/// <summary>
	/// Damage is rounded up; for example, 3 with a multiplier of 0.5 gives 2.
	/// </summary>
	public void DamagePlayerOnParticles(float mul){
		int res = (int)(Mathf.Ceil(_enemyData.DamageAmtProjectile*mul));
		Globals.PlayerController.PlayerInfo.PlayerReduceHealth(res);
		Globals.SoundController.PlaySound((int)SOUND_LIBRARY.IMPACT_19_GLASS_COVER_HOUSING);
	}
	
	public void PlayProjectileFireSound(){
		PlayEnemySound(TheSoundFire, _enemyData.soundFireMax, _enemyData.soundFireMaxDist);
	}

	public void PlayProjectileFireImpactSound(){
		PlayEnemySound(TheSoundFireImpact, _enemyData.soundFireImpactMax, _enemyData.soundFireImpactMaxDist);
	}

	/// <summary>
	/// A maxDist of 0 makes GetVol ignore distance.
	/// </summary>
	public void PlayEnemyDeath(){
		PlayEnemySound(TheSoundDeath, _enemyData.soundDeathMaxVol, 0); //always hear death
	}

	public void PlayEnemyDeath(float maxDist){
		PlayEnemySound(TheSoundDeath, _enemyData.soundDeathMaxVol, maxDist);
	}
	
	private void PlayEnemySound(AudioSource audioSource, float maxVol, float maxDist){
		PlayEnemySound(audioSource, maxVol, maxDist, false);
	}

	/// <summary>
	/// loop is set even when the sound is out of range, and a volume of 0 skips Play.
	/// </summary>
	private void PlayEnemySound(AudioSource audioSource, float maxVol, float maxDist, bool loop){
		float vol = GetVol(maxVol, maxDist);
		audioSource.loop = loop;
		if(vol != 0){
			audioSource.volume = vol;
			audioSource.Play();
		}
	}

	/// <summary>
	/// Linear falloff: maxVol 1, maxDist 10 and the player 4 away give 0.6, which is then scaled by
	/// the master and effects volumes. Beyond maxDist the result is 0, and a maxDist of 0 always
	/// gives maxVol.
	/// </summary>
	float GetVol(float maxVol, float maxDist){
		float vol = 0;
		float playerDist = Vector2.Distance(cachePlayerBody, cachedEnemyCenter);
		
		if(maxDist == 0){
			vol = maxVol;
		}
		else if(playerDist <= maxDist){
			vol = maxVol-((playerDist/maxDist)*maxVol);
		}

		float mul = Globals.DataStoreGeneral.Settings.AudioVolMaster;
		mul *= Globals.DataStoreGeneral.Settings.AudioVolEffects;
		vol *= mul;

		return vol;
	}

	/// <summary>
	/// A damageRangeCurr of -1, or one within damageRangeMax, deals full damage. Beyond that,
	/// damage falls linearly to 0 at damageRangeMin; for example, max 2, min 6 and current 4 give
	/// half damage.
	/// </summary>
	public void DamagePlayerOnProjectile(bool knockBack, float damageRangeCurr, float damageRangeMax, float damageRangeMin){
		bool shockSoundPlayed = false;
		if(TheSoundFireImpact.clip != null){ //only play shock if there's a shock clip
			shockSoundPlayed = true;
			PlayEnemySound(TheSoundFireImpact, _enemyData.soundFireImpactMax, 0); //always hear projectile hit player
		}

		float dmgPerc = 1;

		if(damageRangeCurr != -1 && damageRangeCurr > damageRangeMax){
			dmgPerc = Mathf.Clamp01(1-((damageRangeCurr-damageRangeMax)/(damageRangeMin-damageRangeMax)));
		}

		Globals.PlayerController.PlayerInfo.PlayerReduceHealth(_enemyData.DamageAmtProjectile*dmgPerc, shockSoundPlayed);
		
		if(knockBack){
			Globals.PlayerController.PlayerInfo.KnockBackStart(EnemyCenterX(), EnemyCenterY(), _enemyData.KnockBackAmt);
		}
		
		if(_enemyData.PoisonDamage > 0){
			Globals.PlayerController.PlayerInfo.ProlongedDamage(_enemyData.PoisonDur, _enemyData.PoisonDamage, Consts.DAMAGE_TYPE.POISON);
		}

		if(_enemyData.HeatDamage > 0){
			Globals.PlayerController.PlayerInfo.ProlongedDamage(_enemyData.HeatDur, _enemyData.HeatDamage, Consts.DAMAGE_TYPE.HEAT);
		}
	}

	/// <summary>
	/// Web damage comes at most every half second, and the player is held in the web unless
	/// invincible.
	/// </summary>
	public void DamagePlayerOnWeb(){
		if(Time.time - _lastDamageGiven > .5f){
			Globals.PlayerController.PlayerInfo.PlayerReduceHealth(_enemyData.DamageAmt);
			_lastDamageGiven = Time.time;
		}
		
		if(!Globals.PlayerController.PlayerInfo.IsInvincible()){
			Globals.PlayerController.PlayerInfo.SetInWeb(true, _enemyData.type);
		}
	}
	
	/// <summary>
	/// Touch damage while the player stays in the trigger, at most every half second. BAGICE deals
	/// none during its first 8 grow frames. Once an effect has run for 0.1 s its multipliers apply,
	/// and any touch ends the effect through StopSpecialEffect with hit set to true.
	/// </summary>
	public void Enemy_OnTriggerStay2D(Collider2D collision){
		if(collision.CompareTag("ThePlayerTag")){
			if(_enemyData.type == ENEMY_TYPE.BAGICE && _currState == DataStoreEnemy.ENEMY_STATE.GROW && _EnemyAnim.AnimationGetCurrFrame() < 8){
				return;
			}
			
			if(Time.time - _lastDamageGiven > .5f){
				float dmgMul = 1;
				float killbackMul = 1;
				
				if(_specialEffectType != -1 && Time.time - _specialEffectStartTime > .1f){
					dmgMul = _enemyData.DamageSpecialEffectMultipler;
					killbackMul = _enemyData.DamageSpecialEffectKnockbackMultipler;
				}
				
				if(_specialEffectType == 1){
					Globals.DataStoreGeneral.KatorRollAttacksHits++;
				}

				Globals.PlayerController.PlayerInfo.KnockBackStart(EnemyCenterX(), EnemyCenterY(), _enemyData.KnockBackAmt*killbackMul);
				Globals.PlayerController.PlayerInfo.PlayerReduceHealth((float)(Mathf.RoundToInt(_enemyData.DamageAmt*dmgMul)));

				if(Globals.PlayerController.PlayerInfo.IsInvincible()){
					Globals.EnemyController.DamageEnemy(EnemySlotNo, -1, false, true, false, 0, (int)ENEMY_TAKE_DAMAGE_REASON.NO_DAMAGE_DURING_INVINCIBILITY);
				}
				
				if(_enemyData.PoisonDamage > 0){
					Globals.PlayerController.PlayerInfo.ProlongedDamage(_enemyData.PoisonDur, _enemyData.PoisonDamage, Consts.DAMAGE_TYPE.POISON);
				}
				
				_lastDamageGiven = Time.time;
			}
			
			StopSpecialEffect(true, false);
		}
	}
	
	/// <summary>
	/// Dash ends at once and shows hit clip 6 when hit. Spin restores the box collider, plays its
	/// impact and pauses 0.3 s into STAY. Ball ends only without a hit after its duration; it is
	/// extended 5 to 15 s while the player is in the attack zone, and otherwise waits until the
	/// normal hitbox is clear of blocks.
	/// </summary>
	private void StopSpecialEffect(bool hit, bool swapToWalk){
		if(_specialEffectType == -1){
			return;
		}
		
		bool effectStopped = false;
		
		switch(_specialEffectType){
		case 0:
			//dash
			if(hit){
				_EnemyAnim.InitSwapSprite((int)SPRITE_ATLAS_ID.ENEMIES, _enemyData.type, 6, _enemyData.StateAnimSpeed[6]);
				_EnemyAnim.SwapSprite((int)SPRITE_ATLAS_ID.ENEMIES, _enemyData.type, DataStoreEnemy.ENEMY_STATE.STAY, _enemyData.StateAnimSpeed[DataStoreEnemy.ENEMY_STATE.STAY]);
			}
			
			TheSoundEvent1.Stop();
			
			effectStopped = true;
			break;
		case 1:
			//spin
			_EnemyCollider.enabled = true;
			_EnemyCircleCollider.enabled = false;
			EnemyTouchTrigger.enabled = true;
			EnemyCircleTouchTrigger.enabled = false;
			_theBodyRB.constraints = RigidbodyConstraints2D.FreezeRotation;
			
			ExpAnim.transform.position = EnemyCenter();
			KatorHitExp.SetActive(true);
			TheSoundEvent0.Stop();
			PlayEnemySound(TheSoundEvent1, _enemyData.soundEvent1MaxVol, _enemyData.soundEvent1MaxDist);
			
			_currSpeed = 0;
			_theBodyRB.velocity = Vector2.zero;
			_theBodyRB.bodyType = RigidbodyType2D.Kinematic;
			_randomPause = .3f;
			_randomPauseStartTime = Time.time;
			_randomPausePrevState = DataStoreEnemy.ENEMY_STATE.STAY;
			effectStopped = true;
			break;
		case 2:
			//ball
			if(!hit && Time.time - _specialEffectStartTime > _specialEffectDuration){
				if(_inPlayerAttackZone){
					_specialEffectDuration += UnityEngine.Random.Range(5f, 15f);
				}
				else{
					if(Globals.Blocks.IsBoxClearOfBlocks(_cacheEnemyTransform.position, _enemyData.HitBoxOffset, _enemyData.HitBoxSize)){
						_EnemyAnim.InitSwapSprite((int)SPRITE_ATLAS_ID.ENEMIES, _enemyData.type, 15, _enemyData.StateAnimSpeed[3]);
						_EnemyAnim.SwapSprite((int)SPRITE_ATLAS_ID.ENEMIES, _enemyData.type, DataStoreEnemy.ENEMY_STATE.STAY, _enemyData.StateAnimSpeed[DataStoreEnemy.ENEMY_STATE.STAY]);
						_EnemyCollider.offset = _enemyData.HitBoxOffset;
						_EnemyCollider.size = _enemyData.HitBoxSize;
						EnemyTouchTrigger.offset = _EnemyCollider.offset;
						EnemyTouchTrigger.size = _EnemyCollider.size;
						SetColliderOffsets();
						effectStopped = true;
						TheSoundEvent1.Stop();
					}
				}
			}
			break;
		}
		
		// The next effect waits for the pause plus up to 3 s. With no pause running, the state
		// becomes walk when swapToWalk is set, or idle otherwise; the idle state then sees a
		// finish time other than -1 on the next step and starts walking.
		if(effectStopped){
			_specialEffectType = -1;
			_specialEffectFinishTime = Time.time;
			lastSpecialEffectTime = Time.time + _randomPause + UnityEngine.Random.Range(0f, 3f);
			if(_randomPause == 0){
				if(swapToWalk){
					ChangeEnemyState(1);
					_specialEffectFinishTime = -1;
				}
				else{
					ChangeEnemyState(0);
				}
				
				_currSpeed = UnityEngine.Random.Range(_enemyData.StateSpeedMin[_currState], _enemyData.StateSpeedMax[_currState]);
			}
		}
	}

	public void PlayerAttractionZone_OnTriggerEnter2D(){
		_inPlayerAttractionZone = true;
	}
	
	/// <summary>
	/// Leaving the attraction zone also drops the lock.
	/// </summary>
	public void PlayerAttractionZone_OnTriggerExit2D(){
		_inPlayerAttractionZone = false;
		_lockedOntoPlayer = false;
	}
	
	public void PlayerAttackZone_OnTriggerEnter2D(){
		_inPlayerAttackZone = true;
	}
	/// <summary>
	/// Leaving the attack zone restarts the cooldown at 0 to 2 s.
	/// </summary>
	public void PlayerAttackZone_OnTriggerExit2D(){
		_inPlayerAttackZone = false;
		ResetProjectileFire(0, 2);
	}
	
	public bool IsStatic(){
		return _enemyData.Static;
	}

	public bool IsOnBlock(){
		return _enemyData.OnBlocks != 0;
	}
	
	/// <summary>
	/// Opens a cooldown window: the next shot can come once lowWaitTime to highWaitTime seconds
	/// have passed.
	/// </summary>
	private void ResetProjectileFire(float lowWaitTime, float highWaitTime){
		_timeFiredLastProjectiles = Time.time;
		_timeTillProjectilesAgain = UnityEngine.Random.Range(lowWaitTime, highWaitTime);
	}
	
	/// <summary>
	/// Grounded when a visible block lies 0.02 below the bottom edge, under the left or right edge,
	/// or under the center for wider enemies. It reads the live transform.
	/// </summary>
	public bool Grounded(){
		//if grounded only check where feet could possibly land
		int yToCheck = (int)(EnemyColliderFloatBottom()-0.02f);
		if(Globals.Blocks.IsVisible(EnemyColliderIntLeft(), yToCheck)){
			return true;
		}
		if(Globals.Blocks.IsVisible(EnemyColliderIntRight(), yToCheck)){
			return true;
		}
		if((_enemyData.SizeX > 1) && Globals.Blocks.IsVisible((int)EnemyCenterX(), yToCheck)){
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Same test using this step's snapshot, with a 0.05 margin.
	/// </summary>
	private bool GroundedCached(){
		//if grounded only check where feet could possibly land
		int yToCheck = (int)(cachedEnemyColliderFloatBottom-0.05f);
		if(Globals.Blocks.IsVisible(cachedEnemyColliderIntLeft, yToCheck)){
			return true;
		}
		if(Globals.Blocks.IsVisible(cachedEnemyColliderIntRight, yToCheck)){
			return true;
		}
		if((_enemyData.SizeX > 1) && Globals.Blocks.IsVisible(cachedEnemyCenterIntX, yToCheck)){
			return true;
		}
		return false;
	}

	/// <summary>
	/// Looks for a one-cell hole ahead in the move direction: floor under the inner column, none
	/// under the edge column, and a block beyond at floor level or one row above.
	/// </summary>
	private bool HoleTooSmall(){
		int yToCheck = (int)(cachedEnemyColliderFloatBottom-0.02f);
		if(_currMoveDir == -1){
			if(Globals.Blocks.IsVisible(cachedEnemyColliderIntLeft+1, yToCheck) && !Globals.Blocks.IsVisible(cachedEnemyColliderIntLeft, yToCheck) && (Globals.Blocks.IsVisible(cachedEnemyColliderIntLeft-1, yToCheck)||Globals.Blocks.IsVisible(cachedEnemyColliderIntLeft-1, yToCheck+1))){
				//Hole!
				return true;
			}
		}
		else{
			if(Globals.Blocks.IsVisible(cachedEnemyColliderIntRight-1, yToCheck) && !Globals.Blocks.IsVisible(cachedEnemyColliderIntRight, yToCheck)){
				if(Globals.Blocks.IsVisible(cachedEnemyColliderIntRight+1, yToCheck) || Globals.Blocks.IsVisible(cachedEnemyColliderIntRight+1, yToCheck+1)){
					//Hole!
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Looks for a leapable gap on the facing side: floor, then a gap, then floor again with
	/// nothing on top of the far floor.
	/// </summary>
	private bool TryLeap(){
		int yToCheck = (int)(cachedEnemyColliderFloatBottom-0.02f);
		
		if(_facingLeft){
			if(Globals.Blocks.IsVisible(cachedEnemyColliderIntLeft+1, yToCheck) && !Globals.Blocks.IsVisible(cachedEnemyColliderIntLeft, yToCheck) && Globals.Blocks.IsVisible(cachedEnemyColliderIntLeft-1, yToCheck) && !Globals.Blocks.IsVisible(cachedEnemyColliderIntLeft-1, yToCheck+1)){
				//Hole!
				return true;
			}
		}
		else{
			if(Globals.Blocks.IsVisible(cachedEnemyColliderIntRight-1, yToCheck) && !Globals.Blocks.IsVisible(cachedEnemyColliderIntRight, yToCheck) && Globals.Blocks.IsVisible(cachedEnemyColliderIntRight+1, yToCheck) && !Globals.Blocks.IsVisible(cachedEnemyColliderIntRight+1, yToCheck+1)){
				//Hole!
				return true;
			}
		}
		
		return false;
	}

	/// <summary>
	/// Applies damage and returns true only for the hit that kills. A damage of -1 kills outright,
	/// and a nonzero timeBetweenDamages drops hits that arrive sooner. Even a dropped hit sets
	/// damagedOnPauseChk and lets OYSE fire back.
	/// </summary>
	public bool TakeDamage(float damage, bool displayDamage, bool allowDrop, float timeBetweenDamages){
		//return true if dies
		
		if(_currHealth <= 0){//dead
			return false;
		}

		if(_enemyData.FamilyType != ENEMY_FAMILY.WALLSTAR || (_enemyData.FamilyType == ENEMY_FAMILY.WALLSTAR && !_attacking)){
			damagedOnPauseChk = true; //so can be damaged in r.O.F phase of wallstar
		}

		if(_enemyData.type == ENEMY_TYPE.OYSE && !_attacking){
			OyseAttack();
		}
		
		if(timeBetweenDamages != 0 && Time.time - _timeOfLastDamage < timeBetweenDamages){//so knockbacks all happen in the same time span
			return false;
		}

		_timeOfLastDamage = Time.time;

		if(!HealthBar.activeInHierarchy){
			HealthBar.SetActive(true);
		}
		
		bool res;
		
		if(damage == -1){
			//insta kill
			_currHealth = 0;
		}
		else{
			// A JAXER with status 2 takes a twentieth of the damage, but at least 1: 30 becomes
			// 1.5, and 10 becomes 1.
			if(_enemyData.type == ENEMY_TYPE.JAXER && jaxerSpawner.GetJaxerStatus() == 2){
				damage /= 20;
				damage = Mathf.Max(1, damage);
			}

			_currHealth -= damage;
			
			// Only the health actually lost is shown: 3 health and 5 damage leave -2, so 3 is
			// displayed.
			float damageTook = _currHealth >= 0 ? damage : damage + _currHealth;
			
			if(displayDamage && ((int)(damageTook)) != 0){
				Globals.LevelController.ftGroup.StartFT(EnemyCenter(), Consts.FLOATING_TEXT.TYPES.DAMAGE_ENEMY, GUIController.stringInts[(int)(damageTook)]);
			}

			// A hit may start a special effect that skips the ball's random roll, and
			// randomDirChange lets a dash or spin flip direction.
			StartSpecialEffect(EnemyCenterX(), EnemyCenterY(), false, true);
		}
		
		res = false;
		
		if(_currHealth <= 0){
			//dead
			Globals.DataStoreStats.NumEnemiesKilled[Globals.DataStoreGeneral.CurrWorldID]++;
			Globals.DataStoreStats.AchievementsEnemiesKilledChk();

			if(_enemyData.SizeX > 1){
				Globals.DataStoreEnemy.SetTemplateEnemyKillTime((int)EnemyCenterX(), (int)EnemyCenterY(), spawnedTemplateID);
			}

			if(allowDrop){
				bool physPickupDropped = false;
				
				// A dropChance of n drops the data's physics object with a 1 in n+1 chance; for
				// example, 4 gives 1 in 5. Otherwise a gem may drop, at the recorded cell when the
				// enemy's block vanished under it.
				if(_enemyData.dropChance != 0 && _enemyData.dropChance == UnityEngine.Random.Range(0, _enemyData.dropChance+1)){
					Globals.PhysObjectController.SpawnObject(EnemyCenter(), _enemyData.dropPhysObject, null, Globals.DataStoreInventory.GetItem((int)GAME_GRID_OBJECTS.PHYS_OBJ, _enemyData.dropPhysObject).DroppedLifeTime, false);
					physPickupDropped = true;
				}
				
				if(!physPickupDropped){
					if(_enemyData.OnBlocks == 0 || crawlBlockKilledOn.IsSet){
						Vector2 spawnPos = EnemyCenter();
						
						if(crawlBlockKilledOn.IsSet){
							spawnPos = (Vector2)crawlBlockKilledOn;
						}
						
						if(Globals.DataStoreInventory.SpawnPickup()) {
							int propType = -1;
							
							// Difficulty 3 always gives GEM_MED; otherwise each of the three gem
							// sizes has a one in three chance.
							if(Globals.DataStoreGeneral.DifficultyLevel == 3){
								propType = (int)PHYS_PICKUP.GEM_MED;
							}
							else{
								int diceRoll = UnityEngine.Random.Range(0, 3);
								switch(diceRoll){
								case 0:propType = (int)PHYS_PICKUP.GEM_TINY;break;
								case 1:propType = (int)PHYS_PICKUP.GEM_SMALL;break;
								case 2:propType = (int)PHYS_PICKUP.GEM_MED;break;
								}
							}
							
							Globals.PhysObjectController.SpawnObject(spawnPos, propType, null, Globals.DataStoreInventory.GetItem((int)GAME_GRID_OBJECTS.PHYS_OBJ, propType).DroppedLifeTime, false);
						}
					}
				}
			}
			
			res = true;
		}
		else{
			// The damage part's width is the fraction of health lost: 10 spawn health with 4 left
			// gives 0.6, and the bar is shifted by 0.375*(1-0.6)/2 = 0.075.
			Vector3 newScale = HealthBarDamage.transform.localScale; 
			newScale.x = (_enemyData.SpawnHealth-_currHealth)/_enemyData.SpawnHealth;
			HealthBarDamage.transform.localScale = newScale;
			
			Vector3 newLocalPos = HealthBarDamage.transform.localPosition;
			newLocalPos.x =  0.375f*(1-newScale.x)/2f;
			HealthBarDamage.transform.localPosition = newLocalPos;
			
			//Can't have played a FT and not damaged.
			StartCoroutine(theFlash.FlashIt());
			
			res = false;
		}
		
		return res;
	}

	private void DisplayHealthBarIfNeeded(){
		if(_enemyData.SpawnHealth != _currHealth){
			HealthBar.SetActive(true);
		}
	}
	
	/// <summary>
	/// At most one roll per second per type. A roll succeeds with a 1 in chance+1 probability, so 2
	/// gives one third and 0 always succeeds. Calls within a second of the last roll return false
	/// without rolling.
	/// </summary>
	private bool RandomChancePerSecond(int chanceType, int chance){
		bool yes = false;
		if(((Time.time)-_randomChanceStarTime[chanceType]) > 1){
			_randomChanceStarTime[chanceType] = Time.time;
			yes = (UnityEngine.Random.Range(0, chance+1) == 0);
		}
		return yes;
	}
	
	public int GetEnemyType(){
		return _enemyData.type;
	}
	
	/// <summary>
	/// A killed player counts as no lock for every check, without clearing the field.
	/// </summary>
	bool GetLockedOntoPlayer(){
		bool res;

		if(Globals.PlayerController.PlayerKilled()){
			res = false;
		}
		else{
			res = _lockedOntoPlayer;
		}

		return res;
	}
	
	/// <summary>
	/// Console test: a dur of 0 unfreezes projectiles; otherwise it fires once and freezes them
	/// after dur seconds.
	/// </summary>
	public System.Collections.IEnumerator DEVCONSOLE_EnemyFire(float dur){
		if(dur == 0){
			Projectiles.DEVCONSOLE_Freeze(false);
		}
		else{
			Projectiles.Fire(cachedEnemyCenter, _enemyData.ProjectileType, _enemyData.ProjectileSubType, EnemySlotNo, _enemyData.ProjectileFirePoints, _facingLeft);
			yield return new WaitForSeconds(dur);
			Projectiles.DEVCONSOLE_Freeze(true);
		}
	}

	public int GetEnemySpawnTemplateID(){
		return spawnedTemplateID;
	}

	/// <summary>
	/// Only sets the state; FixedUpdate swaps the animation on its next step.
	/// </summary>
	private void ChangeEnemyState(int newState){
		_currState = newState;
	}

	/// <summary>
	/// Starts a short leg of 0.5 to 2 units from here at a new speed for the current state. A free
	/// enemy also picks a random direction (Range(0,2)*2-1 gives -1 or 1) and ends any effect other
	/// than spin.
	/// </summary>
	private void GetNewMovement(){
		int dirStore = _currMoveDir;

		if(!GetLockedOntoPlayer()){
			_currMoveDir = UnityEngine.Random.Range(0, 2)*2-1;
			if(_specialEffectType != 1){
				StopSpecialEffect(false, false);
			}
		}

		if(dirStore != _currMoveDir){
			_timeSinceObviousMove = Time.time;
		}

		_currStartPoint = cachedEnemyCenter;
		_currMoveDist = UnityEngine.Random.Range(.5f, 2.0f);//Larger numbers are too jumpy
		_currSpeed = UnityEngine.Random.Range(_enemyData.StateSpeedMin[_currState], _enemyData.StateSpeedMax[_currState]); //range
	}
}
