/*
 * Shows one pirate at a time from PirateDatabase in the album panel and lets the player step
 * forward and back through the pirates from index 0 up to the profile's current pirate index.
 * Every enable resets the view to the first pirate.
 */
using UnityEngine;
using UnityEngine.UI;

public class PirateAlbumPanel : MonoBehaviour
{
    public Image currentPirateImage = null;
    public Text currentPirateName = null;
    public Text currentPirateBio = null;

    private int index = 0;

    private void OnEnable()
    {
        index = 0;
        SetPirate();
    }

    public void NextPirate()
    {
        SoundManager.Instance.PlaySoundEffect("008_generic_button");

        index++;

        // The range wraps past the profile's current index back to 0: with current pirate 2, Next
        // from 2 moves to 3 and resets to 0, and PrevPirate mirrors this from 0 to 2.
        if (index > Profile.Instance.GetCurrentPirate())
        {
            index = 0;
        }

        SetPirate();
    }

    public void PrevPirate()
    {
        SoundManager.Instance.PlaySoundEffect("008_generic_button");

        index--;

        if(index < 0)
        {
            index = Profile.Instance.GetCurrentPirate();
        }
        

        SetPirate();
    }

    private void SetPirate()
    {
        currentPirateImage.sprite = PirateDatabase.Instance.GetPirateAtIndex(index).GetPirateImage();
        currentPirateName.text = PirateDatabase.Instance.GetPirateAtIndex(index).GetPirateName();
        currentPirateBio.text = PirateDatabase.Instance.GetPirateAtIndex(index).GetPirateBio();
    }
}
