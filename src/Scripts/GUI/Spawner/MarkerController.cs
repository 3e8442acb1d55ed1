/*
 * Animates a looping pulse of rings: each image grows from MinimumSize, stays opaque and then
 * fades out, and once it passes BetweenEach it starts the next image, wrapping from the last back
 * to the first. MarketInit must run before ResetMarker or Update, since it allocates the per-image
 * size and started arrays they index.
 */
using UnityEngine;
using UnityEngine.UI;

public class MarkerController : MonoBehaviour
{
	public Image[]	TheImages;

	public float	speed			= 1.0f;
	public float	MinimumSize		= 0.1f;
	public float	MaximumSize		= 3.0f;
	public float	BetweenEach		= 1f;

	private float[]	currSize;
	private bool[]	start;
	private Color	theColor;
	private float	fadeHold		= 0.7f;
	private float	fadeMul;
///// INIT /////////////////////////////////////////////////////////////////////
	public void		MarketInit()
	{
		currSize					= new float[TheImages.Length];
		start						= new bool[TheImages.Length];
		theColor					= Consts.MINI_MAP_COLORS.TELEPORTER_USED;

		// With fadeHold 0.7, fadeMul is about 1.43, so the scaled alpha meets 1 exactly at the
		// hold point.
		fadeMul						= 1 / fadeHold;
	}

///// GENERIC FUNCTIONS ////////////////////////////////////////////////////////
	private void	OnEnable()
	{
		ResetMarker();
	}
	public void		ResetMarker()
	{
		for (int a = 0; a < TheImages.Length; a++)
		{
			TheImages[a].gameObject.SetActive(false);
			start[a]				= false;
		}

		// Only the first image starts here; Update chains in the rest.
		StartImage(0);
	}

///// GAME FUNCTIONS ///////////////////////////////////////////////////////////
	private void	Update()
	{
		int	a;
		for (a = 0; a < TheImages.Length; a++)
		{
			if (start[a] == true)
			{
				currSize[a]			+= Time.deltaTime * speed;
				TheImages[a].transform.localScale	= new Vector3(currSize[a], currSize[a], currSize[a]);

				// With MaximumSize 3 the image stays fully opaque until size 0.9 (raw alpha 0.7);
				// at size 1.5 alpha is 0.5 * 1.43, about 0.71, falling to 0 at size 3.
				float alpha			= 1f - currSize[a] / MaximumSize;
				if (alpha >= fadeHold)
				{
					alpha			= 1.0f;
				}
				else
				{
					alpha			*= fadeMul;
				}
				TheImages[a].color	= new Color(theColor.r, theColor.g, theColor.b, alpha);
				// start the next one ?
				int	startNum		= a + 1;
				if (startNum >= TheImages.Length)
				{
					startNum		-= TheImages.Length;
				}
				// Checking start keeps an image that is already running from being reset to
				// MinimumSize.
				if (currSize[a] > BetweenEach && start[startNum] == false)
				{
					StartImage(startNum);
				}
				// stop this one ?
				if (currSize[a] > MaximumSize)
				{
					TheImages[a].gameObject.SetActive(false);
					start[a]		= false;
				}
			}
		}
	}
	private void	ResetImage(int i)
	{
		currSize[i]					= MinimumSize;
		start[i]					= false;
		TheImages[i].transform.localScale	= new Vector3(currSize[i], currSize[i], currSize[i]);
	}
	private void	StartImage(int i)
	{
		ResetImage(i);
		start[i]					= true;
		TheImages[i].gameObject.SetActive(true);
	}
}
