/*
 * Moves one pooled arcing projectile toward the player. FireProjectile aims at a jittered point
 * near the player's body, adds a lead if the player runs away, and sets a control point beside the
 * midpoint. Update follows the curve from Utils.CalculateBezierPoint until the target is passed,
 * then flies straight on. Each frame it faces its heading, impacts on visible blocks and swaps
 * lights and sorting when InLiquid changes. It returns to the pool after 1 s.
 * EnemyProjectileType5Trigger routes contacts to TriggerEnter, which stops the projectile at doors
 * or blocks and makes it hit the player.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class EnemyProjectileType5Nav : MonoBehaviour
{
	public EnemyProjectiles TheController;

	public EnemyProjectileType5 TheType;
	public GameObject TheProjectile;
	public GameObject TheImpact;
	public SortingGroup TheSortingGroup;

	// projectile
	public ParticleSystem ProjectileParticleGlow;
	public ParticleSystem ProjectileParticleTrialLinger;
	public Light ProjectileLight;
	private ParticleSystem.MainModule ProjectileParticleGlowColor;
	private ParticleSystem.MainModule ProjectileParticleTrailLingerColor;

	// impact
	public ParticleSystem ImpactParticleMain;
	public ParticleSystem ImpactParticleGlow;
	public ParticleSystem ImpactParticleDust;
	public Light ImpactLight;

	private ParticleSystem.ColorOverLifetimeModule ImpactParticleMainCOL;
	private ParticleSystem.ColorOverLifetimeModule ImpactParticleGlowCOL;
	private ParticleSystem.ColorOverLifetimeModule ImpactParticleDustCOL;

	public ParticleSystemRenderer ProjectileParticleMainRenderer;
	public ParticleSystemRenderer ProjectileParticleTrailRenderer;
	public TrailRenderer ProjectileParticleTrail2Renderer;
	public ParticleSystemRenderer ProjectileParticleTrailLingerRenderer;
	public ParticleSystemRenderer ImpactParticleDustRenderer;

	private float currentDuration;
	private Vector3 startPos;
	private Vector3 endPos;
	private Vector3 cp;
	private float dist;
	private float speed;
	private bool extendedFlight;
	private Vector3 dir;
	private float lt;

	private float baseSpeed = 10f;
	private EnemyProjectileData epd;
	private EnemyProjectileImpact epi;
	private int lastSubType = -1;

	private void Awake()
	{
		// The data and impact components are cached once, because FireProjectile and Update use
		// them on every flight.
		epd = TheProjectile.GetComponent<EnemyProjectileData>();
		epi = TheImpact.GetComponent<EnemyProjectileImpact>();

		ProjectileParticleGlowColor = ProjectileParticleGlow.main;
		ProjectileParticleTrailLingerColor = ProjectileParticleTrialLinger.main;

		ImpactParticleMainCOL = ImpactParticleMain.colorOverLifetime;
		ImpactParticleGlowCOL = ImpactParticleGlow.colorOverLifetime;
		ImpactParticleDustCOL = ImpactParticleDust.colorOverLifetime;

		int subType = 0;
		// The only listed world maps to 0, the same as the default, so every world starts with
		// subtype 0.
		switch(Globals.DataStoreGeneral.CurrWorldID)
		{
			case 3: subType = 0; break;
		}
		
		SetNewColor(subType);
		gameObject.SetActive(false);
	}

	public void FireProjectile(Vector3 sp, int subType)
	{
		if (lastSubType != subType)
		{
			SetNewColor(subType);
		}

		// Cleared so that a reused projectile does not begin its flight in the liquid state.
		epd.InLiquid = false;

		currentDuration = 0f;
		startPos = sp;

		endPos = Globals.PlayerController.PlayerInfo.TheBody.transform.position +
			new Vector3(Random.Range(-0.8f, 0.8f), Random.Range(-0.8f, 0.8f), 0f);

		// if player is moving to direction, add a small distance to his direction
		if (Globals.PlayerController.PlayerInfo.TheRB.velocity.x < 0 &&
			Globals.PlayerController.PlayerInfo.TheBody.transform.position.x < startPos.x)
		{
			endPos += new Vector3(-1, 0, 0);
		}

		if (Globals.PlayerController.PlayerInfo.TheRB.velocity.x > 0 &&
			Globals.PlayerController.PlayerInfo.TheBody.transform.position.x > startPos.x)
		{
			endPos += new Vector3(1, 0, 0);
		}

		Vector3 cho = startPos + (endPos - startPos) / 2f;
		Vector3 dif = cho - startPos;
		// This is the unit perpendicular to the start-to-midpoint vector. For example, start (0,0)
		// and end (4,0) give a midpoint of (2,0) and pvc (0,-1); the player is to the right, so
		// the flip gives (0,1) and cp becomes (2,0.4). A player on the left gives cp (-2,0.4), so
		// level shots bow upward.
		Vector3 pvc = new Vector2(cho.y - startPos.y, startPos.x - cho.x) / dif.magnitude;

		if (Globals.PlayerController.PlayerInfo.TheBody.transform.position.x > startPos.x)
		{
			pvc *= -1;
		}

		cp = cho + pvc * 0.4f;
		// This distance is the divisor in Update's curve parameter, so it sets how long the curved
		// part lasts.
		dist = Vector2.Distance(startPos, endPos);

		transform.position = startPos;
		transform.eulerAngles = Vector3.zero;

		dir = endPos - startPos;
		if (dir != Vector3.zero)
		{
			// Subtracting 90 degrees turns the object's local up axis to point along dir.
			transform.rotation = Quaternion.AngleAxis(Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg - 90f, Vector3.forward);
		}

		// The speed is 9 to 11 units per second.
		speed = baseSpeed + Random.Range(-1f, 1f);

		extendedFlight = false;

		// This turns Update back on, since DoImpact switches the component off.
		enabled = true;

		TheProjectile.SetActive(true);
		TheImpact.SetActive(false);

		ProjectileLight.enabled = true;
		ImpactLight.enabled = true;

		// The sorting is reset in case the previous flight ended in liquid.
		TheSortingGroup.sortingLayerName = "Player";
		TheSortingGroup.sortingOrder = 10;

		gameObject.SetActive(true);
	}

	private void SetNewColor(int subType)
	{
		ProjectileLight.color = TheType.ProjectileSubTypes[subType].ProjectileSubTypeLight;
		ImpactLight.color = TheType.ProjectileSubTypes[subType].ProjectileSubTypeImpactLight;

		ProjectileParticleGlowColor.startColor = TheType.ProjectileSubTypes[subType].ProjectileSubTypeGlowColor;
		ProjectileParticleTrailLingerColor.startColor = TheType.ProjectileSubTypes[subType].ProjectileSubTypeTrailLingerColor;

		ImpactParticleMainCOL.color = TheType.ProjectileSubTypes[subType].ProjectileSubTypeImpactColorMain;
		ImpactParticleGlowCOL.color = TheType.ProjectileSubTypes[subType].ProjectileSubTypeImpactGlowColor;
		ImpactParticleDustCOL.color = TheType.ProjectileSubTypes[subType].ProjectileSubTypeImpactDustColor;

		ProjectileParticleMainRenderer.material = TheType.ProjectileSubTypes[subType].ProjectileSubTypeMat;
		ProjectileParticleTrailRenderer.material = TheType.ProjectileSubTypes[subType].ProjectileSubTypeMat;
		ProjectileParticleTrail2Renderer.material = TheType.ProjectileSubTypes[subType].ProjectileSubTypeMatTrail;
		ProjectileParticleTrailLingerRenderer.material = TheType.ProjectileSubTypes[subType].ProjectileSubTypeMat;
		
		ImpactParticleDustRenderer.material = TheType.ProjectileSubTypes[subType].ProjectileSubTypeMat;

		lastSubType = subType;
	}

	private void Update()
	{
		if (Time.timeScale == 0f)
		{
			return;
		}

		float ct = 0f;
		// ct is the fraction of the curve covered so far. For example, with dist 5 and speed 10,
		// ct is 0.5 after 0.25 s and 1 after 0.5 s.
		ct = currentDuration * speed / dist;

        if (ct > 1 && !extendedFlight)
        {
			startPos = endPos;
			// The new end lies 1000 times the last heading beyond the old target, far enough that
			// the 1 s lifetime ends long before the projectile gets there.
			endPos = endPos + dir * 1000;
			dist = Vector2.Distance(startPos, endPos);
			lt = 0f;
			extendedFlight = true;
		}

		Vector3 p1;
		if (extendedFlight)
		{
			// Adding speed/dist per second makes the straight leg move at speed units per second.
			lt += Time.deltaTime * speed / dist;
			p1 = Vector2.Lerp((Vector2)startPos, (Vector2)endPos, lt);
		}
		else
		{
			p1 = Utils.CalculateBezierPoint(ct,
					startPos,
					endPos,
					cp);
		}

		// The heading points to the current end point, so during extended flight it points along
		// the straight line.
		dir = endPos - transform.position;
		if (dir != Vector3.zero)
		{
			transform.rotation = Quaternion.AngleAxis(Mathf.Atan2(dir.y, dir.x) *
				Mathf.Rad2Deg - 90f, Vector3.forward);
		}

		transform.position = p1;

		currentDuration += Time.deltaTime;

		// lightforge door has a block!
		if (Globals.Blocks.IsVisible((int)transform.position.x, (int)transform.position.y))
		{
			DoImpact(transform.position);
		}

		// The lifetime counts from firing and does not depend on whether the projectile is still
		// curving or flying straight.
		if (currentDuration >= 1f)
		{
			TheController.OneLessProjectile();
			gameObject.SetActive(false);
		}

		// The enabled state of ProjectileLight records which mode is in use, so the lights and
		// sorting are swapped only when InLiquid changes. In liquid, the projectile is drawn on
		// TilesFG at order -1.
		if (epd.InLiquid && ProjectileLight.enabled)
		{
			ProjectileLight.enabled = false;
			ImpactLight.enabled = false;

			TheSortingGroup.sortingLayerName = "TilesFG";
			TheSortingGroup.sortingOrder = -1;
		}

		if (!epd.InLiquid && !ProjectileLight.enabled)
		{
			ProjectileLight.enabled = true;
			ImpactLight.enabled = true;

			TheSortingGroup.sortingLayerName = "Player";
			TheSortingGroup.sortingOrder = 10;
		}
	}

	/// <summary>
	/// The two checks are independent, so a contact with a door or block deactivates the projectile
	/// and then still goes on to the player-tag check.
	/// </summary>
	public void TriggerEnter(GameObject other)
	{
		// touched a door or a block which had a lock? = stop!
		if (other.layer == Consts.LAYERS.INDEX.DOORS ||
			other.layer == Consts.LAYERS.INDEX.PHYS_BLOCKS)
		{
			TheController.OneLessProjectile();
			gameObject.SetActive(false);
		}

		if (other.CompareTag("ThePlayerTag"))
		{
			DoImpact(Globals.PlayerController.transform.position);
			TheController.ProjectileImpactPlayer(false, -1f, 0f, 0f);
		}
	}

	/// <summary>
	/// This hides the flying visuals, starts the impact effect, moves it to impactPos, and switches
	/// off this component's Update.
	/// </summary>
	private void DoImpact(Vector3 impactPos)
	{
		TheProjectile.SetActive(false);

		epi.EnableImpact();
		
		TheImpact.transform.position = impactPos;
		enabled = false;
	}
}
