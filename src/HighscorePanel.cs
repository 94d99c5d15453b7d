/*
 * Shows the saved high-score table for one of three durations, index 0 to 2 for 30, 60 and 90
 * seconds, reading the PlayerPrefs slot keys that the game-over panel writes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class HighscorePanel : MonoBehaviour 
{
	public Text currentTimeDurationText;
	public List<Text> initials;
	public List<Text> numOfCorrectWords;
	public List<Text> numOfSkippedWords;

	private int currentTimeDuration;

	private const int LAST_DURATION_INDEX = 2;

	void OnEnable()
	{
		// Each time the panel opens, it goes back to the 30-second table.
		currentTimeDuration = 0;

		SetScoresAndText();
	}

	public void SetScoresAndText()
	{
		if(currentTimeDuration == 0)
		{
			currentTimeDurationText.text = "30 Seconds";
		}
		else if(currentTimeDuration == 1)
		{
			currentTimeDurationText.text = "60 Seconds";
		}
		else if(currentTimeDuration == 2)
		{
			currentTimeDurationText.text = "90 Seconds";
		}

		// Keys number slots from 1, so list position i reads slot i+1; unset slots show an empty
		// name and 0, the PlayerPrefs defaults.
		for(int i = 0; i < initials.Count; ++i)
		{
			initials[i].text = PlayerPrefs.GetString( ConstantKeyValues.TIME_INTERVAL_KEY + currentTimeDuration + ConstantKeyValues.INITIALS_KEY + (i+1) );
		}

		for(int i = 0; i < numOfCorrectWords.Count; ++i)
		{
			numOfCorrectWords[i].text = PlayerPrefs.GetInt( ConstantKeyValues.TIME_INTERVAL_KEY + currentTimeDuration + ConstantKeyValues.NUM_CORRECT_WORDS_KEY + (i+1) ).ToString();
		}

		for(int i = 0; i < numOfSkippedWords.Count; ++i)
		{
			numOfSkippedWords[i].text = PlayerPrefs.GetInt( ConstantKeyValues.TIME_INTERVAL_KEY + currentTimeDuration + ConstantKeyValues.NUM_SKIPPED_WORDS_KEY + (i+1) ).ToString();
		}
	}// SetScoresAndText

	public void ChangeTimeDuration( int amount )
	{
		SoundManager.Instance.PlaySoundEffect( "008_generic_button", false, 0 );

		currentTimeDuration += amount;

		// Wraps around: +1 from 2 gives 0, and -1 from 0 gives 2.
		if(currentTimeDuration > LAST_DURATION_INDEX)
		{
			currentTimeDuration = 0;
		}
		else if(currentTimeDuration < 0)
		{
			currentTimeDuration = LAST_DURATION_INDEX;
		}

		SetScoresAndText();
	}// ChangeTimeDuration
}// HighscorePanel
