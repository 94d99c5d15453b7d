/*
 * Plays the game through example/'s Program.Start and Program.Run, the same commands a person
 * types, and asserts on the printed screen, on PlayerPrefs and on the managers' singletons. Each
 * test begins from the constructor's reset, so the static engine, the in-memory PlayerPrefs and
 * the device model start the same way each time. Helpers fix the round's words with UseWords,
 * press letter buttons with Spell, seed or read the high-score tables with SetScore and Score, and
 * capture Debug output with Logged. The last tests check single rules past the menus: the outline
 * mesh, accuracy rounding and the pirate index range.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test for each thing the game does, played through example/'s scene and commands, then the rules they rest on
public class GameTests
{
    /// <summary>
    /// The text printed by the last Program.Start or Program.Run; each assertion on it reads what
    /// the most recent command left on screen.
    /// </summary>
    private string screen;

    /// <summary>
    /// xUnit builds a new GameTests for each test, so this reset runs before each one: PlayerPrefs
    /// sits in a static dictionary, and Engine.Clear destroys even objects kept with
    /// DontDestroyOnLoad and puts Time.timeScale back to 1, undoing a pause an earlier test left
    /// behind.
    /// </summary>
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        Engine.Clear();
        // SystemInfo.deviceModel reads this variable on each access, so the watch test can change
        // it partway through to reach the incompatible-device panel.
        Environment.SetEnvironmentVariable("DEVICE_MODEL", "iPhone10,3");
    }

    private void Start()
    {
        screen = Program.Start();
    }

    private void Run(string line)
    {
        // Program.Run returns a line starting "can't run" instead of throwing, so this check is
        // what fails a test whose command names nothing active or a method that isn't there.
        screen = Program.Run(line);
        Assert.DoesNotContain("can't run", screen);
    }

    private static T Find<T>()
    {
        // Program.Find falls back to an active GameObject of the same name, so when no component
        // of type T is active the cast throws rather than giving null.
        return (T)Program.Find(typeof(T).Name);
    }

    // The next rounds' words, known to the test
    private static void UseWords(string words)
    {
        // Has to run before the round starts (StartQuickPlay or GetReadyPanel StartGame); with
        // only "ship" in the file, the round's words are all SHIP, as the letter checks below
        // expect.
        Find<MainMenu>().inGamePanel.GetComponent<InGamePanel>().wordsFile = new TextAsset(words);
    }

    private void Spell(string word)
    {
        PlayingWithoutWatchPanel panel = Find<PlayingWithoutWatchPanel>();

        foreach (char letter in word.ToUpper())
        {
            // Presses the first of the four letter slots that shows the letter and is still
            // interactable, so a repeated letter goes to a slot not yet used; when no slot
            // matches, First throws and the test fails.
            Run("PlayingWithoutWatchPanel PressLetter " + Enumerable.Range(0, 4).First(i => panel.letterTexts[i].text == letter.ToString() && panel.letterButtons[i].interactable));
        }
    }

    /// <summary>
    /// Writes one high-score row under the keys the game reads: TIME_INTERVAL_KEY, the round-length
    /// index (0 for 30 seconds and 1 for 60, as these tests use them), the field's key and the
    /// row's position counted from 1.
    /// </summary>
    private static void SetScore(int duration, int position, string initials, int correct, int skipped)
    {
        PlayerPrefs.SetString(ConstantKeyValues.TIME_INTERVAL_KEY + duration + ConstantKeyValues.INITIALS_KEY + position, initials);
        PlayerPrefs.SetInt(ConstantKeyValues.TIME_INTERVAL_KEY + duration + ConstantKeyValues.NUM_CORRECT_WORDS_KEY + position, correct);
        PlayerPrefs.SetInt(ConstantKeyValues.TIME_INTERVAL_KEY + duration + ConstantKeyValues.NUM_SKIPPED_WORDS_KEY + position, skipped);
    }

    private static string Score(int duration, int position)
    {
        // Reads a row back as "initials correct skipped"; a row never written reads " 0 0", since
        // PlayerPrefs falls back to the empty string and 0.
        return PlayerPrefs.GetString(ConstantKeyValues.TIME_INTERVAL_KEY + duration + ConstantKeyValues.INITIALS_KEY + position) + " "
            + PlayerPrefs.GetInt(ConstantKeyValues.TIME_INTERVAL_KEY + duration + ConstantKeyValues.NUM_CORRECT_WORDS_KEY + position) + " "
            + PlayerPrefs.GetInt(ConstantKeyValues.TIME_INTERVAL_KEY + duration + ConstantKeyValues.NUM_SKIPPED_WORDS_KEY + position);
    }

    private static string Logged(Action action)
    {
        // Debug.Log and Debug.LogError write to Console, so swapping Console.Out captures what the
        // game logs; the finally puts the writer back even when an assertion inside the action
        // throws.
        TextWriter original = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);

        try
        {
            action();
        }
        finally
        {
            Console.SetOut(original);
        }

        return log.ToString();
    }

    [Fact]
    public void StartingWakesTheManagersWithTheSavedAudioSettingsAndTheMenuTrack()
    {
        // MUSIC_KEY is 1 while SOUND_KEY stays unset, so the music source is expected to play the
        // menu track and the UI source to be disabled; a fresh start also saves the 30-second
        // round length.
        PlayerPrefs.SetInt(ConstantKeyValues.MUSIC_KEY, 1);
        Start();

        Assert.True(PirateDatabase.Instance && SoundManager.Instance && Profile.Instance && CampaignManager.Instance);
        Assert.False(SoundManager.Instance.GetUIAndOtherAudioSource().enabled);
        Assert.Contains("backgroundMusicAudioSource clip Monkeys Spinning Monkeys, enabled, playing", screen);
        Assert.Equal(ConstantKeyValues.THIRTY_SECOND_DURATION_KEY, PlayerPrefs.GetString(ConstantKeyValues.TIME_DURATION_KEY));
    }

    [Fact]
    public void QuickPlayCountsWordsUntilTheClockRunsOut()
    {
        Start();
        UseWords("ship");
        Run("MainMenu StartQuickPlay");
        // With only "ship" to draw from, the four letter buttons, sorted, read HIPS.
        Assert.Equal("HIPS", string.Concat(Find<PlayingWithoutWatchPanel>().letterTexts.Select(text => text.text).OrderBy(letter => letter)));

        // HIPS uses all four letters but isn't the word, so it counts as incorrect and clears the
        // built word; "sh" is incomplete and stays until RefreshLetters clears it and enables
        // every letter again.
        Spell("hips");
        Assert.Contains("builtWordText \"\"", screen);
        Spell("sh");
        Assert.Contains("builtWordText \"SH\"", screen);
        Run("PlayingWithoutWatchPanel RefreshLetters");
        Assert.Contains("builtWordText \"\"", screen);
        Assert.DoesNotContain("(not interactable)", screen);
        Spell("ship");
        for (int i = 0; i < 4; i++)
        {
            Run("PlayingWithoutWatchPanel SkipWord");
        }
        // After four skips the quick-play skip button is still listed with no "(not interactable)"
        // suffix; the newline right after the name rules the suffix out.
        Assert.Contains("skipButton\n", screen);

        // "wait 29" is Math.Round(29 / (1/30)) = 870 frames: the loop steps 869 and Run adds one,
        // so 29 seconds pass and one is left on the clock.
        Run("wait 29");
        Assert.Contains("timeLeftText \"1\"", screen);
        Run("wait 1");
        Assert.Contains("wordsCorrectText \"Correct Words: 1\"", screen);
        Assert.Contains("wordsIncorrectText \"Incorrect Words: 1\"", screen);
        // Accuracy counts only correct and incorrect words, 1 of 2 = 50%; the four skips don't
        // enter it.
        Assert.Contains("wordsSkippedText \"Skipped Words: 4\"", screen);
        Assert.Contains("accuracyText \"Accuracy: 50%\"", screen);
    }

    [Fact]
    public void HintsShowOneMoreLetterEachUntilThreeAreUsed()
    {
        Start();
        UseWords("ship");
        Run("MainMenu StartQuickPlay");

        // Each hint shows one more letter of the current word; a new word starts again with none
        // shown, but the three hints are shared across the round, so the fourth call changes
        // nothing and the button ends disabled.
        Run("InGamePanel UseHint");
        Assert.Contains("wordText \"S _ _ _\"", screen);
        Run("InGamePanel UseHint");
        Assert.Contains("wordText \"S H _ _\"", screen);
        Spell("ship");
        Assert.Contains("wordText \"_ _ _ _\"", screen);
        Run("InGamePanel UseHint");
        Run("InGamePanel UseHint");
        Assert.Contains("wordText \"S _ _ _\"", screen);
        Assert.Contains("hintsLeftText \"Hints Left: 0\"", screen);
        Assert.Contains("useHintButton (not interactable)", screen);
    }

    [Fact]
    public void PauseStopsTheClockAndQuittingReloadsTheMenu()
    {
        Start();
        SoundManager soundManager = SoundManager.Instance;
        MainMenu mainMenu = Find<MainMenu>();
        Run("MainMenu StartQuickPlay");

        // Paused, five seconds of frames leave the clock at 30; unpaused, two seconds take it to
        // 28.
        Run("InGamePanel PauseUnpauseGame");
        Run("wait 5");
        Assert.Contains("pausePanel", screen);
        Assert.Contains("timeLeftText \"30\"", screen);
        Run("InGamePanel PauseUnpauseGame");
        Run("wait 2");
        Assert.Contains("timeLeftText \"28\"", screen);

        Run("InGamePanel ShowAreYouSurePanel");
        Assert.Contains("areYouSureYouWantToQuitPanel", screen);
        Run("InGamePanel HideAreYouSurePanel");
        Assert.DoesNotContain("areYouSureYouWantToQuitPanel", screen);
        // Pauses again before quitting, so the test checks that QuitGame puts Time.timeScale back
        // to 1; reloading the scene brings a new MainMenu while the same SoundManager stays.
        Run("InGamePanel PauseUnpauseGame");
        Run("InGamePanel QuitGame");
        Assert.Equal(1f, Time.timeScale);
        Assert.DoesNotContain("inGamePanel", screen);
        Assert.NotSame(mainMenu, Find<MainMenu>());
        Assert.Same(soundManager, SoundManager.Instance);
    }

    [Fact]
    public void CampaignLevelUnlocksTheNextPirateWithEnoughWords()
    {
        Start();
        // Level 1 is CampaignManager's index 0: 3 + 0 words, 30 + 2*0 seconds and 5 - 0/6 skips.
        Run("MainMenu StartCampaign");
        Assert.Contains("levelText \"1/30\"", screen);
        Assert.Contains("pirateName \"Jack Morgan\"", screen);
        Assert.Contains("pirateImage [pirate1]", screen);
        Assert.Contains("\"Words Needed: 3\\nTime Limit: 30 Seconds\\nSkips Allowed: 5\"", screen);

        // EXTRA_SKIP_KEY at 1 is expected to add one skip, from 5 to 6, both on the get-ready
        // panel, which is closed and opened again here, and in the round.
        PlayerPrefs.SetInt(ConstantKeyValues.EXTRA_SKIP_KEY, 1);
        Run("MainMenu HideGetReadyPanel");
        Run("MainMenu StartCampaign");
        Assert.Contains("Skips Allowed: 6", screen);
        UseWords("ship");
        Run("GetReadyPanel StartGame");
        Assert.Contains("skipsLeftText \"Skips Left: 6\"", screen);
        // Three correct words meet level 1's quota of three, so when the 30 seconds run out the
        // next pirate unlocks and the current pirate index becomes 1.
        Spell("ship");
        Spell("ship");
        Spell("ship");
        Run("wait 30");
        Assert.Contains("newPirateUnlockedText \"Pirate Unlocked: Freckles McGee\"", screen);
        Assert.Equal(1, Profile.Instance.GetCurrentPirate());

        Run("GameOverPanel PlayAgain");
        // Level 2, index 1, gives 30 + 2*1 = 32 seconds and 3 + 1 = 4 words; letting the clock run
        // out with no words fails it, so nothing unlocks and the index stays 1.
        Assert.Contains("levelText \"2/30\"", screen);
        Run("GetReadyPanel StartGame");
        Assert.Contains("timeLeftText \"32\"", screen);
        Run("wait 32");
        Assert.Contains("wordsNeededText \"Words Needed: 4\"", screen);
        Assert.DoesNotContain("newPirateUnlockedText", screen);
        Assert.Equal(1, Profile.Instance.GetCurrentPirate());
    }

    [Fact]
    public void GameOverButtonsWaitASecondThenPlayAgainOrGoBack()
    {
        // The 30-second table's fifth row holds 10 correct words, more than the 2-word round
        // played here, so ProcessQuit false goes back to the menu without asking for initials as
        // the next test's round does.
        SetScore(0, 5, "TOP", 10, 0);
        Start();
        Run("MainMenu StartQuickPlay");
        // Run splits a line into at most three words, so "GameOver,2,0,0" reaches
        // ShowCompletePanel as one argument; the watch test shows its numbers are correct,
        // incorrect and skipped words.
        Run("InGamePanel ShowCompletePanel GameOver,2,0,0");
        // The end-of-round buttons start disabled and are expected to turn interactable after one
        // second of frames.
        Assert.Contains("restartButton (not interactable)", screen);
        Run("wait 1");
        Assert.DoesNotContain("(not interactable)", screen);

        // ProcessQuit true starts another quick-play round; ProcessQuit false leaves for the menu
        // and puts the menu track back on the music source.
        Run("GameOverPanel ProcessQuit true");
        Assert.Contains("inGamePanel/wordText", screen);
        Run("InGamePanel ShowCompletePanel GameOver,2,0,0");
        Run("GameOverPanel ProcessQuit false");
        Assert.DoesNotContain("gameOverPanel", screen);
        Assert.Equal("Monkeys Spinning Monkeys", SoundManager.Instance.GetBackgroundMusicAudioSource().clip.name);

        // In a campaign, PlayAgain goes back to the level's get-ready panel rather than straight
        // into a round.
        Run("MainMenu StartCampaign");
        Run("GetReadyPanel StartGame");
        Run("InGamePanel ShowCompletePanel GameOver,0,0,0");
        Run("GameOverPanel PlayAgain");
        Assert.Contains("getReadyPanel/levelText", screen);
    }

    [Fact]
    public void HighScoreInitialsGoIntoTheRoundLengthsTableAboveEqualScores()
    {
        // With the 60-second length saved, the round's score goes into table 1, where BBB has the
        // same 5 words with no skips and AAA the same 5 words and 2 skips.
        PlayerPrefs.SetString(ConstantKeyValues.TIME_DURATION_KEY, ConstantKeyValues.SIXTY_SECOND_DURATION_KEY);
        SetScore(1, 1, "BBB", 5, 0);
        SetScore(1, 2, "AAA", 5, 2);
        SetScore(1, 3, "CCC", 3, 0);
        Start();
        Run("MainMenu StartQuickPlay");
        Run("InGamePanel ShowCompletePanel GameOver,5,0,2");

        Run("GameOverPanel ProcessQuit false");
        Assert.Contains("gameOverText \"Please Wait...\"", screen);
        // The typed name is cut to eight characters, and the new row lands below BBB and above
        // AAA's equal 5 and 2, moving AAA and CCC down one place; the 30-second table stays empty.
        Run("type Blackbeard");

        Assert.Equal(new[] { "BBB 5 0", "Blackbea 5 2", "AAA 5 2", "CCC 3 0", " 0 0" }, Enumerable.Range(1, 5).Select(position => Score(1, position)));
        Assert.Equal(" 0 0", Score(0, 1));
        Assert.DoesNotContain("gameOverPanel", screen);
    }

    [Fact]
    public void HighScoreTableWrapsThroughTheRoundLengths()
    {
        SetScore(1, 1, "SIXTY", 9, 1);
        Start();
        Run("MainMenu ShowHighScorePanel");
        Assert.Contains("currentTimeDurationText \"30 Seconds\"", screen);

        // The panel numbers its rows from 0, so table 1's first row shows as initials0 and
        // numOfCorrectWords0; from 60 seconds two steps forward wrap through 90 back to 30, and
        // one step back wraps to 90.
        Run("HighscorePanel ChangeTimeDuration 1");
        Assert.Contains("currentTimeDurationText \"60 Seconds\"", screen);
        Assert.Contains("initials0 \"SIXTY\"", screen);
        Assert.Contains("numOfCorrectWords0 \"9\"", screen);
        Run("HighscorePanel ChangeTimeDuration 1");
        Run("HighscorePanel ChangeTimeDuration 1");
        Assert.Contains("currentTimeDurationText \"30 Seconds\"", screen);
        Run("HighscorePanel ChangeTimeDuration -1");
        Assert.Contains("currentTimeDurationText \"90 Seconds\"", screen);
    }

    [Fact]
    public void HowToPlayPagesWrapBothWays()
    {
        Start();
        Run("MainMenu ShowHowToPlayPanel");
        Assert.Contains("howToPlayTitleText \"Aim of the Game\"", screen);
        Assert.Contains("howToPlayText \"Tap the letters", screen);
        Assert.Contains("howToPlayGameObjects0", screen);
        Assert.DoesNotContain("howToPlayGameObjects1", screen);

        // The pages run from howToPlayGameObjects0 to 7; going back from the first lands on the
        // last, and two steps forward from there reach page 1.
        Run("HowToPlayDescriptionPanel PrevPage");
        Assert.Contains("howToPlayTitleText \"Hints & Tips\"", screen);
        Assert.Contains("howToPlayGameObjects7", screen);
        Run("HowToPlayDescriptionPanel NextPage");
        Run("HowToPlayDescriptionPanel NextPage");
        Assert.Contains("howToPlayTitleText \"Using Hints\"", screen);
        Run("HowToPlayDescriptionPanel Back");
        Assert.DoesNotContain("howToPlayPanel", screen);
    }

    [Fact]
    public void PirateAlbumShowsTheUnlockedPiratesWrapping()
    {
        Start();
        // Two rank increases unlock pirates 0 to 2, and the album cycles through just those three
        // in both directions.
        Run("MainMenu IncreasePirateRank");
        Run("MainMenu IncreasePirateRank");
        Run("MainMenu ShowPirateAlbumPanel");
        Assert.Contains("currentPirateName \"Jack Morgan\"", screen);
        Assert.Contains("currentPirateBio \"A former rum-runner", screen);
        Assert.Contains("currentPirateImage [pirate1]", screen);

        Run("PirateAlbumPanel NextPirate");
        Run("PirateAlbumPanel NextPirate");
        Assert.Contains("currentPirateName \"Shantae Rojas\"", screen);
        Run("PirateAlbumPanel NextPirate");
        Assert.Contains("currentPirateName \"Jack Morgan\"", screen);
        Run("PirateAlbumPanel PrevPirate");
        Assert.Contains("currentPirateName \"Shantae Rojas\"", screen);
    }

    [Fact]
    public void MusicAndSoundSwitchesAreSavedAndSwapTheirButtons()
    {
        Start();
        Run("MainMenu ShowOptionsPanel");

        // Each switch saves 1 or 0 under its key and swaps which of its on and off buttons is
        // shown; turning sound on also plays the menu-option clip.
        Run("Options TurnMusicOn");
        Assert.Equal(1, PlayerPrefs.GetInt(ConstantKeyValues.MUSIC_KEY));
        Assert.True(SoundManager.Instance.GetBackgroundMusicAudioSource().isPlaying);
        Assert.Contains("musicOnButton", screen);
        Assert.DoesNotContain("musicOffButton", screen);
        Run("Options TurnMusicOff");
        Assert.Equal(0, PlayerPrefs.GetInt(ConstantKeyValues.MUSIC_KEY));
        Assert.False(SoundManager.Instance.GetBackgroundMusicAudioSource().enabled);
        Assert.Contains("musicOffButton", screen);

        Run("Options TurnSoundOn");
        Assert.Equal(1, PlayerPrefs.GetInt(ConstantKeyValues.SOUND_KEY));
        Assert.Contains("uiAndOtherAudioSource clip 007_menu_option, enabled, playing", screen);
        Assert.Contains("soundOnButton", screen);
        Run("Options TurnSoundOff");
        Assert.Equal(0, PlayerPrefs.GetInt(ConstantKeyValues.SOUND_KEY));
        Assert.False(SoundManager.Instance.GetUIAndOtherAudioSource().enabled);
        Assert.Contains("soundOffButton", screen);
    }

    [Fact]
    public void RoundLengthIsSavedShownAndPlayed()
    {
        Start();
        Run("MainMenu ShowOptionsPanel");
        Assert.Contains("thirtySecondButton (not interactable)", screen);

        // The chosen length's button is disabled and its text white, the other two texts black,
        // and the next quick-play round starts its clock at 60.
        Run("Options SetTimeDuration 60");
        Options options = Find<Options>();
        Assert.Equal(ConstantKeyValues.SIXTY_SECOND_DURATION_KEY, PlayerPrefs.GetString(ConstantKeyValues.TIME_DURATION_KEY));
        Assert.Contains("sixtySecondButton (not interactable)", screen);
        Assert.DoesNotContain("thirtySecondButton (not interactable)", screen);
        Assert.Equal(new[] { Color.black, Color.white, Color.black }, new[] { options.thirtySecondText.color, options.sixtySecondText.color, options.ninetySecondText.color });

        Run("MainMenu HideOptionsPanel");
        Run("MainMenu StartQuickPlay");
        Assert.Contains("timeLeftText \"60\"", screen);
    }

    [Fact]
    public void WatchSettingIsSavedOnlyOnACompatibleDevice()
    {
        Start();
        Run("MainMenu ShowOptionsPanel");
        // With the device model the constructor sets, the setting is saved; once the model
        // changes, turning the watch on keeps 0 and shows the incompatible-device panel.
        Run("Options TurnWatchOn");
        Assert.Equal(1, PlayerPrefs.GetInt(ConstantKeyValues.USE_WATCH_KEY));
        Assert.DoesNotContain("watchOffButton", screen);
        Run("Options TurnWatchOff");
        Assert.Equal(0, PlayerPrefs.GetInt(ConstantKeyValues.USE_WATCH_KEY));
        Assert.DoesNotContain("watchOnButton", screen);

        Environment.SetEnvironmentVariable("DEVICE_MODEL", "iPad7,5");
        Run("Options TurnWatchOn");
        Assert.Equal(0, PlayerPrefs.GetInt(ConstantKeyValues.USE_WATCH_KEY));
        Assert.Contains("incompatibleDevicePanel/incompatibleDevicePanelText \"This device is not\\ncompatible with the\\nApple Watch\"", screen);
    }

    [Fact]
    public void WatchRoundShowsThePirateAndEndsOnTheWatchsMessage()
    {
        PlayerPrefs.SetInt(ConstantKeyValues.USE_WATCH_KEY, 1);
        Start();
        // With USE_WATCH_KEY at 1, the round shows the pirate and a "GAME ON!" message in place of
        // the letter panel and the pause button.
        Run("MainMenu StartQuickPlay");
        Assert.DoesNotContain("playingWithoutWatchPanel", screen);
        Assert.DoesNotContain("pauseButton", screen);
        Assert.Contains("currentPirateFrame/currentPirateImage [pirate1]", screen);
        Assert.Contains("builtWordText \"GAME ON!\"", screen);

        Run("InGamePanel ShowCompletePanel GameOver,5,1,2");
        Assert.Contains("wordsCorrectText \"Correct Words: 5\"", screen);
        Assert.Contains("wordsIncorrectText \"Incorrect Words: 1\"", screen);
        Assert.Contains("wordsSkippedText \"Skipped Words: 2\"", screen);
        // 5 correct of 5 + 1 answered is 83.3%, shown as 83%; the two skips don't count.
        Assert.Contains("accuracyText \"Accuracy: 83%\"", screen);
    }

    [Fact]
    public void CreditsScrollUpAndCloseAtTheEndOfTheText()
    {
        Start();
        Run("MainMenu ShowOptionsPanel");
        Run("Options ShowCreditsPanel");
        CreditsScroll creditsScroll = Find<CreditsScroll>();
        // The frame after ShowCreditsPanel plus wait 4's 120 make 121 frames of 1/30 second, and
        // the expected offset is 125 per second over that time, checked to one decimal place.
        Run("wait 4");
        Assert.Equal(125.0 * 121 / 30, creditsScroll.creditsRectTransform.offsetMax.y, 1);

        // 4.1 seconds more passes the end of the text, so the panel closes and the offset is back
        // at 0; BackToMenu closes it early as well.
        Run("wait 4.1");
        Assert.DoesNotContain("creditsPanel", screen);
        Assert.Equal(0f, creditsScroll.creditsRectTransform.offsetMax.y);

        Run("Options ShowCreditsPanel");
        Run("CreditsScroll BackToMenu");
        Assert.DoesNotContain("creditsPanel", screen);
    }

    [Fact]
    public void ErasingDataTakesTheCampaignBackToTheFirstPirate()
    {
        Start();
        Run("MainMenu IncreasePirateRank");
        Run("MainMenu ShowOptionsPanel");

        // Cancelling keeps pirate 1; confirming with EraseData takes the campaign back to pirate
        // 0.
        Run("Options AreYouSureEraseData");
        Assert.Contains("areYouSurePanel", screen);
        Run("Options CancelEraseData");
        Assert.DoesNotContain("areYouSurePanel", screen);
        Assert.Equal(1, Profile.Instance.GetCurrentPirate());

        Run("Options AreYouSureEraseData");
        Run("Options EraseData");
        Assert.DoesNotContain("areYouSurePanel", screen);
        Assert.Equal(0, Profile.Instance.GetCurrentPirate());
    }

    [Fact]
    public void StoreBuysNothingAndThePirateRankStopsAtTheLast()
    {
        Start();
        Run("MainMenu ShowStorePanel");
        Assert.Contains("MainMenu/storePanel", screen);
        // Nothing can be bought from the store, so EXTRA_SKIP_KEY reads its default of 0.
        Assert.Equal(0, ZPlayerPrefs.GetInt(ConstantKeyValues.EXTRA_SKIP_KEY, 0, true));
        // No component is called storePanel, so Program.Find falls back to the GameObject and
        // SetActive gets "false" converted to a bool.
        Run("storePanel SetActive false");

        Run("MainMenu IncreasePirateRank");
        Assert.Equal(1, Profile.Instance.GetCurrentPirate());
        PlayerPrefs.SetInt(ConstantKeyValues.CURRENT_PIRATE_KEY, 29);
        // Index 29 is the last of the 30 pirates, so one more increase only logs and leaves it
        // there.
        Assert.Contains("Can't increase further", Logged(() => Run("MainMenu IncreasePirateRank")));
        Assert.Equal(29, Profile.Instance.GetCurrentPirate());
    }

    [Fact]
    public void NicerOutlineDrawsEachVertexEightTimesMoreAroundIt()
    {
        GameObject label = new GameObject("label", typeof(Text), typeof(NicerOutline));
        Text text = label.GetComponent<Text>();
        text.resizeTextForBestFit = true;
        text.resizeTextMaxSize = 41;
        text.cachedTextGenerator.fontSizeUsedForBestFit = 20;
        NicerOutline outline = label.GetComponent<NicerOutline>();
        outline.effectColor = new Color(1f, 0f, 0f, 0.5f);
        outline.effectDistance = new Vector2(2f, -700f);
        // The effect distance is expected to be held within 600 either way, so -700 reads back as
        // -600.
        Assert.Equal(new Vector2(2f, -600f), outline.effectDistance);

        List<UIVertex> verts = new List<UIVertex>();
        foreach (bool useGraphicAlpha in new[] { true, false })
        {
            outline.useGraphicAlpha = useGraphicAlpha;
            VertexHelper mesh = new VertexHelper();
            mesh.AddUIVertexTriangleStream(Enumerable.Range(0, 3).Select(i => new UIVertex { position = new Vector3(10f * i, 0f, 0f), color = new Color32(0, 0, 255, 51) }).ToList());
            outline.ModifyMesh(mesh);
            mesh.GetUIVertexStream(verts);

            // best fit: 20 / (41 - 1) of the distance
            Assert.Equal(27, verts.Count);
            // Nine copies of the three-vertex triangle make 27 vertices; each third vertex is a
            // copy's first, at x = 0, so it shows that copy's offset: (2, -600) halved is (1,
            // -300), and the last copy, at (0, 0), is the original.
            Assert.Equal(new[] { (1f, -300f), (1f, 300f), (-1f, -300f), (-1f, 300f), (1f, 0f), (-1f, 0f), (0f, -300f), (0f, 300f), (0f, 0f) }, verts.Where((vertex, i) => i % 3 == 0).Select(vertex => (vertex.position.x, vertex.position.y)));
            // The outline colour's alpha of 0.5 gives 128 alone and 25 when useGraphicAlpha
            // combines it with the vertex alpha of 51; the last vertex keeps the original colour.
            Assert.Equal(new Color32(255, 0, 0, (byte)(useGraphicAlpha ? 25 : 128)), verts[0].color);
            Assert.Equal(new Color32(0, 0, 255, 51), verts[26].color);
        }
    }

    [Fact]
    public void AccuracyRoundsHalvesToEvenAndIsZeroWithNoWords()
    {
        Start();
        Run("MainMenu StartQuickPlay");
        // 1 correct of 1 + 7 is exactly 12.5%, which rounds to the even 12; a round with no words
        // shows 0%.
        Run("InGamePanel ShowCompletePanel GameOver,1,7,0");
        Assert.Contains("accuracyText \"Accuracy: 12%\"", screen);

        Run("GameOverPanel PlayAgain");
        Run("InGamePanel ShowCompletePanel GameOver,0,0,0");
        Assert.Contains("accuracyText \"Accuracy: 0%\"", screen);
    }

    [Fact]
    public void PassingTheLastLevelUnlocksNoPirate()
    {
        // Index 29 is level 30: 3 + 29 = 32 words, 30 + 2*29 = 88 seconds and 5 - 29/6 = 5 - 4 = 1
        // skip; passing it plays the winning clip with no pirate left to unlock.
        PlayerPrefs.SetInt(ConstantKeyValues.CURRENT_PIRATE_KEY, 29);
        Start();
        Run("MainMenu StartCampaign");
        Assert.Contains("levelText \"30/30\"", screen);
        Run("GetReadyPanel StartGame");

        Run("InGamePanel ShowCompletePanel GameOver,40,0,0");
        Assert.DoesNotContain("newPirateUnlockedText", screen);
        Assert.Contains("wordsNeededText \"Words Needed: 32\"", screen);
        Assert.Contains("uiAndOtherAudioSource clip 016_game_over_win", screen);
        Assert.Equal(29, Profile.Instance.GetCurrentPirate());
    }

    [Fact]
    public void SkipsRunOutAtTheLevelsQuota()
    {
        PlayerPrefs.SetInt(ConstantKeyValues.CURRENT_PIRATE_KEY, 29);
        Start();
        Run("MainMenu StartCampaign");
        Run("GetReadyPanel StartGame");
        Assert.Contains("skipsLeftText \"Skips Left: 1\"", screen);

        // With its one skip spent the button is disabled and the second SkipWord changes nothing;
        // running out the 88 seconds shows a single skip.
        Run("PlayingWithoutWatchPanel SkipWord");
        Assert.Contains("skipButton (not interactable)", screen);
        Run("PlayingWithoutWatchPanel SkipWord");
        Run("wait 88");
        Assert.Contains("wordsSkippedText \"Skipped Words: 1\"", screen);
    }

    [Fact]
    public void AnUnknownPirateIndexGivesNullAndLogs()
    {
        Start();

        string log = Logged(() =>
        {
            // Valid indices run from 0 to 29; an index past either end logs INVALID INDEX and
            // gives null.
            Assert.Null(PirateDatabase.Instance.GetPirateAtIndex(30));
            Assert.Null(PirateDatabase.Instance.GetPirateAtIndex(-1));
        });

        Assert.Contains("INVALID INDEX", log);
    }
}
