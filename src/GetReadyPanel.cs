/*
 * Fills the pre-level screen from the current profile's pirate and campaign level and starts
 * random background music; StartGame then switches to campaign mode and swaps to the in-game
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GetReadyPanel : MonoBehaviour 
{
	public GameObject inGamePanel;
	public Image pirateImage;
	public Text levelText;
	public Text pirateName;
	public Text campaignLevelDetails;

	void OnEnable()
	{
		int index = PirateDatabase.Instance.GetIndexOfPirate(PirateDatabase.Instance.GetCurrentProfilePirate());

		// Turns the index into a count starting at 1 for display, so index 0 with 10 levels shows
		// "1/10".
		index ++;

		levelText.text = index + "/" + PirateDatabase.Instance.GetLevelCount();
		pirateName.text = PirateDatabase.Instance.GetCurrentProfilePirate().GetPirateName();
		pirateImage.sprite = PirateDatabase.Instance.GetCurrentProfilePirate().GetPirateImage();

		campaignLevelDetails.text = "Words Needed: " + CampaignManager.Instance.GetCurrentCampaignLevel().wordsRequiredToCompleteLevel +
			"\nTime Limit: " + CampaignManager.Instance.GetCurrentCampaignLevel().timeLimit + " Seconds" +
				"\nSkips Allowed: " + GetNumberOfSkipsAllowed();

		SoundManager.Instance.PlayBackgroundMusic( SoundManager.Instance.GetRandomBackgroundTrack() );
	}

	public int GetNumberOfSkipsAllowed()
	{
		// The stored flag defaults to 0; only a value of exactly 1 adds a skip, so a level
		// allowing 2 skips shows 3.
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

	public void StartGame()
	{
		SoundManager.Instance.PlaySoundEffect( "007_menu_option", false, 0 );

		// The profile is put into Campaign mode before the in-game panel is enabled and this panel
		// hides itself.
		Profile.Instance.SetGameMode( GameMode.Campaign );
		inGamePanel.SetActive( true );
		gameObject.SetActive( false );
	}
}
