// The MainMenu scene, built in code as Unity's inspector wired it: first the managers, then the menu and,
// inactive under it, the panels it shows. Fields are set before an object is made active, as in Unity.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class MainMenuScene
{
    /// <summary>
    /// Order matters: each manager is filled while inactive and only then activated, so its Awake
    /// runs with its fields already set. The pirate database comes first because CampaignManager's
    /// Awake asks PirateDatabase.Instance for the level count.
    /// </summary>
    public static void Build(string sceneName)
    {
        PirateDatabase pirateDatabase = Inactive<PirateDatabase>();
        // The bound is inclusive, so this makes thirty sprites, named pirate1 to pirate30.
        for (int i = 1; i <= 30; i++)
        {
            pirateDatabase.pirateImages.Add(new Sprite { name = "pirate" + i });
        }
        pirateDatabase.gameObject.SetActive(true);

        SoundManager soundManager = Inactive<SoundManager>();
        // Effects are looked up by clip name, so these names must match the strings the scripts
        // pass, such as 008_generic_button.
        soundManager.soundEffects.AddRange(Clips("007_menu_option", "008_generic_button", "009_back_button", "013_hint_used", "016_game_over_win", "017_game_over_lose"));
        // PlayBackgroundMusic reads menuTrack.name before it searches the in-game list, so the
        // menu track has to be set.
        soundManager.menuTrack = Clips("Monkeys Spinning Monkeys")[0];
        soundManager.inGameTracks.AddRange(Clips("Pirate Shanty", "High Seas", "Treasure Island"));
        // The clip lists are already set, so Fill only gives each of the two audio source fields a
        // child object that carries an AudioSource.
        Fill(soundManager);
        soundManager.gameObject.SetActive(true);

        Inactive<Profile>().gameObject.SetActive(true);
        Inactive<CampaignManager>().gameObject.SetActive(true);

        // The menu stays inactive until the last line, so none of its scripts wakes before every
        // panel below it is wired.
        MainMenu mainMenu = Inactive<MainMenu>();
        Fill(mainMenu);
        // Fill has just made these as child objects; hiding them now means only the menu itself
        // shows once it is activated.
        foreach (GameObject panel in new[] { mainMenu.getReadyPanel, mainMenu.inGamePanel, mainMenu.optionsPanel, mainMenu.highScorePanel, mainMenu.howToPlayPanel, mainMenu.pirateAlbumPanel, mainMenu.storePanel })
        {
            panel.SetActive(false);
        }

        GetReadyPanel getReadyPanel = mainMenu.getReadyPanel.AddComponent<GetReadyPanel>();
        InGamePanel inGamePanel = mainMenu.inGamePanel.AddComponent<InGamePanel>();
        // The game over panel is not a MainMenu field, so it is made by hand under the menu and
        // then hidden.
        GameOverPanel gameOverPanel = Child("gameOverPanel", mainMenu.gameObject).AddComponent<GameOverPanel>();
        gameOverPanel.gameObject.SetActive(false);

        // This is set before Fill, which skips fields that are not null, so the panel points at
        // the real in-game panel rather than at a new empty object.
        getReadyPanel.inGamePanel = inGamePanel.gameObject;
        Fill(getReadyPanel);

        gameOverPanel.getReadyPanel = getReadyPanel.gameObject;
        gameOverPanel.inGamePanel = inGamePanel.gameObject;
        Fill(gameOverPanel);

        inGamePanel.gameOverPanel = gameOverPanel;
        // words.txt is read from the program's own folder; if the file is absent, ReadAllText
        // throws and Build stops here.
        inGamePanel.wordsFile = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "words.txt")));
        inGamePanel.currentPirateImage = Child("currentPirateImage", Child("currentPirateFrame", inGamePanel.gameObject), typeof(Image)).GetComponent<Image>();
        PlayingWithoutWatchPanel playPanel = Child("playingWithoutWatchPanel", inGamePanel.gameObject).AddComponent<PlayingWithoutWatchPanel>();
        inGamePanel.playingWithoutWatchPanel = playPanel;
        Fill(inGamePanel);
        inGamePanel.pausePanel.SetActive(false);
        inGamePanel.areYouSureYouWantToQuitPanel.SetActive(false);

        // The built word is shown above the letters, with the watch too; each letter is a button's text
        playPanel.inGamePanel = inGamePanel;
        playPanel.builtWordText = Child("builtWordText", inGamePanel.gameObject, typeof(Text)).GetComponent<Text>();
        // Each letter button carries a Text as well, so letterTexts[i] sits on the same object as
        // letterButtons[i]; with four buttons, SetNewWord deals four letters of each word.
        playPanel.letterButtons = Enumerable.Range(0, 4).Select(i => Child("letterButton" + i, playPanel.gameObject, typeof(Button), typeof(Text)).GetComponent<Button>()).ToList();
        playPanel.letterTexts = playPanel.letterButtons.Select(button => button.GetComponent<Text>()).ToList();
        Fill(playPanel);

        // The second argument tops up every list field to that many entries: the high score
        // panel's lists get five each, and the how-to-play panel's lists get eight.
        Fill(mainMenu.highScorePanel.AddComponent<HighscorePanel>(), 5);
        Fill(mainMenu.howToPlayPanel.AddComponent<HowToPlayDescriptionPanel>(), 8);
        Fill(mainMenu.pirateAlbumPanel.AddComponent<PirateAlbumPanel>());

        Options options = mainMenu.optionsPanel.AddComponent<Options>();
        Fill(options);
        // Fill made the text and its panel side by side under the options object; moving the text
        // inside the panel makes it hide along with the panel.
        options.incompatibleDevicePanelText.transform.parent = options.incompatibleDevicePanel.transform;
        options.incompatibleDevicePanel.SetActive(false);
        options.areYouSurePanel.SetActive(false);
        options.creditsPanel.SetActive(false);
        CreditsScroll creditsScroll = options.creditsPanel.AddComponent<CreditsScroll>();
        Fill(creditsScroll);
        creditsScroll.creditsTextRectTransform.sizeDelta = new Vector2(0f, 1000f);

        // Activating the menu sends Awake and OnEnable down to every child that is still active,
        // now that all fields are set.
        mainMenu.gameObject.SetActive(true);
    }

    /// <summary>
    /// The object starts as a root named after the type, and it is made inactive before the
    /// component is added, so Awake waits for SetActive(true).
    /// </summary>
    private static T Inactive<T>() where T : Component
    {
        GameObject gameObject = new GameObject(typeof(T).Name);
        gameObject.SetActive(false);

        return gameObject.AddComponent<T>();
    }

    /// <summary>
    /// The GameObject constructor adds the components while the object is still a root; the parent
    /// setter then moves it under parent.
    /// </summary>
    private static GameObject Child(string name, GameObject parent, params Type[] components)
    {
        GameObject child = new GameObject(name, components);
        child.transform.parent = parent.transform;

        return child;
    }

    private static AudioClip[] Clips(params string[] names)
    {
        return names.Select(name => new AudioClip { name = name }).ToArray();
    }

    // Gives each empty object field an object of its own, named after the field, under the component's object
    private static void Fill(Component component, int listCount = 0)
    {
        // Only public instance fields declared by the component's own class are filled; inherited
        // fields are left alone.
        foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
        {
            object value = field.GetValue(component);

            // A null list field gets a fresh instance of its declared type, made with its
            // parameterless constructor.
            if (value == null && typeof(IList).IsAssignableFrom(field.FieldType))
            {
                value = Activator.CreateInstance(field.FieldType);
                field.SetValue(component, value);
            }

            if (value is IList list)
            {
                // Only the missing entries are added. A list that already holds 2 items, with
                // listCount 5, gets entries 2, 3 and 4, named field2 to field4; with the default
                // of 0, nothing is added.
                for (int i = list.Count; i < listCount; i++)
                {
                    list.Add(Make(field.FieldType.GetGenericArguments()[0], field.Name + i, component.gameObject));
                }
            }
            else if (value == null)
            {
                // Value-type fields are never null, so only reference fields that are still empty
                // get a new object.
                field.SetValue(component, Make(field.FieldType, field.Name, component.gameObject));
            }
        }
    }

    private static object Make(Type type, string name, GameObject parent)
    {
        if (type == typeof(GameObject))
        {
            return Child(name, parent);
        }

        // This makes a child carrying the type and returns its component of that type. For Text,
        // the child holds a Transform and a Text, and the Text is returned.
        return Child(name, parent, type).GetComponents<Component>().First(type.IsInstanceOfType);
    }
}
