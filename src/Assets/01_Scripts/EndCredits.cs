/*
 * Scrolls the end credits upward and fades in the two alien images. The credits close on Escape,
 * on controller button 1, or once the end marker has passed above the screen. Scrolling pauses
 * while any link is highlighted or any other navigation key is held. The arrow keys speed
 * scrolling up or run it backwards.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndCredits : MonoBehaviour {
    #region ========== VARIABLES ==========

    public GameObject TextToScroll, EndMarker;
    public Image AlienLeft, AlienRight;
    public OpenHyperLinks[] TextLinks;

    private bool EndGame;

    /// <summary>
    /// Captured on the first start, while it is still zero, so that later runs reset to the
    /// original position and not to where the last run stopped.
    /// </summary>
    private Vector2 startPoint;
    /// <summary>
    /// Set once the credits close, so other code can poll it.
    /// </summary>
    public bool Finished;

    #endregion ========== VARIABLES ==========

    #region ========== OPEN/CLOSE WINDOW ==========

    private float t;

    public void StartEndCredits()
    {
        Finished = false;
        EndGame = true;
        if (startPoint == Vector2.zero)
        {
            startPoint = TextToScroll.GetComponent<RectTransform>().anchoredPosition;
        }
        TextToScroll.GetComponent<RectTransform>().anchoredPosition = startPoint;
        gameObject.SetActive(true);

        // -1 makes the screen fade back in from black when the credits appear.
        Globals.GUIController.FadeInstant(-1); //FADE BACK IN

        Color tempCol = AlienLeft.color;
        tempCol.a = RGB.OPACITY._INVISIBLE;
        AlienLeft.color = tempCol;
        AlienRight.color = tempCol;
    }

    #endregion ========== OPEN/CLOSE WINDOW ==========

    #region ========== UPDATE ==========

    void Update()
    {


        if (AlienLeft.color.a < RGB.OPACITY._FULLY_OPAQUE)
        {
            Color tempCol = AlienLeft.color;
            // Alpha rises by one per second, so the aliens take about a second to become fully
            // visible.
            tempCol.a += Time.deltaTime;
            tempCol.a = Mathf.Min(tempCol.a, RGB.OPACITY._FULLY_OPAQUE);
            AlienLeft.color = tempCol;
            AlienRight.color = AlienLeft.color;
        }

        //MOVE THE TEXT
        bool isMousingOverLink = false;
        for (int i = 0; i < TextLinks.Length; i++)
        {
            if (TextLinks[i].isLinkHighlighted)
            {
                isMousingOverLink = true;
                break;
            }
        }

        bool pressingMovementKey = Globals.GUIController.InputNavUI_AnyKey();
        int scrollRate = 1;
        // Up is checked after Down, so if both are held, Up wins and scrolls forward at 4 times
        // the speed. Down alone scrolls backward at 4 times the speed.
        if (Globals.GUIController.InputNavUI_GetKey(KeyCode.DownArrow))
        {
            scrollRate = -4;
            pressingMovementKey = false;
        }
        if (Globals.GUIController.InputNavUI_GetKey(KeyCode.UpArrow))
        {
            scrollRate = 4;
            pressingMovementKey = false;
        }
        if (!pressingMovementKey && !isMousingOverLink)
        {
            Vector2 point = TextToScroll.GetComponent<RectTransform>().anchoredPosition;
            point.y += Time.deltaTime * 200f * scrollRate;
            // The base speed is 200 units per second. Clamping at startPoint.y stops backward
            // scrolling from going below the start.
            TextToScroll.GetComponent<RectTransform>().anchoredPosition = new Vector2(point.x, Mathf.Clamp(point.y, startPoint.y, point.y));
        }

        // Escape counts on key release, and the end marker must be 200 pixels past the top of the
        // screen.
        if (Input.GetKeyUp(KeyCode.Escape) ||Globals.GUIController.InputNavUI_GetControllerDown(1) || EndMarker.transform.position.y > Screen.height+200) {
            Finished = true;
            gameObject.SetActive(false);
            if (EndGame)
            {
                Globals.GUIController.FadeInstant(1);
            }
        }
    }

    #endregion ========== UPDATE ==========
}
