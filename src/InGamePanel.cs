/*
 * Runs one round of the word game. On each activation it resets the hints, loads the word list
 * from a text asset, picks a random word and passes it, with a time limit and skip allowance, to
 * the playing panel; when the watch setting is 1 it skips that hand-off. Hints reveal the current
 * word letter by letter in a four-position display. At the end, ShowCompletePanel takes a
 * comma-separated result, passes the counts to the game-over panel and swaps the two panels.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;

public class InGamePanel : MonoBehaviour 
{
	public GameOverPanel gameOverPanel;
	public TextAsset wordsFile;
	public Text hintsLeftText;
	public Text wordText;
	public Button useHintButton;
	public Image currentPirateImage;
	public PlayingWithoutWatchPanel playingWithoutWatchPanel;
	public Button pauseButton;
	public GameObject pausePanel;
	public GameObject areYouSureYouWantToQuitPanel;

	private List<string> words;
	private string watchText;
	private int hintsLeft;
	private int hintsUsedOnCurrentWord;
	private string currentWord;

	void OnEnable()
	{
		if( SoundManager.Instance.ShouldPlayNewBackgroundTrack() )
		{
			SoundManager.Instance.PlayBackgroundMusic( SoundManager.Instance.GetRandomBackgroundTrack() );
		}

		// With the watch setting at 1, the pirate image is shown and the pause button and playing
		// panel are hidden; any other value does the reverse.
		if( PlayerPrefs.GetInt( ConstantKeyValues.USE_WATCH_KEY ) == 1 )
		{
			playingWithoutWatchPanel.builtWordText.text = "GAME ON!";
			currentPirateImage.transform.parent.gameObject.SetActive( true );
			pauseButton.gameObject.SetActive( false );
			playingWithoutWatchPanel.gameObject.SetActive( false );
		}
		else
		{
			playingWithoutWatchPanel.builtWordText.text = "GAME ON!";
			currentPirateImage.transform.parent.gameObject.SetActive( false );
			pauseButton.gameObject.SetActive( true );
			playingWithoutWatchPanel.gameObject.SetActive( true );
		}

		currentPirateImage.sprite = PirateDatabase.Instance.GetCurrentProfilePirate().GetPirateImage();

		hintsLeft = 3;
		hintsUsedOnCurrentWord = 0;
		useHintButton.interactable = true;
		wordText.text = "_ _ _ _";
		hintsLeftText.text = "Hints Left: " + hintsLeft;
		currentWord = string.Empty;

		// Only single spaces separate words; line breaks in the asset are not treated as
		// separators.
		words = new List<string>( wordsFile.text.Split( ' ' ) );

		StartGame();
	}// OnEnable

	public void StartGame()
	{
		// The integer Random.Range excludes its upper bound, so any index from 0 to Count - 1 can
		// come up.
		int index = UnityEngine.Random.Range( 0, words.Count );
		currentWord = words[index];

		if( PlayerPrefs.GetInt( ConstantKeyValues.USE_WATCH_KEY ) == 1 )
		{
		}
		else
		{
			if( Profile.Instance.GetGameMode() == GameMode.QuickPlay )
			{
				// Stays 0 if the duration setting matches none of the three keys; Quick Play
				// passes -1 as the skip count.
				float seconds = 0f;

				if( PlayerPrefs.GetString( ConstantKeyValues.TIME_DURATION_KEY ) == ConstantKeyValues.THIRTY_SECOND_DURATION_KEY )
				{
					seconds = 30f;
				}
				else if( PlayerPrefs.GetString( ConstantKeyValues.TIME_DURATION_KEY ) == ConstantKeyValues.SIXTY_SECOND_DURATION_KEY )
				{
					seconds = 60f;
				}
				else if( PlayerPrefs.GetString( ConstantKeyValues.TIME_DURATION_KEY ) == ConstantKeyValues.NINETY_SECOND_DURATION_KEY )
				{
					seconds = 90f;
				}

				playingWithoutWatchPanel.StartGame( seconds, currentWord, - 1 );
			}
			else if( Profile.Instance.GetGameMode() == GameMode.Campaign )
			{
				playingWithoutWatchPanel.StartGame( CampaignManager.Instance.GetCurrentCampaignLevel().timeLimit, currentWord, GetNumberOfSkipsAllowed() );
			}
		}
	}// StartGame

	public int GetNumberOfSkipsAllowed()
	{
		// An extra skip is added only when the stored value is exactly 1; the default is 0.
		int addOn = ZPlayerPrefs.GetInt( ConstantKeyValues.EXTRA_SKIP_KEY, 0, true );

		bool addsOn = addOn == 1;

		if( addsOn )
		{
			return CampaignManager.Instance.GetCurrentCampaignLevel().numberOfSkipsAllowed + 1;
		}
		else
		{
			return CampaignManager.Instance.GetCurrentCampaignLevel().numberOfSkipsAllowed;
		}
	}

	void Update()
	{
		if( PlayerPrefs.GetInt( ConstantKeyValues.USE_WATCH_KEY ) == 1 )
		{
		}
	}// Update

	public void UseHint()
	{
		// Does nothing before a word is chosen or after the three hints for the round are used up.
		if( currentWord != string.Empty )
		{
			if( hintsLeft > 0 )
			{
				SoundManager.Instance.PlaySoundEffect( "013_hint_used", false, 0 );
				hintsLeft--;
				hintsUsedOnCurrentWord++;
				hintsLeftText.text = "Hints Left: " + hintsLeft;

				if( hintsLeft <= 0 )
				{
					useHintButton.interactable = false;
				}

				wordText.text = string.Empty;

				currentWord = currentWord.ToUpper();

				// Rebuilds the display from scratch: the first hintsUsedOnCurrentWord letters in
				// upper case, then underscores up to four positions. E.g. the word ship after two
				// hints shows S H _ _.
				for( int i = 0; i < hintsUsedOnCurrentWord; ++i )
				{
					wordText.text += currentWord[i] + " ";
				}

				for( int i = hintsUsedOnCurrentWord; i < 4; ++i )
				{
					if( i != 3 )
					{
						wordText.text += "_ ";	
					}
					else
					{
						wordText.text += "_";	
					}
				}
			}
		}
	}// UseHint

	/// <summary>
	/// Resets only the per-word hint count; hintsLeft carries over across words for the whole
	/// round.
	/// </summary>
	public void GetNewWord()
	{
		wordText.text = "_ _ _ _";
		hintsUsedOnCurrentWord = 0;

		int index = UnityEngine.Random.Range( 0, words.Count );
		currentWord = words[index];

		if( PlayerPrefs.GetInt( ConstantKeyValues.USE_WATCH_KEY ) == 1 )
		{
		}
		else
		{
			playingWithoutWatchPanel.SetNewWord( currentWord );
		}
	}

	public void PauseUnpauseGame()
	{
		SoundManager.Instance.PlaySoundEffect( "007_menu_option", false, 0 );

		// Toggles the global time scale between 1 and 0; any other value is left unchanged.
		if( Time.timeScale == 0 )
		{
			Time.timeScale = 1;
			pausePanel.SetActive( false );
		}
		else if( Time.timeScale == 1 )
		{
			pausePanel.SetActive( true );
			Time.timeScale = 0;
		}
	}

	public void ShowAreYouSurePanel()
	{
		SoundManager.Instance.PlaySoundEffect( "007_menu_option", false, 0 );
		areYouSureYouWantToQuitPanel.SetActive( true );
	}

	public void HideAreYouSurePanel()
	{
		SoundManager.Instance.PlaySoundEffect( "009_back_button", false, 0 );
		areYouSureYouWantToQuitPanel.SetActive( false );
	}

	public void QuitGame()
	{
		// Time.timeScale persists across scene loads, so it is set back to 1 in case the game was
		// paused.
		Time.timeScale = 1;

		SoundManager.Instance.PlaySoundEffect( "007_menu_option", false, 0 );
		SceneManager.LoadScene( "MainMenu" );
	}


	public void ShowCompletePanel( string sentText )
	{
		// Expects at least four fields: the first is ignored and the next three are the correct,
		// incorrect and skipped counts, e.g. x,5,2,1. The counts are set before the game-over
		// panel is activated so that its OnEnable can rank them.
		string[] sentTextParts = sentText.Split(',');

		gameOverPanel.SetGameOverText(sentTextParts[1], sentTextParts[2], sentTextParts[3]);

		gameOverPanel.gameObject.SetActive(true);
		gameObject.SetActive(false);
	}
}// InGamePanel
