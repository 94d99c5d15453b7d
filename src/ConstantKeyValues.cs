/// <summary>
/// Holds string keys shared between classes; GetReadyPanel reads EXTRA_SKIP_KEY through
/// ZPlayerPrefs to decide whether a level gets one extra skip.
/// </summary>
public class ConstantKeyValues
{
    /// <summary>
    /// Static readonly rather than const, so other code reads these values from this class at run
    /// time instead of copying them in.
    /// </summary>
    public static readonly string TIME_DURATION_KEY = "TimeDuration";
    public static readonly string THIRTY_SECOND_DURATION_KEY = "30SECONDS";
    public static readonly string SIXTY_SECOND_DURATION_KEY = "60SECONDS";
    public static readonly string NINETY_SECOND_DURATION_KEY = "90SECONDS";
    public static readonly string TIME_INTERVAL_KEY = "TimeInterval";
    public static readonly string INITIALS_KEY = "Initials";
    public static readonly string NUM_CORRECT_WORDS_KEY = "NumOfCorrectWords";
    public static readonly string NUM_SKIPPED_WORDS_KEY = "NumOfSkippedWords";
    public static readonly string SOUND_KEY = "Sound";
    public static readonly string MUSIC_KEY = "Music";
    public static readonly string USE_WATCH_KEY = "UseWatch";
    public static readonly string REMOVE_ADS_KEY = "RemoveAds";
    /// <summary>
    /// Read with default 0; only a stored value of exactly 1 adds the skip.
    /// </summary>
    public static readonly string EXTRA_SKIP_KEY = "ExtraSkip";
    public static readonly string CURRENT_PIRATE_KEY = "CurrentPirate";
}
