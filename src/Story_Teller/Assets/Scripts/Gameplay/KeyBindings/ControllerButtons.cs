// Controller buttons (Consts.CONTROLLERS.BUTTON); DisplayCount is how many the key bind panel shows.
public enum ControllerButtons {
  A = Consts.CONTROLLERS.BUTTON.A,
  B = Consts.CONTROLLERS.BUTTON.B,
  X = Consts.CONTROLLERS.BUTTON.X,
  DisplayCount = Consts.CONTROLLERS.BUTTON.LAST_BUTTON + 1
}
