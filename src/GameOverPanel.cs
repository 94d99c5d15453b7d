/*
 * Shows the results at the end of a round and, in Quick Play, records a qualifying score in a
 * five-slot table for each time duration, stored in PlayerPrefs. The in-game panel calls
 * SetGameOverText with the round's counts before it activates this object, so GameIsOver in
 * OnEnable can compare them with the last slot. ProcessQuit either leaves at once or, if a high
 * score is pending, opens the touch keyboard. CheckStatus then polls the keyboard each frame, and
 * AddingNameAndScoreToHighScore inserts the entry, clears the flag and calls ProcessQuit again,
 * which this time leaves.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GameOverPanel : MonoBehaviour 
{
	public GameObject getReadyPanel;
	public GameObject inGamePanel;
	public Text gameOverText;
	public Text newPirateUnlockedText;
	public Text pirateNameText;
	public Text wordsNeededText;
	public Text wordsCorrectText;
	public Text wordsIncorrectText;
	public Text wordsSkippedText;
	public Text accuracyText;
	public Button restartButton;
	public Button backToMenuButton;
	public Image currentPirateImage;

	// Logic
	private string playerInitials;
	/// <summary>
	/// Set while the touch keyboard is open; CheckStatus sets it back to null once text is
	/// submitted, which ends its polling loop.
	/// </summary>
	private TouchScreenKeyboard keyBoard;
	/// <summary>
	/// True only from GameIsOver finding a qualifying Quick Play score until the name is saved;
	/// ProcessQuit reads it to choose between asking for a name and leaving.
	/// </summary>
	private bool playerHasANewHighScore;
	private int correctWords;
	private int incorrectWords;
	private int skippedWords;


	void OnEnable()
	{
		gameOverText.text = "GAME OVER";
		restartButton.interactable = false;
		backToMenuButton.interactable = false;
		// The buttons stay disabled for one second; Invoke finds the method by its name string, so
		// renaming EnableButtons stops them from being re-enabled.
		Invoke("EnableButtons", 1f);

		GameIsOver();
	}

	void EnableButtons()
	{
		restartButton.interactable = true;
		backToMenuButton.interactable = true;
	}

	public void ShowKeyBoard( bool isRestarting )
	{
		gameOverText.text = "Please Wait...";
		keyBoard = TouchScreenKeyboard.Open( string.Empty );

		StartCoroutine( CheckStatus( isRestarting ) );
	}// ShowKeyBoard

	/// <summary>
	/// Checks the keyboard once per frame; when done, it passes the typed text on and nulls the
	/// keyboard so the loop exits.
	/// </summary>
	IEnumerator CheckStatus( bool isRestarting )
	{
		while( keyBoard != null )
		{
			if( keyBoard.done )
			{
				AddingNameAndScoreToHighScore( keyBoard.text, isRestarting );
				keyBoard = null;
			}
			yield return new WaitForEndOfFrame();
		}	
		yield return new WaitForEndOfFrame();
	}// CheckStatus

	void AddingNameAndScoreToHighScore( string name, bool isRestarting )
	{
		string nameTextEntry = string.Empty;

		// Names are capped at eight characters, e.g. ABCDEFGHIJ is stored as ABCDEFGH.
		if( name.Length >= 8 )
		{
			nameTextEntry = name.Substring( 0, 8 );
		}
		else
		{
			nameTextEntry = name;
		}

		int tmpNumOfCorrectWords = correctWords;
		int tmpNumOfSkippedWords = skippedWords;
		int originalNumberOfCorrectWords;
		int originalNumOfSkippedWords;
		string originalPlayerName;

		int currentIndex = 0;

		// Maps the duration to a table index: 30 seconds is 0, 60 seconds is 1, and any other
		// value, including an unset key, is 2; GameIsOver uses the same mapping.
		if( PlayerPrefs.GetString( ConstantKeyValues.TIME_DURATION_KEY ) == ConstantKeyValues.THIRTY_SECOND_DURATION_KEY )
		{
			currentIndex = 0;
		}
		else if( PlayerPrefs.GetString( ConstantKeyValues.TIME_DURATION_KEY ) == ConstantKeyValues.SIXTY_SECOND_DURATION_KEY )
		{
			currentIndex = 1;
		}
		else
		{
			currentIndex = 2;
		}

		// Inserts by carrying an entry down slots 1 to 5: where the carried entry ranks at or
		// above a slot, the two swap and the displaced entry is carried on. E.g. slots 10, 6, 4
		// with a new 8: slot 1 stays, slot 2 becomes 8 and carries 6, slot 3 becomes 6 and carries
		// 4; whatever leaves slot 5 is dropped. Slots with no stored correct-words key are
		// skipped.
		for( int i = 1; i < 6; ++i )
		{
			if( PlayerPrefs.HasKey( ConstantKeyValues.TIME_INTERVAL_KEY + currentIndex + ConstantKeyValues.NUM_CORRECT_WORDS_KEY + i ) )
			{
				if( isGreaterThanHighScore( tmpNumOfCorrectWords, tmpNumOfSkippedWords, currentIndex, i ) )
				{
					originalNumberOfCorrectWords = PlayerPrefs.GetInt( ConstantKeyValues.TIME_INTERVAL_KEY + currentIndex + ConstantKeyValues.NUM_CORRECT_WORDS_KEY + i );
					originalNumOfSkippedWords = PlayerPrefs.GetInt( ConstantKeyValues.TIME_INTERVAL_KEY + currentIndex + ConstantKeyValues.NUM_SKIPPED_WORDS_KEY + i );
					originalPlayerName = PlayerPrefs.GetString( ConstantKeyValues.TIME_INTERVAL_KEY + currentIndex + ConstantKeyValues.INITIALS_KEY + i );

					PlayerPrefs.SetInt( ConstantKeyValues.TIME_INTERVAL_KEY + currentIndex + ConstantKeyValues.NUM_CORRECT_WORDS_KEY + i, tmpNumOfCorrectWords );
					PlayerPrefs.SetInt( ConstantKeyValues.TIME_INTERVAL_KEY + currentIndex + ConstantKeyValues.NUM_SKIPPED_WORDS_KEY + i, tmpNumOfSkippedWords );
					PlayerPrefs.SetString( ConstantKeyValues.TIME_INTERVAL_KEY + currentIndex + ConstantKeyValues.INITIALS_KEY + i, nameTextEntry );

					tmpNumOfCorrectWords = originalNumberOfCorrectWords;
					tmpNumOfSkippedWords = originalNumOfSkippedWords;
					nameTextEntry = originalPlayerName;
				}
			}
		}

		// Clearing the flag first makes the ProcessQuit call below navigate instead of opening the
		// keyboard again.
		playerHasANewHighScore = false;
		ProcessQuit( isRestarting );
	}// AddingNameAndScoreToHighScore

	public void ProcessQuit( bool isRestarting )
	{
		if( !playerHasANewHighScore )
		{
			if( !isRestarting )
			{
				BackToMainMenu();
			}
			else
			{
				PlayAgain();
			}
		}
		else
		{
			backToMenuButton.interactable = false;
			ShowKeyBoard( isRestarting );
		}
	}// ProcessQuit

	public void BackToMainMenu()
	{
		SoundManager.Instance.PlaySoundEffect( "009_back_button", true, 0 );
		SoundManager.Instance.PlayBackgroundMusic( "Monkeys Spinning Monkeys" );

		gameObject.SetActive( false );
	}

	public void GameIsOver()
	{
		playerHasANewHighScore = false;

		if( Profile.Instance.GetGameMode() == GameMode.QuickPlay )
		{
			// Get index to add at
			int indexToAddAt = 0;

			if( PlayerPrefs.GetString( ConstantKeyValues.TIME_DURATION_KEY ) == ConstantKeyValues.THIRTY_SECOND_DURATION_KEY )
			{
				indexToAddAt = 0;
			}
			else if( PlayerPrefs.GetString( ConstantKeyValues.TIME_DURATION_KEY ) == ConstantKeyValues.SIXTY_SECOND_DURATION_KEY )
			{
				indexToAddAt = 1;
			}
			else
			{
				indexToAddAt = 2;
			}

			// Only the fifth slot is checked; ranking at or above it is enough to earn a place in
			// the table.
			playerHasANewHighScore = isGreaterThanHighScore( correctWords, skippedWords, indexToAddAt, 5 );
		}
	}// GameIsOver

	/// <summary>
	/// A score ranks at or above a slot when it has more correct words, or the same number and no
	/// more skipped words, so a tie on both counts. Missing keys read as 0.
	/// </summary>
	private bool isGreaterThanHighScore( int playerNumberOfCorrectWords, int playerNumberOfSkippedWords, int index, int highScorePosition )
	{
		bool hasGreaterNumberOfCorrectWords = playerNumberOfCorrectWords > PlayerPrefs.GetInt(ConstantKeyValues.TIME_INTERVAL_KEY + index + ConstantKeyValues.NUM_CORRECT_WORDS_KEY + highScorePosition);
		bool hasEqualNumberOfCorrectWordsWithNumberOfSkippedWordsGreater = playerNumberOfCorrectWords == PlayerPrefs.GetInt(ConstantKeyValues.TIME_INTERVAL_KEY + index + ConstantKeyValues.NUM_CORRECT_WORDS_KEY + highScorePosition) && playerNumberOfSkippedWords <= PlayerPrefs.GetInt(ConstantKeyValues.TIME_INTERVAL_KEY + index + ConstantKeyValues.NUM_SKIPPED_WORDS_KEY + highScorePosition);

		return hasGreaterNumberOfCorrectWords || hasEqualNumberOfCorrectWordsWithNumberOfSkippedWordsGreater;
	}// isGreaterThanHighScore

	public void PlayAgain()
	{
		SoundManager.Instance.PlaySoundEffect( "007_menu_option", false, 0 );

		// Campaign goes back through the get-ready panel; Quick Play reactivates the in-game
		// panel, whose OnEnable starts a new round.
		if( Profile.Instance.GetGameMode() == GameMode.Campaign )
		{
			getReadyPanel.SetActive( true );
			gameObject.SetActive( false );
		}
		else
		{
			inGamePanel.SetActive( true );
			gameObject.SetActive( false );
		}
	}

	public void SetGameOverText( string numberOfCorrectWords, string numberOfIncorrectWords, string numberOfSkippedWords )
	{
		// Each parse runs only if the previous one succeeded; on a failure no text is updated, but
		// the fields already parsed keep their values and the failing one is set to 0.
		bool hasPassed = int.TryParse( numberOfCorrectWords, out correctWords );

		if( hasPassed )
		{
			hasPassed = int.TryParse( numberOfIncorrectWords, out incorrectWords );
		}

		if( hasPassed )
		{
			hasPassed = int.TryParse( numberOfSkippedWords, out skippedWords );
		}

		if( hasPassed )
		{
			bool passedCampaignLevel = false;

			// Quick Play always gets the winning sound; Campaign gets it only when the required
			// word count was reached.
			if( Profile.Instance.GetGameMode() == GameMode.QuickPlay || ( Profile.Instance.GetGameMode() == GameMode.Campaign && correctWords >= CampaignManager.Instance.GetCurrentCampaignLevel().wordsRequiredToCompleteLevel ) )
			{
				SoundManager.Instance.PlaySoundEffect( "016_game_over_win", true, 0 );
			}
			else
			{
				SoundManager.Instance.PlaySoundEffect( "017_game_over_lose", true, 0 );
			}



			if(Profile.Instance.GetGameMode() == GameMode.Campaign)
			{
				// Unlocking also requires CanIncreasePirate, so a passed level can still show no
				// unlock message.
				passedCampaignLevel = correctWords >= CampaignManager.Instance.GetCurrentCampaignLevel().wordsRequiredToCompleteLevel && Profile.Instance.CanIncreasePirate();
			}
			
			if(passedCampaignLevel)
			{
				Profile.Instance.IncreaseCurrentPirate();

				newPirateUnlockedText.text = "Pirate Unlocked: " + PirateDatabase.Instance.GetCurrentProfilePirate().GetPirateName();
				newPirateUnlockedText.gameObject.SetActive(true);
			}
			else
			{
				newPirateUnlockedText.gameObject.SetActive(false);
			}

			float tmpCorrectWords = correctWords;
			float tmpIncorrectWords = incorrectWords;
			float accuracy = 0f;
			// Guards against dividing by zero when nothing was answered, leaving accuracy at 0;
			// skipped words never count. E.g. 2 correct and 1 incorrect gives 0.6667, times 100 is
			// 66.67, rounded to 67%.
			if( tmpCorrectWords + tmpIncorrectWords > 0 )
			{
				accuracy = tmpCorrectWords / (tmpCorrectWords + tmpIncorrectWords);
			}
			accuracy *= 100;

			accuracy = Mathf.RoundToInt( accuracy );

			pirateNameText.text = PirateDatabase.Instance.GetCurrentProfilePirate().GetPirateName();
			currentPirateImage.sprite = PirateDatabase.Instance.GetCurrentProfilePirate().GetPirateImage();

			if(Profile.Instance.GetGameMode() == GameMode.Campaign)
			{
				if(!passedCampaignLevel)
				{
					wordsNeededText.text = "Words Needed: " + CampaignManager.Instance.GetCurrentCampaignLevel().wordsRequiredToCompleteLevel;
					wordsCorrectText.text = "Correct Words: " + numberOfCorrectWords;
				}
				else
				{
					// The pirate was already increased above, so the level is looked up by the new
					// pirate index minus one instead of through GetCurrentCampaignLevel.
					wordsNeededText.text = "Words Needed: " + CampaignManager.Instance.GetCampaignLevel(Profile.Instance.GetCurrentPirate() - 1).wordsRequiredToCompleteLevel;
					wordsCorrectText.text = "Correct Words: " + numberOfCorrectWords;
				}

				wordsNeededText.gameObject.SetActive(true);
			}
			else
			{
				
				wordsNeededText.gameObject.SetActive(false);
				wordsCorrectText.text = "Correct Words: " + numberOfCorrectWords;
			}

			// The shown counts are the strings as received, not the parsed integers.
			wordsIncorrectText.text = "Incorrect Words: " + numberOfIncorrectWords;
			wordsSkippedText.text = "Skipped Words: " + numberOfSkippedWords;
			accuracyText.text = "Accuracy: " + accuracy + "%";
		}// If
	}// SetGameOverText
}// GameOverPanel
