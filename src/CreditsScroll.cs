/*
 * Moves the credits panel upward every frame and, once it has travelled the height of the credits
 * text, resets it, plays the back sound and hides itself.
 */
using UnityEngine;

public class CreditsScroll : MonoBehaviour 
{
	public RectTransform creditsRectTransform;
	public RectTransform creditsTextRectTransform;

	private float scrollSpeed = 125f;

	public void BackToMenu()
	{
		// Putting the top offset back to 0 makes the next showing start from the top.
		creditsRectTransform.offsetMax = new Vector2( creditsRectTransform.offsetMax.x, 0f );
		SoundManager.Instance.PlaySoundEffect( "009_back_button", false, 0 );
		gameObject.SetActive( false );
	}

	// Update is called once per frame
	void Update () 
	{
		creditsRectTransform.offsetMax = new Vector2( creditsRectTransform.offsetMax.x, creditsRectTransform.offsetMax.y + scrollSpeed * Time.deltaTime );

		float textHeight = Mathf.Abs( creditsTextRectTransform.rect.height );
		float yPos = Mathf.Abs( creditsRectTransform.offsetMax.y );

		// If the text height were still 0, yPos >= 0 would close the credits on the first frame.
		if( textHeight > 0 && yPos >= textHeight )
		{
			BackToMenu();
		}
	}// Update
}// CreditsScroll
