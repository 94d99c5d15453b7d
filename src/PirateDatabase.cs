/*
 * Holds the fixed roster of pirates as a singleton that survives scene loads. The first instance
 * to wake builds the list from hard-coded names and biographies and pairs each one with an
 * Inspector-supplied sprite, and later copies destroy themselves. Other code reaches the roster
 * through Instance and looks pirates up by position, with the profile's current pirate index
 * mapping straight into this list. The roster order therefore fixes every pirate's index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PirateDatabase : MonoBehaviour
{
    /// <summary>
    /// Sprites are matched to pirates by position, so this list needs at least as many entries as
    /// InitializeDatabase adds, and its order must follow the roster order.
    /// </summary>
    public List<Sprite> pirateImages = new List<Sprite>();

    /// <summary>
    /// Built once in Awake; its order defines the index used by the album, the profile and
    /// GetPirateAtIndex.
    /// </summary>
    private List<Pirate> pirates = new List<Pirate>();

    static PirateDatabase instance = null;
    /// <summary>
    /// Stays null until the first PirateDatabase runs Awake, so code that runs earlier, such as
    /// other Awake methods, gets null here.
    /// </summary>
    public static PirateDatabase Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        if (instance != null && instance != this)
        {
            //don't want another instance of PirateDatabase if it already exists, destroy this game object
            Destroy(this.gameObject);
            // Destroy takes effect at the end of the frame, so this return is what stops the
            // duplicate from building its own list and marking itself persistent.
            return;
        }
        else
        {
            instance = this;
        }

        // Runs only for the instance that became the singleton, so the roster is built once.
        InitializeDatabase();

        DontDestroyOnLoad(this.gameObject);
    }

    public void InitializeDatabase()
    {
        // Each entry reads pirates.Count before its Add, so the nth added pirate takes
        // pirateImages[n]: the first gets index 0, and the third sees Count 2 and gets index 2.
        // With fewer sprites than entries, the List indexer throws ArgumentOutOfRangeException and
        // the rest of the roster is not built. The embedded newline characters lay each bio out
        // over three lines in the UI text.
        pirates.Add(new Pirate("Jack Morgan", "A former rum-runner, Jack’s ship once\ncarried thousands of gallons of grog to\npirates all around the Caribbean. Hic!", pirateImages[pirates.Count]));
        pirates.Add(new Pirate("Freckles McGee", "This feisty redhead packs a punch.\nRumour has it, she once managed to\nfend off Darkwater with his own fibula.", pirateImages[pirates.Count]));
        pirates.Add(new Pirate("Shantae Rojas", "Shantae is a genie who is more than\nhappy to grant a wish - as long as that\nwish is for a quick and merciful demise.", pirateImages[pirates.Count]));
        pirates.Add(new Pirate("Cole Daxter", "A smooth and charismatic con-man,\nCole is also an expert gambler who\nalways has an ace up his sleeve.", pirateImages[pirates.Count]));
        pirates.Add(new Pirate("Greta Wigbold", "Don't let her innocent exterior\nfool you - this cunning pirate has sent\na hundred men to Davy Jones's Locker.", pirateImages[pirates.Count]));
        pirates.Add(new Pirate("Ivanka", "Beautiful yet deadly, this stoney-faced\nfrau can defeat a ship full of grunts\nwithout getting a single hair out of place.", pirateImages[pirates.Count]));
        pirates.Add(new Pirate("John Doe", "Nobody has ever seen John and his\nbrothers, the infamous 'Doe Triplets',\nin the same room together. Weird.", pirateImages[pirates.Count]));
        pirates.Add(new Pirate("Admiral Bananas", "This crafty simian prefers to use his\nwits, but he's not averse to flinging a\nlittle poo when backed into a corner.", pirateImages[pirates.Count]));
        pirates.Add(new Pirate("Zombie Roy", "Despite his decomposing flesh and lust\nfor brains, Roy hasn't let his condition\nhamper his quest for fame and fortune.", pirateImages[pirates.Count]));
        pirates.Add(new Pirate("Tim Wallace", "Tim was born one minute before his\nbrother Tom, and he's had a crippling\nsuperiority complex ever since.", pirateImages[pirates.Count]));
        pirates.Add(new Pirate("Avyanna", "Widowed at the age of 21, Avyanna\ntook command of her husband's ship and\nnow roams the seas looking for revenge.", pirateImages[pirates.Count]));
        pirates.Add(new Pirate("Rufus Humphrey", "A retired naval officer, Humphrey is more\nepicure than pirate these days. Some say\nhe can smell cheese from a mile away.", pirateImages[pirates.Count]));
        pirates.Add(new Pirate("Jeff Doe", "Jeff bears an uncanny resemblance to\nhis two brothers, but they're definitely\nnot the same person. Honest.", pirateImages[pirates.Count]));
        pirates.Add(new Pirate("Aku Rutabaga", "Tales abound regarding this mysterious\nfigure's true face. Some pirates have\nclaimed that he doesn't even have one...", pirateImages[pirates.Count]));
        pirates.Add(new Pirate("Tom Wallace", "Tom lives in the (tiny) shadow of\nhis older brother Tim, which is ironic\nas they're both equally insufferable.", pirateImages[pirates.Count]));
        pirates.Add(new Pirate("Cyrene", "This Silat master brings sai blades to\na cutlass fight. Don't make her angry,\nit's rumoured she's a total sai-copath.", pirateImages[pirates.Count]));
        pirates.Add(new Pirate("Klaus", "Don't let appearances deceive you!\nKlaus has one good eye, one good leg,\nand a heart as cold as the North Pole.", pirateImages[pirates.Count]));
        pirates.Add(new Pirate("Augustus Smythe", "As confident as he is condescending,\nSmythe wanders the oceans searching\nfor opponents worthy of his mettle.", pirateImages[pirates.Count]));
        pirates.Add(new Pirate("Jason Doe", "Although Jason looks similar to...\nAw, come on! They're the same person!\nAm I the only one who can see that?", pirateImages[pirates.Count]));
        pirates.Add(new Pirate("Helga", "This witch practices spells on her crew\nin a quest to create the perfect pirate.\nYou don't want to see her failures!", pirateImages[pirates.Count]));
        pirates.Add(new Pirate("Claude Laffite", "This short-fused Frenchman has been\nknown to throw entire crews overboard\nif his poached eggs are too runny.", pirateImages[pirates.Count]));
        pirates.Add(new Pirate("Sia Layta", "This slender swashbuckler uses sharp\nwords as her weapon of choice.\nJust kidding. She'll punch you in the face.", pirateImages[pirates.Count]));
        pirates.Add(new Pirate("Eduardo Garcia", "A master swordfighter, rumour has it\nthis skilful Spaniard's hold is full to\nthe brim with barrels of moustache wax.", pirateImages[pirates.Count]));
        pirates.Add(new Pirate("Calypso", "A voodoo priestess from beyond the\ntides, Calypso casts an intoxicating\nspell on every pirate she meets.", pirateImages[pirates.Count]));
        pirates.Add(new Pirate("Trader Sven", "This Scandinavian storekeep spends\nhis days providing pirates with a variety\nof quality goods at low, low prices.", pirateImages[pirates.Count]));
        pirates.Add(new Pirate("Skinny Pete", "One of Darkwater's former crewmen,\nPete (literally) jumped ship for a more\nchallenging role in upper-management.", pirateImages[pirates.Count]));
        pirates.Add(new Pirate("Olivia Dante", "Cursed with a face too kind for a\npirate, Olivia is working to perfect her\nscowl. The eyepatch is just for show.", pirateImages[pirates.Count]));
        pirates.Add(new Pirate("Jake Sporrow", "This flamboyant swashbuckler is more\ninterested in his next bottle of grog\nthan duelling for glory on the high seas.", pirateImages[pirates.Count]));
        pirates.Add(new Pirate("Sophia Syren", "A former mermaid granted freedom\nby the goddess of the seas, Sophia uses\nenchantment to reel in her foes.", pirateImages[pirates.Count]));
        pirates.Add(new Pirate("Darkwater", "Some say this undead tyrant arose\nfrom the ocean and possessed an entire\nship. Others say he's from Plymouth.", pirateImages[pirates.Count]));

    }

    /// <summary>
    /// Returns the roster size, which is thirty once initialization finishes, or zero before Awake
    /// has built it.
    /// </summary>
    public int GetLevelCount()
    {
        return pirates.Count;
    }

    /// <summary>
    /// Looks up the profile's current index through GetPirateAtIndex, so an out-of-range profile
    /// value logs an error and yields null rather than throwing.
    /// </summary>
    public Pirate GetCurrentProfilePirate()
    {
        return GetPirateAtIndex(Profile.Instance.GetCurrentPirate());
    }

    public Pirate GetPirateAtIndex(int index)
    {
        // Accepts 0 through Count - 1; with thirty pirates, an index of 30 or -1 logs an error and
        // returns null, so callers must handle null.
        if (index >= 0 && index < pirates.Count)
        {
            return pirates[index];
        }
        else
        {
            Debug.LogError("INVALID INDEX");
            return null;
        }
    }

    /// <summary>
    /// List.IndexOf compares with Equals, which Pirate does not override, so only the exact
    /// instance from this list matches; a new Pirate with the same name gives -1.
    /// </summary>
    public int GetIndexOfPirate(Pirate pirateToSearch)
    {
        return pirates.IndexOf(pirateToSearch);
    }
}
