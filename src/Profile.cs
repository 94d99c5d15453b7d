/*
 * Keeps the player's lasting data in one instance; any later duplicate is destroyed in Awake.
 * Campaign progress and the high score slots live in PlayerPrefs, while the game mode lives only
 * in memory and resets to quick play.
 */
using UnityEngine;

public class Profile : MonoBehaviour
{
    private const int NUMBER_OF_DURATIONS = 3;
    private const int NUMBER_OF_HIGH_SCORES = 5;

    private GameMode gameMode = GameMode.QuickPlay;

    static Profile instance = null;
    public static Profile Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        if (instance != null && instance != this)
        {
            //don't want another instance of Profile if it already exists, destroy this game object
            Destroy(this.gameObject);
            return;
        }
        else
        {
            instance = this;
        }

        InitializeHighScores();

        DontDestroyOnLoad(this.gameObject);
    }

    #region High score table
    private void InitializeHighScores()
    {
        // This covers 3 durations × 5 positions = 15 slots. A slot is written only when its
        // correct-words key is missing, so scores that already exist survive each start.
        for (int duration = 0; duration < NUMBER_OF_DURATIONS; duration++)
        {
            for (int position = 1; position <= NUMBER_OF_HIGH_SCORES; position++)
            {
                if (!PlayerPrefs.HasKey(ConstantKeyValues.TIME_INTERVAL_KEY + duration + ConstantKeyValues.NUM_CORRECT_WORDS_KEY + position))
                {
                    PlayerPrefs.SetInt(ConstantKeyValues.TIME_INTERVAL_KEY + duration + ConstantKeyValues.NUM_CORRECT_WORDS_KEY + position, 0);
                    PlayerPrefs.SetInt(ConstantKeyValues.TIME_INTERVAL_KEY + duration + ConstantKeyValues.NUM_SKIPPED_WORDS_KEY + position, 0);
                    PlayerPrefs.SetString(ConstantKeyValues.TIME_INTERVAL_KEY + duration + ConstantKeyValues.INITIALS_KEY + position, string.Empty);
                }
            }
        }
    }
    #endregion

    #region Campaign progress
    public int GetCurrentPirate()
    {
        // PlayerPrefs gives 0 for a missing key, so a new player starts at the first pirate.
        return PlayerPrefs.GetInt(ConstantKeyValues.CURRENT_PIRATE_KEY);
    }

    public bool CanIncreasePirate()
    {
        // With 30 levels, this is true through pirate 28, and pirate 29 is the last.
        return GetCurrentPirate() < PirateDatabase.Instance.GetLevelCount() - 1;
    }

    public void IncreaseCurrentPirate()
    {
        PlayerPrefs.SetInt(ConstantKeyValues.CURRENT_PIRATE_KEY, GetCurrentPirate() + 1);
    }

    /// <summary>
    /// Only campaign progress is reset; the high score keys are left as they are.
    /// </summary>
    public void EraseProfileData()
    {
        PlayerPrefs.SetInt(ConstantKeyValues.CURRENT_PIRATE_KEY, 0);
    }
    #endregion

    #region Game mode
    public void SetGameMode(GameMode mode)
    {
        gameMode = mode;
    }

    public GameMode GetGameMode()
    {
        return gameMode;
    }
    #endregion
}
