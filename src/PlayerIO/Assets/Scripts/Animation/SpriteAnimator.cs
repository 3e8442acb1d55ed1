/*
 * Plays frame animations from a sprite atlas by rewriting the four UVs of a quad mesh whenever
 * elapsed time crosses a frame boundary. AnimationSet looks up the atlas entry in
 * SpriteInfo.AtlasInfo, picks the quad mesh and material for that atlas, and resets timing; Update
 * then advances _CurrFrame from the start time and frame duration, and UpdateUVs maps that frame
 * to atlas coordinates. An optional intro sequence set with InitSwapSprite plays first while the
 * requested sprite waits in the swap fields until the intro's first cycle ends; SwapSprite with
 * letFinish instead queues a sprite for the next loop. The component pauses by disabling itself
 * (on stop, on a frozen last frame, or off screen in fixture or visibility mode), and callbacks
 * report the intro's end, the frozen last frame and the stop.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpriteAnimator : MonoBehaviour
{
	/// <summary>
	/// Index and flip last written to the mesh UVs; -2 matches no real frame, so resetting it to -2
	/// forces UpdateUVs to rewrite.
	/// </summary>
	private float lastUVSpriteID = -2f;

	private int lastUVFlip = -2;

	public MeshFilter _TheMeshF;

	public MeshRenderer _TheMeshR;

	public GameObject AminLights;

	public Light[] AnimIndLights;

	public bool Running;

	public bool RunDuringFreeze;

	public bool Debug;

	/// <summary>
	/// Quad meshes indexed by their size in atlas cells, filled by AnimationAddMesh; AnimationSet
	/// selects from here, so each size must be added before a sprite of that size is set.
	/// </summary>
	private Mesh[,] _TheMeshMatrix = new Mesh[5, 5];

	private int _SpriteID;

	private int _CurrFrame;

	private int _MaxFrames;

	private float _AminSpeed;

	/// <summary>
	/// -1 means timing has not begun: the next Update stamps the current time and writes the first
	/// frame's UVs.
	/// </summary>
	private float _AminStartTime = -1f;

	private int _AtlasID = -1;

	private bool _Loop;

	private bool _FlipX;

	private float _Delay;

	private float _DelayStartTime;

	private bool _Lights;

	private int _lastSpriteID = -1;

	private int _lastSpriteSubType = -1;

	private int _lastDir;

	private int _lastInitSpriteType = -1;

	private float _lastSpeed = -1f;

	private int _SizeX;

	private int _SizeY;

	/// <summary>
	/// Sprite type of the pending intro set by InitSwapSprite, or -1 when none; the _Swap fields
	/// hold the sprite to switch to when it ends.
	/// </summary>
	private int _InitSpriteType = -1;

	private int _InitSpriteID;

	private int _InitSpriteSubType;

	private float _InitSpeed;

	private int _SwapSpriteType;

	private int _SwapSpriteID;

	private int _SwapSpriteSubType;

	private float _SwapSpeed;

	private bool _FixturesAtlas;

	private bool _PauseOnNotVisible;

	private int _lastMeshSizeX = 1;

	private int _lastMeshSizeY = 1;

	private bool _FreezeOnLastFrame;

	private GameObject goToDisableAtEnd;

	private System.Action initCallBack;

	private System.Action freezeOnLastFrameCallBack;

	private System.Action stopCallBack;

	private int _dir = 1;

	private bool _fadeLight;

	private float _fadeLightDuration;

	private Color32 _fadeLightEndColor;

	private float _fadeLightLerp;

	private bool _fadeLightOut;

	private float _fadeIntensity;

	private bool pulseColor;

	/// <summary>
	/// Sprite queued by SwapSprite with letFinish; -1 means nothing queued, otherwise Update
	/// switches to it when the current loop wraps.
	/// </summary>
	private int _nextCycleSpriteType = -1;

	private int _nextCycleSpriteID;

	private int _nextCycleSpriteSubType;

	private float _nextCycleSpeed;

	/// <summary>
	/// V coordinate of the sequence's first cell, used by UpdateUVs to detect a frame that has
	/// wrapped onto another atlas row.
	/// </summary>
	private float spriteStartY;

	private bool _lastUnlitShader;

	private Color currColor;

	/// <summary>
	/// UV buffer for the quad's four corners, refilled in place by UpdateUVs.
	/// </summary>
	private List<Vector2> _TheMeshUVs = new List<Vector2>
	{
		new Vector2(0f, 0f),
		new Vector2(0f, 0f),
		new Vector2(0f, 0f),
		new Vector2(0f, 0f)
	};

	private void Update()
	{
		// Paused game time halts the animation unless RunDuringFreeze is set, which also switches
		// to unscaled time so frames keep advancing.
		if (Time.timeScale == 0f && !RunDuringFreeze)
		{
			return;
		}
		float currentTime = Time.time;
		float deltaTime = Time.deltaTime;
		if (RunDuringFreeze)
		{
			currentTime = Time.unscaledTime;
			deltaTime = Time.unscaledDeltaTime;
		}
		// A start delay from AnimationSet holds everything, light fades included, until it elapses
		// once.
		if (_Delay != 0f)
		{
			if (currentTime - _DelayStartTime < _Delay)
			{
				return;
			}
			_Delay = 0f;
		}
		// The fade runs in two phases of _fadeLightDuration each: intensity falls from the stored
		// level to zero, the end color is applied, then intensity rises back.
		if (_fadeLight)
		{
			if (_fadeLightOut)
			{
				AminLights.GetComponent<Light>().intensity = Mathf.Lerp(_fadeIntensity, 0f, _fadeLightLerp);
				if (_fadeLightLerp < 1f)
				{
					_fadeLightLerp += deltaTime / _fadeLightDuration;
				}
				else
				{
					AminLights.GetComponent<Light>().color = _fadeLightEndColor;
					_fadeLightLerp = 0f;
					_fadeLightOut = false;
				}
			}
			else
			{
				AminLights.GetComponent<Light>().intensity = Mathf.Lerp(0f, _fadeIntensity, _fadeLightLerp);
				if (_fadeLightLerp < 1f)
				{
					_fadeLightLerp += deltaTime / _fadeLightDuration;
				}
				else
				{
					_fadeLight = false;
				}
			}
		}
		if (_AminStartTime == -1f)
		{
			_AminStartTime = currentTime;
			UpdateUVs();
		}
		// With no intro pending, a freeze-on-last-frame or single-frame animation at its last
		// frame disables the component; the callback is cleared before the call so it fires only
		// once.
		if (_InitSpriteType == -1 && (_FreezeOnLastFrame || _MaxFrames == 1) && _CurrFrame == _MaxFrames - 1)
		{
			base.enabled = false;
			if (_FreezeOnLastFrame && freezeOnLastFrameCallBack != null)
			{
				System.Action lastFrameCallBack = freezeOnLastFrameCallBack;
				freezeOnLastFrameCallBack = null;
				lastFrameCallBack();
			}
			return;
		}
		// When the time-derived frame differs from the shown one, the shown frame still steps by
		// one per Update; e.g. 0.35 s elapsed at 0.1 s per frame gives 3, and from frame 1 it
		// takes two Updates to reach it.
		int elapsedFrame = (int)((currentTime - _AminStartTime) / _AminSpeed);
		if (elapsedFrame != _CurrFrame)
		{
			// Flash rises from 0 to 0.4 over frames 0 to 4 and falls back to 0.1 by frame 7; any
			// other frame sets 0.
			if (pulseColor)
			{
				float flashAmount = 0f;
				switch (elapsedFrame)
				{
				case 0:
					flashAmount = 0f;
					break;
				case 1:
					flashAmount = 0.1f;
					break;
				case 2:
					flashAmount = 0.2f;
					break;
				case 3:
					flashAmount = 0.3f;
					break;
				case 4:
					flashAmount = 0.4f;
					break;
				case 5:
					flashAmount = 0.3f;
					break;
				case 6:
					flashAmount = 0.2f;
					break;
				case 7:
					flashAmount = 0.1f;
					break;
				}
				_TheMeshR.material.SetFloat("_FlashAmount", flashAmount);
			}
			// Wrapping waits until the last frame has been shown: on loop an intro hands over to
			// the swap sprite or a queued sprite takes over, then the frame goes to -1 so the
			// increment below lands on 0 with a fresh start time.
			if (_CurrFrame >= _MaxFrames - 1)
			{
				if (_Loop)
				{
					if (_InitSpriteType != -1)
					{
						InitFinshed();
					}
					else if (_nextCycleSpriteType != -1)
					{
						SpriteInfo.AtlasData atlasData = SpriteInfo.AtlasInfo[_nextCycleSpriteType][_nextCycleSpriteID][_nextCycleSpriteSubType];
						_SpriteID = atlasData.AtlasIndexStart;
						_MaxFrames = atlasData.AtlasIndexNum;
						spriteStartY = CalcSpriteY(_SpriteID);
						_AminSpeed = _nextCycleSpeed;
						_nextCycleSpriteType = -1;
					}
					_CurrFrame = -1;
					_AminStartTime = currentTime;
				}
				else
				{
					AnimationStop();
					return;
				}
			}
			_CurrFrame++;
			UpdateUVs();
		}
	}

	/// <summary>
	/// Drops a pending intro without switching to the stored sprite or firing its callback.
	/// </summary>
	public void HardResetInit()
	{
		_InitSpriteType = -1;
	}

	/// <summary>
	/// Rebases the start time so the current frame and the time already spent in it are kept under
	/// the new speed; e.g. at frame 2 with 0.1 s frames, 0.03 s in, switching to 0.2 sets start to
	/// now − 0.4 − 0.03.
	/// </summary>
	public void SetAnimSpeed(float speed)
	{
		float timeIntoFrame = Time.time - _AminStartTime - _CurrFrame * _AminSpeed;
		_AminStartTime = Time.time - speed * _CurrFrame - timeIntoFrame;
		_AminSpeed = speed;
	}

	/// <summary>
	/// Ends the intro by loading the stored swap sprite's atlas range and speed; frame and start
	/// time are left to the caller, and Update resets them. The init callback runs before being
	/// cleared, and an off-screen object in pause mode is paused again.
	/// </summary>
	private void InitFinshed()
	{
		if (_InitSpriteType != -1)
		{
			SpriteInfo.AtlasData atlasData = SpriteInfo.AtlasInfo[_SwapSpriteType][_SwapSpriteID][_SwapSpriteSubType];
			_SpriteID = atlasData.AtlasIndexStart;
			_MaxFrames = atlasData.AtlasIndexNum;
			spriteStartY = CalcSpriteY(_SpriteID);
			_AminSpeed = _SwapSpeed;
			_InitSpriteType = -1;
			if (initCallBack != null)
			{
				initCallBack();
				initCallBack = null;
			}
			if (!_TheMeshR.isVisible && _PauseOnNotVisible)
			{
				base.enabled = false;
			}
		}
	}

	public void AnimationFreeze(bool freeze)
	{
		base.enabled = !freeze;
	}

	/// <summary>
	/// Fixture mode makes AnimationSet leave the current mesh in place and pauses while off screen;
	/// the component stays disabled until AnimationSet or OnBecameVisible enables it.
	/// </summary>
	public void AnimationSetFixture()
	{
		_FixturesAtlas = true;
		_PauseOnNotVisible = true;
		base.enabled = false;
	}

	public void AnimationSetVisPerf()
	{
		_PauseOnNotVisible = true;
		base.enabled = false;
	}

	/// <summary>
	/// Both indices must lie within the 5×5 matrix; the mesh gets an empty normals array.
	/// </summary>
	public void AnimationAddMesh(int x, int y, bool centralize = false)
	{
		_TheMeshMatrix[x, y] = Utils.CreateQuadMesh(x, y, centralize);
		_TheMeshMatrix[x, y].normals = new Vector3[0];
		_TheMeshMatrix[x, y].name = "SpriteAnimatorMesh" + x + "x" + y;
	}

	/// <summary>
	/// Both material setters index by _AtlasID, so they rely on AnimationSet having chosen an
	/// atlas.
	/// </summary>
	public void AnimationSetColorMat()
	{
		_TheMeshR.material = Globals.LevelController.SpriteAtlasColor[_AtlasID];
	}

	public void AnimationSetFlashMat()
	{
		_TheMeshR.material = Globals.LevelController.SpriteAtlasFlash[_AtlasID];
	}

	public Color AnimationGetColorVal()
	{
		return _TheMeshR.material.GetColor("_Color");
	}

	/// <summary>
	/// currColor keeps the last set color so AnimationSetColorAlpha can change just its alpha.
	/// </summary>
	public void AnimationSetColorVal(Color col)
	{
		_TheMeshR.material.SetColor("_Color", col);
		currColor = col;
	}

	public void AnimationSetColorAlpha(float alpha)
	{
		currColor.a = alpha;
		_TheMeshR.material.SetColor("_Color", currColor);
	}

	public void AnimationPulseColor(bool enable)
	{
		pulseColor = enable;
	}

	public void AnimationSetFlashColorVal(Color col)
	{
		_TheMeshR.material.SetColor("_FlashColor", col);
	}

	public int AnimationGetCurrFrame()
	{
		return _CurrFrame;
	}

	/// <summary>
	/// Loads a sprite sequence, choosing mesh, material and size, and restarts timing from frame 0.
	/// autoStart 0 shows and runs it; 2 shows the first frame but stays disabled and turns off
	/// pause-on-invisible; any other value hides the mesh. Any queued sprite, freeze, registered
	/// object, light fade and pulse are cleared.
	/// </summary>
	public void AnimationSet(int spriteType, int spriteID, int spriteSubType, float aminSpeed, float sizeInc = 0f, bool loop = true, bool flipX = false, bool lights = false, int autoStart = 0, bool unLitShader = false, int sizeX = 1, int sizeY = 1, float delayStart = 0f)
	{
		int setSpriteType = spriteType;
		int setSpriteID = spriteID;
		int setSpriteSubType = spriteSubType;
		float setSpeed = aminSpeed;
		// While an intro is pending, the requested sprite is stored for later and the intro sprite
		// is loaded instead.
		if (_InitSpriteType != -1)
		{
			_SwapSpriteType = spriteType;
			_SwapSpriteID = spriteID;
			_SwapSpriteSubType = spriteSubType;
			_SwapSpeed = aminSpeed;
			setSpriteType = _InitSpriteType;
			setSpriteID = _InitSpriteID;
			setSpriteSubType = _InitSpriteSubType;
			setSpeed = _InitSpeed;
		}
		SpriteInfo.AtlasData atlasData = SpriteInfo.AtlasInfo[setSpriteType][setSpriteID][setSpriteSubType];
		if (!_FixturesAtlas)
		{
			// Mesh size is the cell count scaled by the atlas's block sprite size over 128; e.g. a
			// size of 256 with sizeX and sizeY of 1 selects the [2,2] mesh.
			int meshSizeX = sizeX * (Consts.SPRITES.BLOCK_SPRITE_SIZE[atlasData.AtlasNum] / 128);
			int meshSizeY = sizeY * (Consts.SPRITES.BLOCK_SPRITE_SIZE[atlasData.AtlasNum] / 128);
			if (_lastMeshSizeX != meshSizeX || _lastMeshSizeY != meshSizeY)
			{
				_TheMeshF.mesh = _TheMeshMatrix[meshSizeX, meshSizeY];
				_lastMeshSizeX = meshSizeX;
				_lastMeshSizeY = meshSizeY;
			}
		}
		// The material is reassigned only when the atlas or shader choice changes, so repeated
		// calls on the same atlas keep it.
		if (_AtlasID != atlasData.AtlasNum || _lastUnlitShader != unLitShader)
		{
			if (unLitShader)
			{
				_TheMeshR.material = Globals.LevelController.SpriteAtlasUnlit[atlasData.AtlasNum];
			}
			else
			{
				_TheMeshR.material = Globals.LevelController.SpriteAtlas[atlasData.AtlasNum];
			}
			_lastUnlitShader = unLitShader;
		}
		_SpriteID = atlasData.AtlasIndexStart;
		_MaxFrames = atlasData.AtlasIndexNum;
		_AminSpeed = setSpeed;
		_AtlasID = atlasData.AtlasNum;
		// Must follow the _AtlasID assignment, since CalcSpriteY indexes the atlas tables by it.
		spriteStartY = CalcSpriteY(_SpriteID);
		_CurrFrame = 0;
		_Loop = loop;
		_FlipX = flipX;
		_AminStartTime = -1f;
		_Lights = lights;
		_SizeX = sizeX;
		_SizeY = sizeY;
		_nextCycleSpriteType = -1;
		_FreezeOnLastFrame = false;
		goToDisableAtEnd = null;
		_fadeLight = false;
		pulseColor = false;
		_Delay = delayStart;
		_DelayStartTime = Time.time;
		if (sizeInc != 0f)
		{
			base.gameObject.transform.localScale = new Vector3(1f + sizeInc, 1f + sizeInc, 1f);
		}
		if (autoStart == 0)
		{
			Running = true;
		}
		if (autoStart == 0 && (bool)AminLights)
		{
			AminLights.SetActive(_Lights);
		}
		// Forces UpdateUVs to rewrite even if index and flip match the previous sprite.
		lastUVSpriteID = -2f;
		UpdateUVs();
		_TheMeshR.enabled = (autoStart == 0 || autoStart == 2);
		// In pause-on-invisible mode an off-screen object stays disabled until OnBecameVisible.
		if (!_PauseOnNotVisible || _TheMeshR.isVisible)
		{
			base.enabled = _TheMeshR.enabled;
		}
		if (autoStart == 2)
		{
			base.enabled = false;
			_PauseOnNotVisible = false;
		}
		// A pending intro always runs so it can reach its swap, even when hidden or paused.
		if (_InitSpriteType != -1 && !base.enabled)
		{
			base.enabled = true;
		}
		// Records what is playing so SwapSprite can skip an identical request; with an intro
		// pending these are the intro's ids.
		_lastSpriteID = setSpriteID;
		_lastSpriteSubType = setSpriteSubType;
		_lastDir = 1;
		_lastSpeed = setSpeed;
		_lastInitSpriteType = _InitSpriteType;
	}

	/// <summary>
	/// Each fade phase lasts half the animation; e.g. 8 frames at 0.05 s gives 0.2 s, and with
	/// integer halving 7 frames gives 0.15 s. The light's current intensity is the level it returns
	/// to.
	/// </summary>
	public void AnimationLightFade(Color32 startCol, Color32 endCol)
	{
		AminLights.GetComponent<Light>().color = startCol;
		AminLights.SetActive(true);
		_fadeIntensity = AminLights.GetComponent<Light>().intensity;
		_fadeLightEndColor = endCol;
		_fadeLightDuration = _MaxFrames / 2 * _AminSpeed;
		_fadeLightLerp = 0f;
		_fadeLightOut = true;
		_fadeLight = true;
	}

	public void AnimationStart()
	{
		AmintationStartInternal();
	}

	/// <summary>
	/// Places the animation and draws it on the TilesFG layer at order -1 when the block under it
	/// is liquid, otherwise on SortLayerEnemyExp.
	/// </summary>
	public void AnimationStart(float x, float y)
	{
		base.gameObject.transform.localPosition = new Vector2(x, y);
		string sortingLayerName = "SortLayerEnemyExp";
		int sortingOrder = 0;
		if (Globals.Blocks.IsLiquid((int)x, (int)y))
		{
			sortingLayerName = "TilesFG";
			sortingOrder = -1;
		}
		_TheMeshR.sortingLayerName = sortingLayerName;
		_TheMeshR.sortingOrder = sortingOrder;
		AmintationStartInternal();
	}

	/// <summary>
	/// Restarts from frame 0 and drops any queued sprite; timing begins at the next Update.
	/// </summary>
	private void AmintationStartInternal()
	{
		_CurrFrame = 0;
		_AminStartTime = -1f;
		_nextCycleSpriteType = -1;
		if ((bool)AminLights)
		{
			AminLights.SetActive(_Lights);
		}
		_TheMeshR.enabled = true;
		base.enabled = true;
		Running = true;
	}

	public void SetInitCallBack(System.Action cb)
	{
		initCallBack = cb;
	}

	public void SetFreezeOnLastFrameCallBack(System.Action cb)
	{
		freezeOnLastFrameCallBack = cb;
	}

	public void SetStopCallBack(System.Action cb)
	{
		stopCallBack = cb;
	}

	/// <summary>
	/// stopCallBack is not cleared here, unlike the freeze callback, so it fires on every later
	/// stop as well.
	/// </summary>
	private void AnimationStop()
	{
		if ((bool)AminLights)
		{
			AminLights.SetActive(false);
		}
		_TheMeshR.enabled = false;
		base.enabled = false;
		_InitSpriteType = -1;
		Running = false;
		if ((bool)goToDisableAtEnd)
		{
			goToDisableAtEnd.SetActive(false);
		}
		if (stopCallBack != null)
		{
			stopCallBack();
		}
	}

	public void AninmationSetGODisable(GameObject go)
	{
		goToDisableAtEnd = go;
	}

	/// <summary>
	/// Without a pending intro, flipping restarts the sequence from frame 0; forceUpdate writes the
	/// flipped UVs at once.
	/// </summary>
	public void AnimationFlipX(bool forceUpdate)
	{
		if (_InitSpriteType == -1)
		{
			_CurrFrame = 0;
			_AminStartTime = -1f;
			_nextCycleSpriteType = -1;
		}
		_FlipX = !_FlipX;
		base.enabled = true;
		if (forceUpdate)
		{
			UpdateUVs();
		}
	}

	public void AnimationSetFlip(bool flip)
	{
		_FlipX = flip;
	}

	/// <summary>
	/// Takes effect on the next AnimationSet or SwapSprite, which then play this sprite first.
	/// Resetting _lastSpriteID keeps the next SwapSprite from being skipped as a duplicate, and the
	/// cleared callback means SetInitCallBack must come after this call.
	/// </summary>
	public void InitSwapSprite(int spriteType, int spriteID, int spriteSubType, float speed)
	{
		_InitSpriteType = spriteType;
		_InitSpriteID = spriteID;
		_InitSpriteSubType = spriteSubType;
		_InitSpeed = speed;
		_lastSpriteID = -1;
		initCallBack = null;
	}

	public void FreezeOnLastFrame(bool freeze)
	{
		_FreezeOnLastFrame = freeze;
		if (!_FreezeOnLastFrame)
		{
			base.enabled = true;
		}
	}

	/// <summary>
	/// Direction changes the cell order in UpdateUVs and is part of SwapSprite's duplicate check.
	/// </summary>
	public void Reverse(bool reverse)
	{
		_dir = ((!reverse) ? 1 : (-1));
		base.enabled = true;
	}

	/// <summary>
	/// Disabling mid-intro completes it at once; an interrupted light fade is set to its end color
	/// and stored intensity.
	/// </summary>
	public void OnDisable()
	{
		if (_InitSpriteType != -1)
		{
			InitFinshed();
		}
		if (_fadeLight)
		{
			AminLights.GetComponent<Light>().color = _fadeLightEndColor;
			AminLights.GetComponent<Light>().intensity = _fadeIntensity;
		}
	}

	public void SetLoop(bool loop)
	{
		_Loop = loop;
	}

	/// <summary>
	/// Unlike AnimationSet, keeps the current atlas, material, mesh, cell size, flip and loop
	/// setting, and only replaces the frame range and speed, restarting from frame 0.
	/// </summary>
	public void SwapSprite(int spriteType, int spriteID, int spriteSubType, float speed, bool letFinish = false)
	{
		int setSpriteType = spriteType;
		int setSpriteID = spriteID;
		int setSpriteSubType = spriteSubType;
		float setSpeed = speed;
		// A request matching the last id, sub type, direction, speed and intro state leaves
		// playback running; the sprite type is not compared.
		if (spriteID == _lastSpriteID && spriteSubType == _lastSpriteSubType && _dir == _lastDir && speed == _lastSpeed && _InitSpriteType == _lastInitSpriteType)
		{
			return;
		}
		_lastSpriteID = spriteID;
		_lastSpriteSubType = spriteSubType;
		_lastDir = _dir;
		_lastSpeed = speed;
		_lastInitSpriteType = _InitSpriteType;
		if (_InitSpriteType != -1)
		{
			_SwapSpriteType = spriteType;
			_SwapSpriteID = spriteID;
			_SwapSpriteSubType = spriteSubType;
			_SwapSpeed = speed;
			setSpriteType = _InitSpriteType;
			setSpriteID = _InitSpriteID;
			setSpriteSubType = _InitSpriteSubType;
			setSpeed = _InitSpeed;
		}
		else if (letFinish)
		{
			_nextCycleSpriteType = spriteType;
			_nextCycleSpriteID = spriteID;
			_nextCycleSpriteSubType = spriteSubType;
			_nextCycleSpeed = speed;
			return;
		}
		_nextCycleSpriteType = -1;
		SpriteInfo.AtlasData atlasData = SpriteInfo.AtlasInfo[setSpriteType][setSpriteID][setSpriteSubType];
		_SpriteID = atlasData.AtlasIndexStart;
		_MaxFrames = atlasData.AtlasIndexNum;
		spriteStartY = CalcSpriteY(_SpriteID);
		_AminSpeed = setSpeed;
		_CurrFrame = 0;
		_AminStartTime = -1f;
		UpdateUVs();
		if ((bool)AminLights)
		{
			AminLights.SetActive(_Lights);
		}
		_TheMeshR.enabled = true;
		Running = true;
		base.enabled = true;
	}

	/// <summary>
	/// Moves the sequence's start cell in place, keeping frame, frame count and timing.
	/// </summary>
	public void SwapAnimIdenitcalSet(int thisSpriteType, int thisSpriteID, int thisSpriteSubType)
	{
		_SpriteID = SpriteInfo.AtlasInfo[thisSpriteType][thisSpriteID][thisSpriteSubType].AtlasIndexStart;
		spriteStartY = CalcSpriteY(_SpriteID);
		UpdateUVs();
	}

	/// <summary>
	/// Column is sID modulo the atlas width in sprites (via the fractional part), times the
	/// bordered cell step, plus a one-pixel inset; e.g. width 8 and sID 11 give 1.375, fraction
	/// 0.375 × 8 = column 3.
	/// </summary>
	private float CalcSpriteX(int sID)
	{
		return Consts.SPRITES.ATLAS_ONE_UV_UNIT_INC_BORDER[_AtlasID] * ((float)sID / Consts.SPRITES.ATLAS_SIZE_IN_SPRITES[_AtlasID] % 1f * (float)Consts.SPRITES.ATLAS_SIZE_IN_SPRITES[_AtlasID]) + Consts.SPRITES.ATLAS_ONE_PIXEL_UV_SIZE[_AtlasID];
	}

	/// <summary>
	/// Row is the integer part of sID over the atlas width; sID 11 with width 8 gives row 1.
	/// </summary>
	private float CalcSpriteY(int sID)
	{
		return Consts.SPRITES.ATLAS_ONE_UV_UNIT_INC_BORDER[_AtlasID] * (float)(int)((float)sID / Consts.SPRITES.ATLAS_SIZE_IN_SPRITES[_AtlasID]) + Consts.SPRITES.ATLAS_ONE_PIXEL_UV_SIZE[_AtlasID];
	}

	/// <summary>
	/// Forward play shows cell start + frame × sizeX, so multi-cell sprites step by their width;
	/// reverse counts back from the end of the range. Nothing is written when the index and flip
	/// match the last write.
	/// </summary>
	public void UpdateUVs()
	{
		float spriteX = 0f;
		float spriteY = 0f;
		int spriteIndex;
		if (_dir == 1)
		{
			spriteIndex = _SpriteID + _CurrFrame * _SizeX;
		}
		else
		{
			spriteIndex = _SpriteID + (_MaxFrames - _CurrFrame * _SizeX - 1);
		}
		if (spriteIndex == (int)lastUVSpriteID)
		{
			int currFlip = _FlipX ? 1 : 0;
			int lastFlip = lastUVFlip;
			if (currFlip == lastFlip)
			{
				return;
			}
		}
		lastUVSpriteID = spriteIndex;
		lastUVFlip = (_FlipX ? 1 : 0);
		spriteX = CalcSpriteX(spriteIndex);
		spriteY = CalcSpriteY(spriteIndex);
		// For multi-cell sprites, a frame whose cells would run past the atlas's right edge moves
		// one cell on, and a frame that landed on another row than the start is shifted by that
		// row difference measured in cells.
		if (_SizeX > 1 && Utils.IsEven((int)((float)_SpriteID % Consts.SPRITES.ATLAS_SIZE_IN_SPRITES[_AtlasID] * Consts.SPRITES.ATLAS_SIZE_IN_SPRITES[_AtlasID])))
		{
			if (spriteX + Consts.SPRITES.ATLAS_ONE_UV_UNIT[_AtlasID] * (float)_SizeX > 1f)
			{
				spriteIndex++;
				spriteX = CalcSpriteX(spriteIndex);
				spriteY = CalcSpriteY(spriteIndex);
			}
			else if (spriteY != spriteStartY)
			{
				spriteIndex += Mathf.RoundToInt((spriteY - spriteStartY) / Consts.SPRITES.ATLAS_ONE_UV_UNIT[_AtlasID]);
				spriteX = CalcSpriteX(spriteIndex);
				spriteY = CalcSpriteY(spriteIndex);
			}
		}
		// Flipping swaps the left and right U of the corners; unflipped, corners 0 to 3 take
		// (u,v), (u,v+h), (u+w,v+h), (u+w,v).
		if (_FlipX)
		{
			_TheMeshUVs[0] = new Vector2(spriteX + Consts.SPRITES.ATLAS_ONE_UV_UNIT[_AtlasID] * (float)_SizeX, spriteY);
			_TheMeshUVs[1] = new Vector2(spriteX + Consts.SPRITES.ATLAS_ONE_UV_UNIT[_AtlasID] * (float)_SizeX, spriteY + Consts.SPRITES.ATLAS_ONE_UV_UNIT[_AtlasID] * (float)_SizeY);
			_TheMeshUVs[2] = new Vector2(spriteX, spriteY + Consts.SPRITES.ATLAS_ONE_UV_UNIT[_AtlasID] * (float)_SizeY);
			_TheMeshUVs[3] = new Vector2(spriteX, spriteY);
		}
		else
		{
			_TheMeshUVs[0] = new Vector2(spriteX, spriteY);
			_TheMeshUVs[1] = new Vector2(spriteX, spriteY + Consts.SPRITES.ATLAS_ONE_UV_UNIT[_AtlasID] * (float)_SizeY);
			_TheMeshUVs[2] = new Vector2(spriteX + Consts.SPRITES.ATLAS_ONE_UV_UNIT[_AtlasID] * (float)_SizeX, spriteY + Consts.SPRITES.ATLAS_ONE_UV_UNIT[_AtlasID] * (float)_SizeY);
			_TheMeshUVs[3] = new Vector2(spriteX + Consts.SPRITES.ATLAS_ONE_UV_UNIT[_AtlasID] * (float)_SizeX, spriteY);
		}
		_TheMeshF.mesh.SetUVs(0, _TheMeshUVs);
	}

	private void OnBecameVisible()
	{
		if (_PauseOnNotVisible && _InitSpriteType == -1)
		{
			// The start time is set as if frame _CurrFrame + 1 is just beginning, so playback
			// resumes at the next frame instead of jumping by the time spent off screen.
			_AminStartTime = Time.time - (float)(_CurrFrame + 1) * _AminSpeed;
			base.enabled = true;
		}
	}

	private void OnBecameInvisible()
	{
		// Only outside an intro, so a pending intro keeps running off screen.
		if (_PauseOnNotVisible && _InitSpriteType == -1)
		{
			base.enabled = false;
		}
	}
}
