/*
 * Pages through a fixed set of how-to-play entries. A title list, a body list and scene objects
 * all share one page index, which wraps at both ends.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class HowToPlayDescriptionPanel : MonoBehaviour 
{
	public Text howToPlayTitleText;
	public Text howToPlayText;
	public GameObject prevArrow;
	public GameObject nextArrow;
	public List<GameObject> howToPlayGameObjects;

	private int index;
	private List<string> howToPlayTitleList = new List<string>();
	private List<string> howToPlayList = new List<string>();
	/// <summary>
	/// Set from the body list's count in Start; the title list and howToPlayGameObjects use the
	/// same index, so the title list needs an entry for every page.
	/// </summary>
	private int numOfPages = -1;

	void Start()
	{
		InitializeHowToPlayTextLists();

		index = 0;
		numOfPages = howToPlayList.Count;

		SetText();
		SetGameObject();
	}// Start

	/// <summary>
	/// Titles and bodies pair up by position, so an entry added to one list needs its partner at
	/// the same place in the other.
	/// </summary>
	void InitializeHowToPlayTextLists()
	{
		howToPlayTitleList.Add("Aim of the Game");
		howToPlayTitleList.Add("Using Hints");
		howToPlayTitleList.Add("Skipping Words");
		howToPlayTitleList.Add("Refreshing");

		howToPlayTitleList.Add("Quick Play");
		howToPlayTitleList.Add("Campaign");

		howToPlayTitleList.Add("Pirate Album");
		howToPlayTitleList.Add("Hints & Tips");

		howToPlayList.Add("Tap the letters to spell out a word.\nUse the Hints for a handy pointer.\nUse the Skips when your're really stuck.");
		howToPlayList.Add("Hints will reveal one letter at a time.\nYou get 3 Hints per game in Quick Play.\nYou get 3 Hints per level in Campaign.");
		howToPlayList.Add("Skips let you move on to a new word.\nYou have unlimited Skips in Quick Play.\nThe Skip quota varies during Campaign.");
		howToPlayList.Add("The Refresh button resets the letters.\nReset the letters if you change your mind.\nIncorrect guesses affect your accuracy!");

		howToPlayList.Add("Play for 30, 60, or 90 seconds.\nGuess as many words as you can.\nYou can Skip unlimited times.");
		howToPlayList.Add("Battle through 30 challenging levels.\nUnlock new pirates as you progress.\nThe Skip quota varies from level to level.");

		howToPlayList.Add("Unlocked Pirates appear in the album.\nLearn about your favourite scallywags!\nGot the smarts to unlock them all?");
		howToPlayList.Add("The store houses handy trinkets:\nUnlock the next pirate in Campaign.\nBuy an extra Skip to use in Campaign.");
	}// InitializeHowToPlayTextLists

	public void NextPage()
	{
		SoundManager.Instance.PlaySoundEffect( "008_generic_button", false, 0 );

		index++;

		// Wraps from the last page back to the first; PrevPage wraps the other way, to numOfPages
		// - 1.
		if(index == numOfPages)
		{
			index = 0;
		}

		SetText();
		SetGameObject();
	}// NextPage

	public void PrevPage()
	{
		SoundManager.Instance.PlaySoundEffect( "008_generic_button", false, 0 );

		index--;

		if(index < 0)
		{
			index = numOfPages - 1;
		}

		SetText();
		SetGameObject();
	}// PrevPage

	void SetGameObject()
	{
		// Only the object whose position matches the page index is shown; pages beyond the object
		// count show none.
		for(int i = 0; i < howToPlayGameObjects.Count; ++i)
		{
			if(i == index)
			{
				howToPlayGameObjects[i].SetActive(true);
			}
			else
			{
				howToPlayGameObjects[i].SetActive(false);
			}
		}
	}// SetGameObject

	void SetText()
	{
		// Turns any literal backslash-n pair into a line break; the built-in strings already hold
		// real line breaks, so this only affects text that contains those two characters.
		string textToDisplay = howToPlayList[index].Replace( "\\n", "\n" );

		howToPlayTitleText.text = howToPlayTitleList[index];
		howToPlayText.text = textToDisplay;
	}// SetText

	public void Back()
	{
		SoundManager.Instance.PlaySoundEffect( "009_back_button", false, 0 );
		// Start does not run again when the panel is reactivated, so the page index is kept
		// between visits.
		gameObject.SetActive(false);
	}
}// HowToPlayDescriptionPanel
