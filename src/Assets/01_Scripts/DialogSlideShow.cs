/*
 * Plays a sequence of captioned slides for one of several slide shows, chosen by type. Each step
 * is taken through a cross-fade with its own sounds. StartSlideShow shows the images for that
 * type, loads the first caption and fades the window in. Input comes from Update or from
 * DialogSlideShowButton; both set selectedButton and call ButtonAction, which waits out a click
 * sound and then moves forward, moves back or closes. The caption, the slide image child and the
 * sound choice all follow the shared textIdx. While a transition runs, the component is disabled
 * and a blocking panel is shown, so no second input can start.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class DialogSlideShow : MonoBehaviour
{
    /// <summary>
    /// These values are the ones stored in selectedButton and compared in ButtonActionInternal.
    /// </summary>
    public static class BUTTONS
    {
        public const int NEXT = 0;
        public const int SKIP = 1;
        public const int PREV = 2;
    }

    #region ========== VARIABLES ==========

    /// <summary>
    /// Set by whoever triggers an action, just before ButtonAction is called.
    /// </summary>
    public int selectedButton = -1;
    public GameObject PanelDisable;
    public TextMeshProUGUI TheText;
    public GameObject BackgroundImgContainer;
    public Image TextBoxBackground;
    public Image TextBoxBackgroundOutline;
    public CanvasGroup TextBoxBut, SkipBut;
    public GameObject[] Images;
    public Image WindowBackground;
    public CanvasGroup WindowCG;

    /// <summary>
    /// Index into the caption array for the current type and into the child images of Images[type].
    /// It starts at -1 so that the first SetText(1) lands on 0.
    /// </summary>
    private int textIdx = -1;
    private int type = -1;
    /// <summary>
    /// Ids of sounds started by PlayOutroSound. -1 means none, so StopCurrSound only fades out the
    /// ones that are set.
    /// </summary>
    private int currSound1 = -1;
    private int currSound2 = -1;

    /// <summary>
    /// Built once, with the length of sound 9, so that every button action waits until that click
    /// sound has finished.
    /// </summary>
    private WaitForSecondsRealtime WFSR;

    #endregion ========== VARIABLES ==========

    #region ========== OPEN/CLOSE WINDOW ==========

    private void Awake()
    {
        WFSR = new WaitForSecondsRealtime(Globals.SoundController.GetLength(9));
    }

    /// <summary>
    /// Skipping is allowed only for type 0 and only when CurrGameID is not 1.
    /// </summary>
    private bool CanSkip()
    {
        bool retVal = false;

        if (Globals.DataStoreGeneral.CurrGameID == 1 || type != 0)
        {
            retVal = false;
        }
        else
        {
            retVal = true;
        }

        return retVal;
    }

    public void StartSlideShow(int t)
    {
        // t indexes Images here and indexes the caption tables in SetText, so it must be valid for
        // both.
        type = t;

        WindowCG.alpha = 0f;

        SkipBut.gameObject.SetActive(CanSkip());

        WindowBackground.enabled = true;
        Images[t].SetActive(true);

        gameObject.SetActive(true);
        textIdx = -1;
        // textIdx goes from -1 to 0, which shows the first caption and sets its material and
        // chatter sound.
        SetText(1);
        // Input stays blocked until OpenWindowFade ends.
        DisablePanel();
        StartCoroutine(OpenWindowFade());
    }

    IEnumerator OpenWindowFade()
    {
        // At speed 3 the fade takes about one third of a second of scaled time.
        float speed = 3f;
        float t = WindowCG.alpha;

        while (t< 1f)
        {
            t += Time.deltaTime * speed;
            WindowCG.alpha = Mathf.SmoothStep(0f, 1f, t);
            yield return null;
        }

        // Starts the sound for slide 0. Only types 1 and 2 have one.
        PlayOutroSound(0);
        EnablePanel();
    }

    private void CloseWindow()
    {
        DisablePanel();

        // Type 2 keeps the window background on so that the screen can stay black after the fade.
        if (type != 2)
        {
            WindowBackground.enabled = false;
        }

        StartCoroutine(CloseWindowFade());

        StopCurrSound();
        Globals.SoundController.StopChat();
        
        // Sound 102 goes back to full volume here, undoing any lowering SetText did for chatter.
        Globals.SoundController.ChangeVol(102, 1f);

        if (type == 0)
        {
            Globals.SoundController.FadeOut(102, 0.1f);
            Globals.SoundController.PlaySoundFadeIn(30, 0.1f);
        }
    }

    IEnumerator CloseWindowFade()
    {
        float speed = 3f;
        float t = 0f;

        while (t < 1f)
        {
            t += Time.deltaTime * speed;
            WindowCG.alpha = Mathf.SmoothStep(1f, 0f, t);
            // The fade stops early once the window is no more opaque than the modal fade overlay,
            // since fading it further would show no change.
            if (WindowCG.alpha <= Globals.GUIController._ModalFade.GetComponent<Image>().color.a)
            {
                break;
            }
            yield return null;
        }

        if (type == 2)
        {
            //WE WANT TO ACTUALLY STAY BLACK
            Globals.GUIController.FadeInstant(1);
        }

        gameObject.SetActive(false);
        // type is still valid here, so the image group shown at start is the one hidden now.
        Images[type].SetActive(false);

        if (type == 0)
        {
            // After type 0, tutorial stage 0 issues message 98 and opens the dialogue panel. At
            // any other stage, the teleport button text pulses and the ship computer screen is
            // unblocked.
            if (Globals.DataStoreGeneral.TutorialStage == 0)
            {
                Globals.DataStorePirateMessages.IssueMsg(98, false);
                Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 21);
            }
            else
            {
                Globals.ShipTeleporter.TeleportButton.TheText.GetComponent<TextPulse>().StartEffect(5f);
                Globals.ShipComputer.ScreenDisable.SetActive(false);
            }

            ReleaseIntroImages();
        }
    }

    /// <summary>
    /// Clears the sprite on every child Image of the type 0 group, so those textures are no longer
    /// referenced. Resources.UnloadUnusedAssets can then free them.
    /// </summary>
    public void ReleaseIntroImages()
    {
        for (int i = 0; i < Images[0].transform.childCount; i++)
        {
            Images[0].transform.GetChild(i).GetComponent<Image>().sprite = null;
        }

        Resources.UnloadUnusedAssets();
    }

    #endregion ========== OPEN/CLOSE WINDOW ==========

    #region ========== DISABLE/ENABLE PANEL ==========

    private void DisablePanel()
    {
        // Disabling the component stops Update, so keyboard and controller input are ignored.
        // PanelDisable covers the pointer buttons.
        this.enabled = false;
        PanelDisable.SetActive(true);
    }

    private void EnablePanel()
    {
        this.enabled = true;
        PanelDisable.SetActive(false);
    }

    #endregion ========== DISABLE/ENABLE PANEL ==========

    #region ========== UPDATE ==========

    void Update()
    {
        // While no chatter is playing, sound 102 is held at full volume every frame.
        if (!Globals.SoundController.IsChatting())
        {
            Globals.SoundController.ChangeVol(102, 1f);
        }

        if (CanSkip())
        {
            // When skipping is allowed, Escape closes the window. The return stops the same key
            // press from also counting as "next" below.
            if (Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.Escape) || Globals.GUIController.InputNavUI_GetControllerCancelUpDown())
            {
                CloseWindow();
                return;
            }
        }

        // When skipping is not allowed, Escape falls through to here and advances the slide
        // instead.
        if (Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.Return) || Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.RightArrow) || Globals.GUIController.InputNavUI_GetControllerDown(0) || Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.Escape))
        {
            selectedButton = 0;
            ButtonAction();
        }

        // Moving back is only possible from the second caption on, so fadeIn never goes below 0.
        if (Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.LeftArrow) && textIdx > 0)
        {
            selectedButton = 2;
            ButtonAction();
            return;
        }
    }

    #endregion ========== UPDATE ==========

    #region ========== ACTIONS ==========

    public void ButtonAction()
    {
        DisablePanel();
        Globals.SoundController.PlaySound(9);
        StartCoroutine(ButtonActionInternal());
    }

    public IEnumerator ButtonActionInternal()
    {
        // Real time is waited, so the delay does not depend on Time.timeScale.
        yield return WFSR;

        switch (selectedButton)
        {
            case BUTTONS.NEXT:
            case BUTTONS.PREV:
                // NEXT on the last caption closes the window instead of fading. For example, with
                // 5 captions, textIdx 4 gives 4 + 1 == 5.
                if (selectedButton == BUTTONS.NEXT && textIdx + 1 == Consts.UI_INFO.GAME_MSGS.DIALOG_SLIDE.TEXT[type].Length)
                {
                    CloseWindow();
                }
                else
                {
                    float speed = 3f;
                    float t = 0f;

                    Color theCol1 = TheText.color;
                    Color theImgCol1 = Color.white;
                    Color theImgCol2 = Color.white;
                    Color theTextBoxCol = TextBoxBackground.color;
                    Color theTextBoxOutlineCol = TextBoxBackgroundOutline.color;

                    // The slide image children are in the same order as the captions. Going from
                    // caption 1 to caption 2 fades child 1 out and child 2 in.
                    int fadeIn, fadeOut;
                    if (selectedButton == BUTTONS.NEXT)
                    {
                        fadeOut = textIdx;
                        fadeIn = fadeOut + 1;
                    }
                    else
                    {
                        fadeOut = textIdx;
                        fadeIn = fadeOut - 1;
                    }
                    // Sounds from the old slide fade out while the transition runs.
                    StopCurrSound();

                    // First half, about one third of a second: the caption fades out, the two
                    // images meet at half alpha and the text box and buttons dim to 0.2.
                    while (t < 1f)
                    {
                        t += Time.deltaTime * speed;

                        theCol1.a = Mathf.SmoothStep(1f, 0f, t);
                        TheText.color = theCol1;

                        theImgCol1.a = Mathf.Lerp(1f, 0.5f, t);
                        theImgCol2.a = Mathf.Lerp(0f, 0.5f, t);

                        theTextBoxCol.a = Mathf.Lerp(0.8627451f, 0.2f, t);
                        theTextBoxOutlineCol.a = Mathf.Lerp(0.8627451f, 0.2f, t);

                        Images[type].transform.GetChild(fadeOut).GetComponent<Image>().color = theImgCol1;
                        Images[type].transform.GetChild(fadeIn).GetComponent<Image>().color = theImgCol2;

                        TextBoxBackground.color = theTextBoxCol;
                        TextBoxBackgroundOutline.color = theTextBoxOutlineCol;
                        TextBoxBut.alpha = Mathf.Lerp(1f, 0.2f, t);
                        SkipBut.alpha = Mathf.Lerp(1f, 0.2f, t);

                        yield return null;
                    }

                    // The caption is swapped at the midpoint, while the text is invisible.
                    SetText(selectedButton == BUTTONS.NEXT ? 1 : -1);

                    t = 0f;

                    // Second half: the outgoing image goes from 0.5 to 0 and the incoming one from
                    // 0.5 to 1, while the text box, buttons and caption come back.
                    while (t < 1f)
                    {
                        t += Time.deltaTime * speed;

                        theCol1.a = Mathf.SmoothStep(0f, 1f, t);
                        TheText.color = theCol1;
                        theImgCol1.a = Mathf.Lerp(0.5f, 0f, t);
                        theImgCol2.a = Mathf.Lerp(0.5f, 1f, t);

                        theTextBoxCol.a = Mathf.Lerp(0.2f, 0.8627451f, t);
                        theTextBoxOutlineCol.a = Mathf.Lerp(0.2f, 0.8627451f, t);

                        Images[type].transform.GetChild(fadeOut).GetComponent<Image>().color = theImgCol1;
                        Images[type].transform.GetChild(fadeIn).GetComponent<Image>().color = theImgCol2;

                        TextBoxBackground.color = theTextBoxCol;
                        TextBoxBackgroundOutline.color = theTextBoxOutlineCol;

                        TextBoxBut.alpha = Mathf.Lerp(0.2f, 1f, t);
                        SkipBut.alpha = Mathf.Lerp(0.2f, 1f, t);

                        yield return null;
                    }

                    // Plays the new slide's sounds. For type 1, slide 2 starts both 133 and 134.
                    PlayOutroSound(fadeIn);

                    EnablePanel();
                }
                
                break;
            
            case BUTTONS.SKIP:
                CloseWindow();
                break;
        }
    }

    /// <summary>
    /// Each tracked sound fades out over 0.7 seconds and is then cleared, so a later call does not
    /// fade it again.
    /// </summary>
    void StopCurrSound()
    {
        if (currSound1 != -1)
        {
            Globals.SoundController.FadeOut(currSound1, 0.7f);
            currSound1 = -1;
        }

        if (currSound2 != -1)
        {
            Globals.SoundController.FadeOut(currSound2, 0.7f);
            currSound2 = -1;
        }
    }

    /// <summary>
    /// Maps the pair of type and slide to at most two sound ids. Type 0, and any slide not listed,
    /// gives -1 for both, which also clears the tracked sounds.
    /// </summary>
    void PlayOutroSound(int slide)
    {
        int sound1 = -1;
        int sound2 = -1;

        if (type == 1)
        {
            switch (slide)
            {
                case 0: sound1 = 131; break;
                case 1: sound1 = 132; break;
                case 2:
                    sound1 = 133;
                    sound2 = 134;
                    break;
                case 3: sound1 = 135; break;
                case 4: sound1 = 136; break;
            }  
        }

        if (type == 2)
        {
            switch (slide)
            {
                case 0: sound1 = 137; break;
                case 1: sound1 = 138; break;
            }
        }

        currSound1 = sound1;
        currSound2 = sound2;

        if (currSound1 != -1)
        {
            Globals.SoundController.PlaySound(currSound1);
        }

        if (currSound2 != -1)
        {
            Globals.SoundController.PlaySound(currSound2);
        }
    }

    /// <summary>
    /// dir is +1 or -1 and moves textIdx before anything is read, so the caller must keep the
    /// result inside the caption array.
    /// </summary>
    private void SetText(int dir)
    {
        textIdx += dir;
        TheText.text = Globals.GUIController.FormatBold(Consts.UI_INFO.GAME_MSGS.DIALOG_SLIDE.TEXT[type][textIdx], 1);

        // Slides whose message type is 2 use the ransom gradient material. All others use the
        // normal gradient material.
        TextBoxBackground.material = Consts.UI_INFO.GAME_MSGS.DIALOG_SLIDE.SLIDE_MSG_TYPE[type][textIdx] == 2 ? Globals.GUIController.MatGradientUIRansom : Globals.GUIController.MatGradientUI;

        // Message type 2 plays chatter 153 and type 1 plays chatter 154. Any other type stops
        // chatter and puts sound 102 back to full volume.
        int soundToPlay = -1;
        if (Consts.UI_INFO.GAME_MSGS.DIALOG_SLIDE.SLIDE_MSG_TYPE[type][textIdx] == 2)
        {
            soundToPlay = 153;
        }
        if (Consts.UI_INFO.GAME_MSGS.DIALOG_SLIDE.SLIDE_MSG_TYPE[type][textIdx] == 1)
        {
            soundToPlay = 154;
        }

        if (soundToPlay == -1)
        {
            Globals.SoundController.StopChat();
            Globals.SoundController.ChangeVol(102, 1f);
        }
        else
        {
            Globals.SoundController.PlaySoundChatter(soundToPlay, TheText.text);
            // Other audio is only lowered to 0.3 when voice volume is not zero: sound 102 for type
            // 0, and the tracked slide sounds for types 1 and 2.
            if (Globals.DataStoreGeneral.Settings.AudioVolVoices != 0)
            {
                if (type == 0)
                {
                    Globals.SoundController.ChangeVol(102, 0.3f);
                }

                if (type == 1 || type == 2)
                {
                    if (currSound1 != -1)
                    {
                        Globals.SoundController.ChangeVol(currSound1, 0.3f);
                    }

                    if (currSound2 != -1)
                    {
                        Globals.SoundController.ChangeVol(currSound2, 0.3f);
                    }
                }
            }
        }
    }

    #endregion ========== ACTIONS ==========
}
