/*
 * A clickable planet tile in the teleporter list, styled on hover and on selection through its
 * outline sprite, colour and gradient material. State is shared through Globals.ShipTeleporter's
 * SelectedPlanet and MouseOverPlanet, with the tile's sibling index as its id. A left click
 * selects the planet, and a second click within 0.5 s presses the teleport button once the click
 * sound ends. Locking dims the icon and shows a lock, and UnLockPlanetAnim fades the icon in while
 * a break animation plays.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ShipPlanet : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler {
	public GameObject SelectedSelectedPlanetOverlay;
	public Image Outline;
	public Image Background;
	public Image TheItem;
	public GameObject TheLock;
	public UIAnimator TheLockBreak;
	public Image GradientImage;
	public int PlanetID;
	float timeLastClicked = -1;

	public void LockPlanet() {
		Color tempCol = TheItem.color;
		// Alpha of 100 out of 255 dims the locked icon.
		tempCol.a = 100f / 255f;
		TheItem.color = tempCol;
		TheLock.SetActive(true);
	}

	public void UnLockPlanet() {
		Color tempCol = TheItem.color;
		tempCol.a = 1;
		TheItem.color = tempCol;
		TheLock.SetActive(false);
	}

	public IEnumerator UnLockPlanetAnim() {
		Color tempCol = TheItem.color;
		TheLock.SetActive(false);

		bool animating = true;
		TheLockBreak.StartAnim(() => {
			animating = false;
		});
		// Keeps yielding until the break animation's callback has fired and the fade reaches 1.
		// Alpha rises by deltaTime, so a fade from 0 takes about one second.
		while (animating || tempCol.a < 1) {
			tempCol.a += Time.deltaTime;
			if (tempCol.a > 1) {
				tempCol.a = 1;
			}
			TheItem.color = tempCol;
			yield return null;
		}
	}

	public void OnPointerEnter(PointerEventData eventData) {
		// The selected tile keeps its selected look, so hover styling skips it.
		if (transform.GetSiblingIndex() != Globals.ShipTeleporter.SelectedPlanet) {
			MouseOverItem (transform.GetSiblingIndex ());
		}
		Globals.ShipTeleporter.MouseOverPlanet = transform.GetSiblingIndex();
	}

	public void OnPointerExit(PointerEventData eventData) {
		if (transform.GetSiblingIndex() != Globals.ShipTeleporter.SelectedPlanet) {
			NormalItem (transform.GetSiblingIndex ());
		}
		Globals.ShipTeleporter.MouseOverPlanet = -1;
	}

	/// <summary>
	/// Styles whichever sibling index is given, looked up through the parent, so it can restyle a
	/// tile other than this one.
	/// </summary>
	void MouseOverItem(int item) {
		transform.parent.GetChild(item).GetComponent<ShipPlanet>().Outline.color = Globals.GUIController.GreenColor;
		transform.parent.GetChild(item).GetComponent<ShipPlanet>().Outline.sprite = Globals.GUIController.Outline5px;
		transform.parent.GetChild(item).GetComponent<ShipPlanet>().GradientImage.material = Globals.GUIController.MatGradientUILight;
	}

	void NormalItem(int item) {
		transform.parent.GetChild(item).GetComponent<ShipPlanet>().Outline.color = Globals.GUIController.GreenColor;
		transform.parent.GetChild(item).GetComponent<ShipPlanet>().Outline.sprite = Globals.GUIController.Outline2px;
		transform.parent.GetChild(item).GetComponent<ShipPlanet>().GradientImage.material = Globals.GUIController.MatGradientUI;
	}

	public void OnPointerClick(PointerEventData eventData) {
		if (eventData.button == PointerEventData.InputButton.Left) {
			Globals.ShipTeleporter.ChangeTabGroup(0);
			// A click within 0.5 s of the stored one counts as a double click and teleports
			// without updating the stored time or reselecting.
			if (Time.time - timeLastClicked <= .5f) {
				Globals.SoundController.PlaySound(9, () => {
					Globals.ShipTeleporter.TeleportButton.TeleportButtonPress(true);
				});
				return;
			} else {
				timeLastClicked = Time.time;
				Globals.SoundController.PlaySound(9);
				SelectItem();
			}
		}
	}

	public void SelectItem() {
		// Resets the previous tile's look, then moves the one shared overlay under this tile as
		// its first child so it draws behind the tile's other content.
		if (Globals.ShipTeleporter.SelectedPlanet != -1) {
			NormalItem(Globals.ShipTeleporter.SelectedPlanet);
		}
		Globals.ShipTeleporter.SelectPlanet(transform.GetSiblingIndex());
		SelectedSelectedPlanetOverlay.SetActive(true);
		SelectedSelectedPlanetOverlay.transform.SetParent(transform, false);
		SelectedSelectedPlanetOverlay.transform.SetAsFirstSibling();
		SelectedSelectedPlanetOverlay.GetComponent<Image>().color = Globals.GUIController.OrangeLightColor;
		Outline.sprite = Globals.GUIController.Outline5px;
		Outline.color = Globals.GUIController.OrangeLightColor;
		GradientImage.material = Globals.GUIController.MatGradientUILight;
		Globals.ShipTeleporter.UpdateInfoBoxItem(-1, PlanetID);
	}

	/// <summary>
	/// Hides or shows the overlay and outline colour without changing the teleporter's selected
	/// index.
	/// </summary>
	public void HideSelection() {
		SelectedSelectedPlanetOverlay.SetActive(false);
		Outline.color = Globals.GUIController.GreenColor;
	}

	public void ShowSelection() {
		SelectedSelectedPlanetOverlay.SetActive(true);
		Outline.color = Globals.GUIController.OrangeLightColor;
	}
}
