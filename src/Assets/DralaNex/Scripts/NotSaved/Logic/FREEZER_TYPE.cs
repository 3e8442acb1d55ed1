// The Terrator level's freezers, index into LevelController.TheFreezers (CameraFollow breaks their ice as the cart passes)
public enum FREEZER_TYPE
{
    MiddleBig = 0,
    MiddleSmall = 1,
    LastMiddle = 2,
}
