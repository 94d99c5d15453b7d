/*
 * Drives the main menu screen: Start applies the saved music and sound toggles to the two
 * SoundManager audio sources, starts the menu track and seeds a default round duration. The public
 * methods are meant to be wired to UI buttons and open or close the menu's panels. Opening actions
 * play the menu-option effect and closing actions play the back-button effect, each before the
 * panel is toggled. The pirate-rank and quick-play actions also change state held by the Profile
 * singleton.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;

public class MainMenu : MonoBehaviour
{
    /// <summary>
    /// Panels are assigned in the Inspector and stay null otherwise; the show or hide method that
    /// uses a null panel throws a NullReferenceException.
    /// </summary>
    public GameObject getReadyPanel = null;
    public GameObject inGamePanel = null;
    public GameObject optionsPanel = null;
    public GameObject highScorePanel = null;
    public GameObject howToPlayPanel = null;
    public GameObject pirateAlbumPanel = null;
    public GameObject storePanel = null;

    private void Awake()
    {
        IAPButton.IAPButtonStoreManager.Instance.HasProductInCatalog("remove_ads");
    }

    private void Start()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so on a first run with no saved setting
        // the music source starts disabled; only a stored 1 turns it on, and the sound check below
        // works the same way.
        if(PlayerPrefs.GetInt(ConstantKeyValues.MUSIC_KEY) == 1)
        {
            SoundManager.Instance.GetBackgroundMusicAudioSource().enabled = true;
        }
        else
        {
            SoundManager.Instance.GetBackgroundMusicAudioSource().enabled = false;
        }

        if (PlayerPrefs.GetInt(ConstantKeyValues.SOUND_KEY) == 1)
        {
            SoundManager.Instance.GetUIAndOtherAudioSource().enabled = true;
        }
        else
        {
            SoundManager.Instance.GetUIAndOtherAudioSource().enabled = false;
        }

        SoundManager.Instance.PlayBackgroundMusic("Monkeys Spinning Monkeys");

        // The duration is written only when no value exists yet, so a duration chosen earlier
        // survives restarts and only a first run gets the thirty-second default.
        if(!PlayerPrefs.HasKey(ConstantKeyValues.TIME_DURATION_KEY))
        {
            PlayerPrefs.SetString(ConstantKeyValues.TIME_DURATION_KEY, ConstantKeyValues.THIRTY_SECOND_DURATION_KEY);
        }
    }

    #region Play Menu option sound

    public void PlayMenuOptionSelectedSoundEffect()
    {
        SoundManager.Instance.PlaySoundEffect("007_menu_option");
    }
    
    public void PlayBackButtonClickSoundEffect()
    {
        SoundManager.Instance.PlaySoundEffect("009_back_button");
    }

    #endregion

    #region Pirate Album referenced methods
    public void IncreasePirateRank()
    {
        PlayMenuOptionSelectedSoundEffect();

        // The click sound plays whether or not the rank can rise; when it cannot, a console
        // message is logged and the profile is left unchanged.
        if (Profile.Instance.CanIncreasePirate())
        {
            Profile.Instance.IncreaseCurrentPirate();
        }
        else
        {
            print("Can't increase further");
        }
    }
    #endregion

    #region Get Ready Panel referenced methods

    public void StartCampaign()
    {
        PlayMenuOptionSelectedSoundEffect();

        getReadyPanel.SetActive(true);
    }

    public void StartQuickPlay()
    {
        PlayMenuOptionSelectedSoundEffect();

        // The mode is set before the panel is activated, so components on that panel that read the
        // mode in their OnEnable already see QuickPlay.
        Profile.Instance.SetGameMode(GameMode.QuickPlay);

        inGamePanel.SetActive(true);
    }

    public void HideGetReadyPanel()
    {
        PlayBackButtonClickSoundEffect();
        SoundManager.Instance.PlayBackgroundMusic("Monkeys Spinning Monkeys");

        getReadyPanel.SetActive(false);
    }
    #endregion

    #region Pirate Album referenced methods
    public void ShowPirateAlbumPanel()
    {
        PlayMenuOptionSelectedSoundEffect();

        pirateAlbumPanel.SetActive(true);
    }

    public void HidePirateAlbumPanel()
    {
        PlayBackButtonClickSoundEffect();

        pirateAlbumPanel.SetActive(false);
    }
    #endregion

    #region Store Panel referenced methods
    public void ShowStorePanel()
    {
        PlayMenuOptionSelectedSoundEffect();

        storePanel.SetActive(true);
    }
    #endregion

    #region How To Play Panel referenced methods
    public void ShowHowToPlayPanel()
    {
        PlayMenuOptionSelectedSoundEffect();

        howToPlayPanel.SetActive(true);
    }
    #endregion

    #region Options Panel referenced methods

    public void ShowOptionsPanel()
    {
        PlayMenuOptionSelectedSoundEffect();

        optionsPanel.SetActive(true);
    }

    public void HideOptionsPanel()
    {
        PlayBackButtonClickSoundEffect();

        optionsPanel.SetActive(false);
    }
    #endregion

    #region Highscore Panel referenced methods
    public void ShowHighScorePanel()
    {
        PlayMenuOptionSelectedSoundEffect();

        highScorePanel.SetActive(true);
    }

    public void HideHighScorePanel()
    {
        PlayBackButtonClickSoundEffect();

        highScorePanel.SetActive(false);
    }
    #endregion
}
