/*
 * Shows a modal panel before a new or loaded game starts, like the demo panel but without a
 * test-info toggle. OpenWindow stores whether "NG" was passed and shows the panel; then any click
 * or controller press sets the OK group and calls ButtonAction. ButtonAction disables input, plays
 * sound 9 and starts a coroutine. After that sound's real-time length, the coroutine either
 * ensures a serial key and closes into NewGame or LoadGame, or, for CANCEL, sets SHOP_EXIT_OUT2
 * and quits. DecodeString, ValidateResponse and ReturnChar check a 40-character response string on
 * their own.
 */
using UnityEngine;

public class GDPR_Testing : MonoBehaviour
{
    public GameObject PanelDisable;
 
    //------------------------------
    public int CurrTabGroup;

    //------------------------------
    private WaitForSecondsRealtime WFSR;

    /// <summary>
    /// Written by OpenWindow and read by CloseWindow.
    /// </summary>
    private bool newGame;

    public static class TAB_GROUPS
    {
        public const int ITEMS = 0;
        public const int OK = 1;
        public const int CANCEL = 2;
    }

    private void Awake()
    {
        // Sized to sound 9's length and reused for every action; real time keeps it running at
        // timeScale 0.
        WFSR = new WaitForSecondsRealtime(Globals.SoundController.GetLength(9));
    }

    private void Update()
    {
        // Tab group 1 is OK, so any input confirms. The component disables itself in ButtonAction,
        // which stops further polling.
        if (Globals.GUIController.KeyBoardMouseClick() || Globals.GUIController.InputNavUI_GetControllerDown(0))
        {
            ChangeTabGroup(1);
            ButtonAction();
        }
    }

    public void OpenWindow(string ng)
    {
        newGame = false;
        // Only "NG" means a new game; everything else loads.
        if (ng == "NG")
        {
            newGame = true;
        }
        gameObject.SetActive(true);

        EnablePanel();
        Globals.GUIController.ModalShow(gameObject);
        GetComponent<PanelBackground>().CalcBackground();
    }

    public void CloseWindow()
    {
        // The main-menu call chosen here follows the newGame flag from the latest OpenWindow.
        gameObject.SetActive(false);
        Globals.GUIController.ModalHide();
        if (newGame)
        {
            Globals.GUIController._MainMenu.GetComponent<MainMenu>().NewGame();
        }
        else
        {
            Globals.GUIController._MainMenu.GetComponent<MainMenu>().LoadGame();
        }
    }

    public void ChangeTabGroup(int newGroup)
    {
        CurrTabGroup = newGroup;
    }

    private void DisablePanel()
    {
        enabled = false;
        // Turning enabled off stops Update, so input cannot start a second action while the delay
        // runs.
        PanelDisable.SetActive(true);
    }

    public void EnablePanel()
    {
        enabled = true;
        PanelDisable.SetActive(false);
    }

    public void ButtonAction()
    {
        DisablePanel();
        Globals.SoundController.PlaySound(9);
        // The coroutine keeps running even though this component has just been disabled.
        StartCoroutine(ButtonActionInternal());
    }

    public System.Collections.IEnumerator ButtonActionInternal()
    {
        // Delays the outcome until the click sound has played, independent of timeScale.
        yield return WFSR;
        if (CurrTabGroup == TAB_GROUPS.OK)
        {
            //not that this will ever get called but just in case...
            if (Globals.DataStoreGeneral.Settings.SerialKey == "")
            {
                //create new key
                Globals.DataStoreGeneral.Settings.SerialKey = Utils.GetNewKey();
                // A key is generated and saved only when the stored key is empty.
                Globals.DataStoreGeneral.SaveSettings();
            }

            CloseWindow();
        }
        // Not an else; tab groups other than OK and CANCEL do nothing here.
        if (CurrTabGroup == TAB_GROUPS.CANCEL)
        {
            Globals.Startup.ApplicationQuitStatus = StartUp.AppQuitActions.SHOP_EXIT_OUT2;
            Application.Quit();
        }
    }

    //decode string
    public string DecodeString(string theString)
    {
        // Expects 6 characters of three hex pairs, 30 characters of fifteen hex pairs, and 4 hex
        // checksum characters; non-hex input makes int.Parse throw.
        if (theString.Length != 40) return ""; //too short or long = fail

        //cut it into chunks
        string letterDices = theString.Substring(0, 6);
        string shirtString = theString.Substring(6, 30);
        // Checksum is the last four characters, 36 to 39.
        string checkSum = theString.Substring(theString.Length - 4);

        //calc the cross numbers
        string crossNums = (int.Parse(letterDices.Substring(0, 2), System.Globalization.NumberStyles.HexNumber) - 5).ToString("D2");
        // Each pair is reduced by its own offset and padded to two decimal digits; for example
        // "0C" is 12, and 12 minus 5 gives "07" from the first pair.
        crossNums += (int.Parse(letterDices.Substring(2, 2), System.Globalization.NumberStyles.HexNumber) - 13).ToString("D2");
        crossNums += (int.Parse(letterDices.Substring(4, 2), System.Globalization.NumberStyles.HexNumber) - 4).ToString("D2");

        //decode the string & get a checksum at the same time
        int currCrossPos = 0; //current relative cross code position which we are working on, loop from 0 to 5 as it equates to mod 6 maths
        // Summed from raw pair values, weighted by their cycle position.
        int checkSumCalc = 0;
        string withoutCrosses = "";
        bool worked = true;

        //do a backwards for loop due to the reading crosses
        for (int a = shirtString.Length - 2; a >= 0; a -= 2)
        {
            //get current hex number
            int currNum = int.Parse(shirtString.Substring(a, 2), System.Globalization.NumberStyles.HexNumber);

            //get current add vaue
            int currAdd = int.Parse(crossNums.Substring(currCrossPos, 1)) + 1;

            //remove the add value from the current position to give us the decoded letter number
            int decodedNum = (currNum / currAdd) - 1;

            // The weight runs from 1 to 6, following currCrossPos.
            checkSumCalc += currNum * (currCrossPos + 1);

            //increment the position
            currCrossPos++;
            // Wraps after the sixth crossNums digit.
            if (currCrossPos > 5) currCrossPos = 0;

            //add the decoded number to the string & fail now
            if (decodedNum < 0 || decodedNum > 9)
            {
                worked = false;
                break;
            }

            // Example: raw 20 with cross digit 4 gives divisor 5, so 20/5−1 = 3. The pairs are
            // read right to left, so the last pair supplies the first digit.
            withoutCrosses += decodedNum.ToString("D1");
        }

        //fail
        if (!worked)
        {
            return "";
        }

        // The middle two crossNums digits, taken as a decimal number, are added last.
        checkSumCalc += int.Parse(crossNums.Substring(2, 2)); //final modifier to stop a bit hacking

        // Read as hex and compared exactly with the weighted sum.
        int checkSumHex = int.Parse(checkSum, System.Globalization.NumberStyles.HexNumber);
        if (checkSumCalc != checkSumHex)
        {
            return "";
        }

        // Fifteen digits long on success.
        return withoutCrosses;
    }

    public bool ValidateResponse(string response)
    {
        string res = DecodeString(response);
        // "" means decoding failed. Otherwise the result must equal ReturnChar for positions 6 to
        // 20 joined in order.
        if (res == "" || res != ReturnChar(6) + ReturnChar(7) + ReturnChar(8) + ReturnChar(9) + ReturnChar(10) +
                    ReturnChar(11) + ReturnChar(12) + ReturnChar(13) + ReturnChar(14) + ReturnChar(15) + ReturnChar(16) +
                    ReturnChar(17) + ReturnChar(18) + ReturnChar(19) + ReturnChar(20))
        {
            return false;
        }
        return true;
    }

    public string ReturnChar(int pos)
    {
        // Unlisted positions return "".
        switch (pos)
        {
            case 0: return "O";
            case 1: return "L";
            case 2: return "D";
            case 3: return "K";
            case 4: return "E";
            case 5: return "Y";
            case 6: return "4";
            case 7: return "9";
            case 8: return "1";
            case 9: return "2";
            case 10: return "5";
            case 11: return "4";
            case 12: return "2";
            case 13: return "3";
            case 14: return "8";
            case 15: return "1";
            case 16: return "1";
            case 17: return "8";
            case 18: return "3";
            case 19: return "2";
            case 20: return "6";
        }
        return "";
    }
}
