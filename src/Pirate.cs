/*
 * Holds one pirate's display name, biography text and portrait sprite, readable only through
 * getters; the parameterless constructor fills in placeholder text and no image.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pirate
{
    private string pirateName;
    private string pirateBio;

    private Sprite pirateImage;

    public Pirate()
    {
        pirateName = "name";
        pirateBio = "bio";

        pirateImage = null;
    }

    public Pirate(string name, string bio, Sprite image)
    {
        pirateName = name;
        pirateBio = bio;

        pirateImage = image;
    }    

    public string GetPirateName()
    {
        return pirateName;
    }

    public string GetPirateBio()
    {
        return pirateBio;
    }

    public Sprite GetPirateImage()
    {
        return pirateImage;
    }
}
