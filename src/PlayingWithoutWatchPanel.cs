/*
 * Runs one timed round of spelling words from shuffled letter buttons. StartGame resets the counts
 * and deals the first word. Each PressLetter appends its letter and disables that button; when the
 * built word reaches full length, it either counts a correct word and asks inGamePanel for the
 * next one, or counts a wrong word and re-enables the letters. Update counts the time down each
 * frame and, at zero, hands the three counts to inGamePanel.ShowCompletePanel as one
 * comma-separated string such as "GameOver,5,2,1".
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PlayingWithoutWatchPanel : MonoBehaviour 
{
	public Text builtWordText;
	public InGamePanel inGamePanel;
	public List<Button> letterButtons;
	public List<Text> letterTexts;
	public Text timeLeftText;
	public Text skipsLeftText;
	public Button skipButton;

	// Logic
	private string currentWord;
	private string builtWord;
	private float timeLeft;
	private int skipsLeft;
	private int correctWords;
	private int incorrectWords;
	private int skippedWords;

	// numberOfSkipsAllowed -1: unlimited
	public void StartGame( float seconds, string word, int numberOfSkipsAllowed )
	{
		correctWords = 0;
		incorrectWords = 0;
		skippedWords = 0;
		timeLeft = seconds;
		skipsLeft = numberOfSkipsAllowed;

		SetSkipsLeft();
		SetNewWord( word );
	}// StartGame

	public void SetNewWord( string word )
	{
		currentWord = word.ToUpper();

		List<char> letters = new List<char>( currentWord );

		for( int i = 0; i < letterTexts.Count; ++i )
		{
			// Letters are dealt without repeats, because each pick is removed from the pool; a
			// four-letter word therefore fills four buttons with its letters in random order.
			int index = Random.Range( 0, letters.Count );
			letterTexts[i].text = letters[index].ToString();
			letters.RemoveAt( index );
		}

		ResetLetters();
	}// SetNewWord

	public void PressLetter( int index )
	{
		SoundManager.Instance.PlaySoundEffect( "008_generic_button", false, 0 );

		builtWord += letterTexts[index].text;
		builtWordText.text = builtWord;
		letterButtons[index].interactable = false;

		// The check runs only once the built word is as long as the current word, and a wrong word
		// is counted once per full attempt.
		if( builtWord.Length == currentWord.Length )
		{
			if( builtWord == currentWord )
			{
				correctWords++;
				inGamePanel.GetNewWord();
			}
			else
			{
				incorrectWords++;
				ResetLetters();
			}
		}
	}// PressLetter

	public void RefreshLetters()
	{
		SoundManager.Instance.PlaySoundEffect( "008_generic_button", false, 0 );

		ResetLetters();
	}

	public void SkipWord()
	{
		// Zero blocks skipping. A negative count means unlimited: it passes this check and is
		// never decremented.
		if( skipsLeft != 0 )
		{
			SoundManager.Instance.PlaySoundEffect( "008_generic_button", false, 0 );

			skippedWords++;

			if( skipsLeft > 0 )
			{
				skipsLeft--;
			}

			SetSkipsLeft();
			inGamePanel.GetNewWord();
		}
	}// SkipWord

	void ResetLetters()
	{
		builtWord = string.Empty;
		builtWordText.text = builtWord;

		for( int i = 0; i < letterButtons.Count; ++i )
		{
			letterButtons[i].interactable = true;
		}
	}

	void SetSkipsLeft()
	{
		skipButton.interactable = skipsLeft != 0;

		if( skipsLeft < 0 )
		{
			skipsLeftText.text = "Skips Left: Unlimited";
		}
		else
		{
			skipsLeftText.text = "Skips Left: " + skipsLeft;
		}
	}

	void Update()
	{
		timeLeft -= Time.deltaTime;
		// The time is rounded up, so 2.3 seconds left shows as 3.
		timeLeftText.text = Mathf.CeilToInt( timeLeft ).ToString();

		if( timeLeft <= 0 )
		{
			inGamePanel.ShowCompletePanel( "GameOver," + correctWords + "," + incorrectWords + "," + skippedWords );
		}
	}// Update
}// PlayingWithoutWatchPanel
