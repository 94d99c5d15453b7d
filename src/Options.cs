/*
 * Drives an options menu by keeping music, sound, watch and round-length choices in PlayerPrefs
 * and showing them through on/off button pairs and a three-way duration selector. The toggle
 * handlers only write PlayerPrefs and enable or disable SoundManager audio sources. Update reads
 * the same keys every frame and shows the matching button of each pair, so the visuals follow a
 * change on the next frame. Start restores the stored duration through SetTimeDuration while
 * ignoreSound silences the click. The incompatible-device, credits and erase-confirmation panels
 * are shown or hidden by activating their GameObjects.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Options : MonoBehaviour
{
    public GameObject incompatibleDevicePanel = null;
    public Text incompatibleDevicePanelText = null;
    public GameObject areYouSurePanel = null;
    public GameObject creditsPanel = null;

    public GameObject musicOnButton = null;
    public GameObject musicOffButton = null;

    public GameObject soundOnButton = null;
    public GameObject soundOffButton = null;

    public GameObject watchOnButton = null;
    public GameObject watchOffButton = null;

    public Button thirtySecondButton = null;
    public Button sixtySecondButton = null;
    public Button ninetySecondButton = null;

    public Text thirtySecondText = null;
    public Text sixtySecondText = null;
    public Text ninetySecondText = null;

    /// <summary>
    /// Set only while Start restores the saved duration, so that opening the menu does not play the
    /// selection click; SetTimeDuration checks it.
    /// </summary>
    private bool ignoreSound = false;

    private void Start()
    {
        ignoreSound = true;

        // A stored value that matches none of the three keys calls nothing, which leaves the
        // duration buttons as they were set in the scene.
        string selectedTime = PlayerPrefs.GetString(ConstantKeyValues.TIME_DURATION_KEY);

        if(selectedTime == ConstantKeyValues.THIRTY_SECOND_DURATION_KEY)
        {
            SetTimeDuration(30);
        }
        else if(selectedTime == ConstantKeyValues.SIXTY_SECOND_DURATION_KEY)
        {
            SetTimeDuration(60);
        }
        else if(selectedTime == ConstantKeyValues.NINETY_SECOND_DURATION_KEY)
        {
            SetTimeDuration(90);
        }

        ignoreSound = false;
    }

    private void Update()
    {
        //music & sound button settings
        if(PlayerPrefs.GetInt(ConstantKeyValues.MUSIC_KEY) == 1)
        {
            musicOnButton.SetActive(true);
            musicOffButton.SetActive(false);
        }
        else
        {
            musicOnButton.SetActive(false);
            musicOffButton.SetActive(true);
        }

        if (PlayerPrefs.GetInt(ConstantKeyValues.SOUND_KEY) == 1)
        {
            soundOnButton.SetActive(true);
            soundOffButton.SetActive(false);
        }
        else
        {
            soundOnButton.SetActive(false);
            soundOffButton.SetActive(true);
        }

        bool useWatch = PlayerPrefs.GetInt(ConstantKeyValues.USE_WATCH_KEY) == 1;
        watchOnButton.SetActive(useWatch);
        watchOffButton.SetActive(!useWatch);
    }

    #region Music, Sound and Watch buttons
    public void TurnMusicOn()
    {
        SoundManager.Instance.PlaySoundEffect("007_menu_option");

        // The source is enabled and then restarted with Play. TurnMusicOff only disables it.
        PlayerPrefs.SetInt(ConstantKeyValues.MUSIC_KEY, 1);
        SoundManager.Instance.GetBackgroundMusicAudioSource().enabled = true;
        SoundManager.Instance.GetBackgroundMusicAudioSource().Play();
    }

    public void TurnMusicOff()
    {
        SoundManager.Instance.PlaySoundEffect("007_menu_option");

        PlayerPrefs.SetInt(ConstantKeyValues.MUSIC_KEY, 0);
        SoundManager.Instance.GetBackgroundMusicAudioSource().enabled = false;
    }

    public void TurnSoundOn()
    {
        // Here the preference and the source are switched on before the click plays, while the
        // music handlers play the click first. TurnSoundOff plays no click.
        PlayerPrefs.SetInt(ConstantKeyValues.SOUND_KEY, 1);
        SoundManager.Instance.GetUIAndOtherAudioSource().enabled = true;
        SoundManager.Instance.PlaySoundEffect("007_menu_option");
    }

    public void TurnSoundOff()
    {
        PlayerPrefs.SetInt(ConstantKeyValues.SOUND_KEY, 0);
        SoundManager.Instance.GetUIAndOtherAudioSource().enabled = false;
    }

    public void TurnWatchOn()
    {
        print(SystemInfo.deviceModel.ToUpper());

        // The model string is uppercased and searched for IPAD, IPOD or MAC. A model containing
        // "iPod" becomes one containing "IPOD", so it is refused and the panel is shown. Any other
        // model stores 1 and plays the click.
        if(!SystemInfo.deviceModel.ToUpper().Contains("IPAD") && !SystemInfo.deviceModel.ToUpper().Contains("IPOD") && !SystemInfo.deviceModel.ToUpper().Contains("MAC"))
        {
            PlayerPrefs.SetInt(ConstantKeyValues.USE_WATCH_KEY, 1);

            SoundManager.Instance.PlaySoundEffect("007_menu_option");
        }
        else
        {
            ShowIncompatibleDevicePanel("This device is not\ncompatible with the\nApple Watch");
        }
    }

    public void TurnWatchOff()
    {
        PlayerPrefs.SetInt(ConstantKeyValues.USE_WATCH_KEY, 0);
        SoundManager.Instance.PlaySoundEffect("007_menu_option");
    }
    #endregion

    #region Timed duration selection buttons
    /// <summary>
    /// Maps 30, 60 or 90 to its stored key and marks that button as the current choice by making it
    /// non-interactable with white text. The other two buttons become interactable with black text.
    /// Any other value stores nothing and changes no button, but the click still plays unless
    /// ignoreSound is set.
    /// </summary>
    public void SetTimeDuration(int time)
    {
        if(!ignoreSound)
        {
            SoundManager.Instance.PlaySoundEffect("007_menu_option");
        }

        if (time == 30)
        {
            PlayerPrefs.SetString(ConstantKeyValues.TIME_DURATION_KEY, ConstantKeyValues.THIRTY_SECOND_DURATION_KEY);

            thirtySecondButton.interactable = false;
            thirtySecondText.color = Color.white;

            sixtySecondButton.interactable = true;
            sixtySecondText.color = Color.black;

            ninetySecondButton.interactable = true;
            ninetySecondText.color = Color.black;
        }
        else if(time == 60)
        {
            PlayerPrefs.SetString(ConstantKeyValues.TIME_DURATION_KEY, ConstantKeyValues.SIXTY_SECOND_DURATION_KEY);

            thirtySecondButton.interactable = true;
            thirtySecondText.color = Color.black;

            sixtySecondButton.interactable = false;
            sixtySecondText.color = Color.white;

            ninetySecondButton.interactable = true;
            ninetySecondText.color = Color.black;
        }
        else if(time == 90)
        {
            PlayerPrefs.SetString(ConstantKeyValues.TIME_DURATION_KEY, ConstantKeyValues.NINETY_SECOND_DURATION_KEY);

            thirtySecondButton.interactable = true;
            thirtySecondText.color = Color.black;

            sixtySecondButton.interactable = true;
            sixtySecondText.color = Color.black;

            ninetySecondButton.interactable = false;
            ninetySecondText.color = Color.white;
        }
    }
    #endregion

    #region Incompatible Device Panel methods
    private void ShowIncompatibleDevicePanel(string message)
    {
        // The text is assigned before the panel is activated, so the panel appears with the new
        // message. Nothing in this class hides it again.
        incompatibleDevicePanelText.text = message;

        incompatibleDevicePanel.SetActive(true);
    }
    #endregion

    #region Credits Panel referenced methods
    public void ShowCreditsPanel()
    {
        SoundManager.Instance.PlaySoundEffect("007_menu_option");

        creditsPanel.SetActive(true);
    }
    #endregion

    #region Erase data methods
    /// <summary>
    /// This only opens the confirmation panel. The erasing itself happens in EraseData.
    /// </summary>
    public void AreYouSureEraseData()
    {
        SoundManager.Instance.PlaySoundEffect("007_menu_option");

        areYouSurePanel.SetActive(true);
    }

    public void CancelEraseData()
    {
        SoundManager.Instance.PlaySoundEffect("009_back_button");

        areYouSurePanel.SetActive(false);
    }
    
    public void EraseData()
    {
        SoundManager.Instance.PlaySoundEffect("007_menu_option");

        // The erasing is handed to the Profile singleton, and then the confirmation panel is
        // closed.
        Profile.Instance.EraseProfileData();

        areYouSurePanel.SetActive(false);
    }
    #endregion
}
