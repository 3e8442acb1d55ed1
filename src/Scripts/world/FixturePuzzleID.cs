/*
 * Only sets up this fixture's animation 0 when it starts.
 */
using UnityEngine;

public class FixturePuzzleID : MonoBehaviour
{
	public FixtureController theController;
	public SpriteAnimator	_anim;

	void Start()
	{
		_anim.AnimationSetFixture();
		_anim.AnimationSet((int)Consts.DB_INFO.Tables.BlocksFixtureInfo, theController.FixtureType, 0, 0.1f, 0f, true, false, false, 0);
	}

}
