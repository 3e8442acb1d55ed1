/*
 * Modal demo panel opened over the main menu. A mouse click or controller input 0 in Update
 * chooses OK, and the panel's buttons choose OK or CANCEL. Either path disables the panel, plays
 * sound 9 and, after a realtime wait as long as that sound, runs the choice held in CurrTabGroup.
 * OK makes sure a serial key is saved, uploads any typed email with it, regenerates settings
 * output and closes the panel, while CANCEL quits the application. DecodeString and
 * ValidateResponse check a 40-character hex response against a fixed digit sequence.
 */
using System.Collections;
using TMPro;
using UnityEngine;

public class DEMO : MonoBehaviour
{
    public GameObject PanelDisable;
    public TMP_InputField TheEmail;

    //--------------------
    public static class TAB_GROUPS
    {
        public const int ITEMS = 0;
        public const int OK = 1;
        public const int CANCEL = 2;
    }

    public int CurrTabGroup;

    //----------------------------------------------------
    void Awake()
    {
        // The wait object is built once from the sound's length and reused by the coroutine for
        // every click.
        WFSR = new WaitForSecondsRealtime(Globals.SoundController.GetLength(9));
    }

    //----------------------------------------------------
    void Update()
    {
        // Update runs only while this component is enabled, so this check stops once DisablePanel
        // runs.
        if ((Globals.GUIController.KeyBoardMouseClick() || Globals.GUIController.InputNavUI_GetControllerDown(0)))
        {
            ChangeTabGroup(TAB_GROUPS.OK);
            ButtonAction();
        }
    }

    //----------------------------------------------------
    public void OpenWindow()
    {
        gameObject.SetActive(true);
        EnablePanel();
        Globals.GUIController.ModalShow(gameObject);

        // The main menu is disabled here and re-enabled in CloseWindow, so the two calls must stay
        // paired.
        Globals.GUIController._MainMenu.GetComponent<MainMenu>().DisableMenu();

        GetComponent<PanelBackground>().CalcBackground();
    }

    //----------------------------------------------------
    public void CloseWindow()
    {
        gameObject.SetActive(false);
        Globals.GUIController.ModalHide();

        Globals.GUIController._MainMenu.GetComponent<MainMenu>().ReEnableMenu();

    }

    //----------------------------------------------------
    public void ChangeTabGroup(int newGroup)
    {
        CurrTabGroup = newGroup;
    }

    //----------------------------------------------------
    void DisablePanel()
    {
        // Turning off this component stops Update, so more clicks cannot start a second coroutine
        // while one is waiting.
        enabled = false;
        PanelDisable.SetActive(true);     
    }

    //----------------------------------------------------
    public void EnablePanel()
    {
        enabled = true;
        PanelDisable.SetActive(false);      

    }

    //----------------------------------------------------
    public void ButtonAction()
    {
        DisablePanel();

        Globals.SoundController.PlaySound(9);
        StartCoroutine(ButtonActionInternal());
    }

    private WaitForSecondsRealtime WFSR;

    //----------------------------------------------------
    public IEnumerator ButtonActionInternal()
    {
        // WaitForSecondsRealtime keeps the delay running even when the game's time scale is zero.
        yield return WFSR;      //wait for UI click sound to finish


        if(CurrTabGroup == TAB_GROUPS.OK)
        {            
            //they are in the demo so we need them to make their own serial key first.
            if (Globals.DataStoreGeneral.Settings.SerialKey == "")                                      //This serial key is used when they return so they can't just keep re-demoing with different serial keys to trick me
            {
                // A new key is saved straight away so that it persists between runs.
                Globals.DataStoreGeneral.Settings.SerialKey = Utils.GetNewKey();
                Globals.DataStoreGeneral.SaveSettings();
            }

            // A blank or whitespace-only email skips the upload. Otherwise the untrimmed text is
            // sent in a pipe-separated message after the key.
            if (TheEmail.text.Trim() != "")
                Globals.StatsServer.UploadStats("TYPE11|" + Globals.DataStoreGeneral.Settings.SerialKey + "|" + TheEmail.text);

            //Regen buyLink
            Globals.Startup.OutputSettings(1);

            CloseWindow();
        }

        if(CurrTabGroup == TAB_GROUPS.CANCEL)
        {
            // Quit status 6 marks a cancel from this panel, distinct from the 5 set by the
            // game-error close button.
            Globals.Startup.ApplicationQuitStatus = 6;
            Application.Quit();
        }
    }

    /// <summary>
    /// Returns the decoded digit string, or empty for input that is not 40 characters, decodes to a
    /// value outside 0–9 or fails the checksum. The first 6 characters are three hex bytes that,
    /// less fixed offsets, form a six-digit key. The last 4 are the checksum in hex, and the 30 in
    /// between are 15 hex bytes read from the end backwards. Non-hex characters make int.Parse
    /// throw rather than return empty.
    /// </summary>
    public string DecodeString(string theString)
    {
        if(theString.Length != 40)
            return "";
        string calcByte1 = theString.Substring(0,6);
        string theValues = theString.Substring(6, theString.Length-6-4);
        string calcByte2 = theString.Substring(theString.Length - 4);

        string theKey = (int.Parse(calcByte1.Substring(0, 2), System.Globalization.NumberStyles.HexNumber) - 5).ToString("D2");
        theKey += (int.Parse(calcByte1.Substring(2, 2), System.Globalization.NumberStyles.HexNumber) - 13).ToString("D2");
        theKey += (int.Parse(calcByte1.Substring(4, 2), System.Globalization.NumberStyles.HexNumber) - 4).ToString("D2");
        
        int currKeyVal = 0;
        int CalcByte2Result = 0;
        string result = "";
        bool bValidate = true;

        for (int i = theValues.Length - 2; i >= 0; i -= 2)
        {
            // Each byte is divided by the next key digit plus 1, cycling through the six digits,
            // and reduced by 1. For example, byte 30 with key digit 4 gives 30 / 5 - 1 = 5.
            int currVal = int.Parse(theValues.Substring(i, 2), System.Globalization.NumberStyles.HexNumber);
            int currKey = int.Parse(theKey.Substring(currKeyVal, 1)) + 1;

            int RD_Result = (currVal / currKey)- 1;
            
            // The checksum adds each byte times its key position (1 to 6), then the key's middle
            // two digits, and is compared with the trailing four hex characters.
            CalcByte2Result += currVal * (currKeyVal + 1);
            currKeyVal++;
            if (currKeyVal > 5)
                currKeyVal = 0;

            //overflow
            if (RD_Result<0 || RD_Result>9)
            {
                // Integer division truncates, and any result outside a single digit rejects the
                // whole string.
                bValidate = false;
                break;
            }

            result += RD_Result.ToString("D1");            
            
        }

        if (!bValidate)
            return "";
        
        CalcByte2Result += int.Parse(theKey.Substring(2, 2));
        if(CalcByte2Result != int.Parse(calcByte2, System.Globalization.NumberStyles.HexNumber))
            return "";



        return result;
    }

    public bool ValidateResponse(string response)
    {
        // A response passes only if it decodes and equals the 15 characters that ReturnChar gives
        // for positions 6 to 20; positions 0 to 5 are not used here.
        string result = DecodeString(response);
        if (result == "")
            return false;
        if (result != 
            ReturnChar(6) +
            ReturnChar(7) +
            ReturnChar(8) +
            ReturnChar(9) +
            ReturnChar(10) +
            ReturnChar(11) +
            ReturnChar(12) +
            ReturnChar(13) +
            ReturnChar(14) +
            ReturnChar(15) +
            ReturnChar(16) +
            ReturnChar(17) +
            ReturnChar(18) +
            ReturnChar(19) +
            ReturnChar(20)
            )
            return false;
        return true;
    }

    public string ReturnChar(int pos)
    {
        // Each position from 0 to 20 maps to one fixed character, and any other position gives the
        // empty string.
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
