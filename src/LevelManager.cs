/*
 * Loads the current level description, prepares it, and steps through its sections one at a time.
 * Start reads the skip-story option, then LoadLevel parses the level text and drops dialog
 * sections when story is off or on retries. LoadLevel then broadcasts the level's initial messages
 * and either plays the matching cutscene timeline or starts music and gameplay directly.
 * StartLevel schedules StartSections one second later, which loads section currentSectionIndex.
 * Each "End Section" message or finished interval advances that index until it passes the last
 * section and EndLevel runs.
 */
using UnityEngine;
using com.ootii.Messages;
using System;
using UnityEngine.Playables;
using UnityEngine.Timeline;
using DG.Tweening;

public class LevelManager : MonoBehaviour
{
    /// <summary>
    /// Index into level.levelSections of the section in play; StartNextSection and
    /// StartNextWithoutMessage increment it.
    /// </summary>
    [HideInInspector]
    public int currentSectionIndex;
    [HideInInspector]
    public Level level;
    private GameObject player;
    public GameObject[] bosses;
    /// <summary>
    /// Matched by asset name against the level's levelCutScene in LoadLevel.
    /// </summary>
    public TimelineAsset[] timelines;
    public PlayableDirector director;
    /// <summary>
    /// Start sets this from PlayerPrefs before calling LoadLevel, which reads it, so that order
    /// matters.
    /// </summary>
    bool storyEnabled = true;


	// Use this for initialization
	void Start () {
        

        // A stored value of 1 turns story off; any other value, including the default 0 when
        // unset, keeps it on.
        int textsoption = PlayerPrefs.GetInt(OutRushConstants.Option.SKIPSTORYOPTION.ToString(), 0);

        if (textsoption == 1) //on
        {
            storyEnabled = false;
        }
        else { storyEnabled = true; }

        LoadLevel();

        
        // Runs after LoadLevel because it needs the parsed level's fragment count and time limit.
        LevelSessionController.Instance.startNewSession(level.totalNumberOfFragments, level.timeLimit);

        
    }

    public void LoadLevel()
    {

        if(GameObject.Find("Player").activeSelf)
        player = GameObject.Find("Player");

        string jsonLevel = ResourceLoader.LoadResourceTextfile("Levels/" + GameManager.Instance.currentLevel.fileName);

        level = LevelParser.LoadLevel(jsonLevel);

        ThemeController.Instance.setTheme(level.startingTheme);

        //REMOVE STORY SECTIONS FOR RETRIES
        if(!storyEnabled || GameManager.Instance.retries > 0)
        {
            // Decrementing i after RemoveAt revisits the slot the next section shifted into. For
            // example, [dialog, dialog, obstacles] becomes [obstacles] rather than leaving the
            // second dialog behind.
            for(int i = 0; i < level.levelSections.Count; i++)
            {
                if(level.levelSections[i].sectionType == "dialog")
                {
                    level.levelSections.RemoveAt(i);
                    i--;
                }
            }
        }

        if(level.initialMessageBroadcasts != null) {
        for (int i = 0; i < level.initialMessageBroadcasts.Count; i++)
        {
            Debug.Log("broadcasting " + level.initialMessageBroadcasts[i]);
            MessageDispatcher.SendMessage(level.initialMessageBroadcasts[i], 0.0f);
        }
        }

        FaderManager.Instance.FadeIn(delegate
        {
        });

        // A named cutscene plays only on a fresh start, and only if a timeline with that exact
        // name exists. On a restart the cutscene is skipped and gameplay starts the same way as
        // for a level without one.
        if (level.levelCutScene != string.Empty)
        {
            if (!GameManager.Instance.restartingLevel)
            {
                // The loop does not stop at a match, so if several timelines share the name, each
                // is assigned and played in turn and the last one stays on the director.
                for (int i = 0; i < timelines.Length; i++)
                {
                    if (level.levelCutScene == timelines[i].name)
                    {
                        director.playableAsset = timelines[i];
                        director.Play();
                    }
                }
            }
            else
            {
                BackgroundGenerator.Instance.GenerationDistance = 250;
                BackgroundGenerator.Instance.DestructionDistance = 250;
                PlayerController.Instance.setSpeed(15);
                StartLevelMusic();
                StartLevel();
            }
        }

        if(level.levelCutScene == string.Empty)
        {
            BackgroundGenerator.Instance.GenerationDistance = 250;
            BackgroundGenerator.Instance.DestructionDistance = 250;

            PlayerController.Instance.setSpeed(15);
            StartLevelMusic();
            StartLevel();
        }




    }

    public void SetPlayerSpeed(int speed)
    {
        
        PlayerController.Instance.setSpeed(speed);
    }


    /// <summary>
    /// Logs the level start, plus tutorial begin for tutorial levels, to Firebase Analytics. It
    /// then shows the gameplay UI, enables controls and loads the first section after a one-second
    /// Invoke delay.
    /// </summary>
    public void StartLevel()
    {

        Firebase.Analytics.FirebaseAnalytics.LogEvent(Firebase.Analytics.FirebaseAnalytics.EventLevelStart, Firebase.Analytics.FirebaseAnalytics.ParameterLevelName, level.name);


        if (level.tutorial)
        {
            Firebase.Analytics.FirebaseAnalytics.LogEvent(Firebase.Analytics.FirebaseAnalytics.EventTutorialBegin, Firebase.Analytics.FirebaseAnalytics.ParameterLevelName, level.name);
        }

            UIManager.Instance.showGamePlayUI(true);
        MessageDispatcher.SendMessage("Enable Controls", 0.0f);

        Invoke("StartSections", 1.0f);
    }

    public void StartLevelMusic()
    {

        AudioPlayer.Instance.playMusic(level.startingMusic);
    }

    void StartSections()
    {
        LoadSection(currentSectionIndex);
    }

    /// <summary>
    /// The sectionType string picks the branch. A type matching none of the listed strings only
    /// sends the section's broadcasts and switches the camera, and those two steps happen before
    /// any type-specific work.
    /// </summary>
    void LoadSection(int sectionIndex)
    {
        GameManager.Instance.setCurrentSection(sectionIndex);

        LevelSection levelSection = level.levelSections[sectionIndex];

        if (levelSection.broadcastMessages != null)
        {
            for(int i = 0; i < levelSection.broadcastMessages.Count; i++)
            {
                Debug.Log("broadcasting " + levelSection.broadcastMessages[i]);
                MessageDispatcher.SendMessage(levelSection.broadcastMessages[i], 0.0f);
            }
        }

        CameraController.Instance.ChangeCamera(levelSection.camera);
        if (levelSection.sectionType == "bossFight")
        {
            MessageDispatcher.SendMessage("Show Game UI", 0.0f);
            // Every boss prefab whose name matches is spawned at the origin; nothing is spawned if
            // none matches.
            for (int j = 0; j < bosses.Length; j++)
            {
                if (bosses[j].name == levelSection.boss.bossName)
                {
                    Instantiate(bosses[j], Vector3.zero, Quaternion.identity);
                }
            }
        }

        if (levelSection.sectionType == "obstacles")
        {

            MessageDispatcher.SendMessage("Show Game UI", 0.0f);
            bool timerEnabled = false;
            if (level.timeLimit > 0)
            {
                timerEnabled = true;
            }

            // Walks backwards from the previous section. For example, at index 3 with [dialog,
            // obstacles, interval, obstacles], index 1 is found and the flag becomes false.
            bool firstObstacleInLevel = true;
            if(sectionIndex > 0)
            {
                for(int i = sectionIndex - 1; i > -1; i--)
                {
                    if(level.levelSections[i].sectionType == "obstacles")
                    {
                        firstObstacleInLevel = false;
                        break;
                    }
                }
            }

            // The player's position at this moment anchors the generated obstacles and is also
            // stored in GameManager.
            Vector3 startingPosition = player.transform.position;

            ObstacleGenerator2.Instance.setObstaclesToGenerate(levelSection.obstacles, startingPosition, timerEnabled, firstObstacleInLevel, level.tutorial);

            GameManager.Instance.setCurrentInitialPlayerPosition(startingPosition);
        }

        if (levelSection.sectionType == "dialog")
        {
            MessageDispatcher.SendMessage("Pause Timer", 0.0f);
            MessageDispatcher.SendMessage("Hide Game UI", 0.0f);
            // The dialog manager is found by object name each time a dialog section loads, after
            // the timer is paused and the game UI is hidden.
            GameObject.Find("DialogManager").GetComponent<DialogManager>().InitialiseDialogSession(levelSection.dialogs);
        }

        if (levelSection.sectionType == "tutorial")
        {
            MessageDispatcher.SendMessage("Hide Game UI", 0.0f);
            GameObject.Find("TutorialManager").GetComponent<TutorialManager>().InitialiseTutorial(levelSection.tutorial);
        }
        if(levelSection.sectionType == "interval")
        {
            MessageDispatcher.SendMessage("Hide Game UI", 0.0f);
            // When intervalTime seconds pass, the next section starts without waiting for an "End
            // Section" message.
            Invoke("StartNextWithoutMessage", levelSection.intervalTime);
        }
    }

    /// <summary>
    /// Same advance as StartNextSection, but it first shows the game UI; it is called by the
    /// interval Invoke.
    /// </summary>
    public void StartNextWithoutMessage()
    {
        MessageDispatcher.SendMessage("Show Game UI", 0.0f);
        currentSectionIndex += 1;
        // The level ends once the incremented index reaches the section count. For example, with 4
        // sections, moving from index 3 to 4 gives 4 + 1 > 4 and EndLevel runs.
        if (currentSectionIndex + 1 > level.levelSections.Count)
        {
            EndLevel();
        }
        else
            LoadSection(currentSectionIndex);
    }

    //is triggered by end section message, if section ending further sections contained, then start next section
    public void StartNextSection(IMessage message)
    {
        currentSectionIndex += 1;
        if (currentSectionIndex + 1 > level.levelSections.Count)
        {
            EndLevel();
        }
        else
            LoadSection(currentSectionIndex);
        
    }

    /// <summary>
    /// Logs level end with the retry count and stops both timers before the player's boost-out. The
    /// completion screen appears only in the boost-out callback, while the completion flag below is
    /// written immediately.
    /// </summary>
    void EndLevel()
    {
        Firebase.Analytics.FirebaseAnalytics.LogEvent(
          Firebase.Analytics.FirebaseAnalytics.EventLevelEnd,
        new Firebase.Analytics.Parameter(Firebase.Analytics.FirebaseAnalytics.ParameterLevelName, level.name),
        new Firebase.Analytics.Parameter(OutRushConstants.PARAMETER_NUMBER_OF_RETRIES, (long)GameManager.Instance.retries)
        );

        if (level.tutorial)
        {
            Firebase.Analytics.FirebaseAnalytics.LogEvent(
         Firebase.Analytics.FirebaseAnalytics.EventTutorialComplete,
       new Firebase.Analytics.Parameter(Firebase.Analytics.FirebaseAnalytics.ParameterLevelName, level.name),
       new Firebase.Analytics.Parameter(OutRushConstants.PARAMETER_NUMBER_OF_RETRIES, (long)GameManager.Instance.retries)
       );

        }

        MessageDispatcher.SendMessage("Pause Timer", 0.0f);
        MessageDispatcher.SendMessage("Pause Count Down", 0.0f);
        MessageDispatcher.SendMessage("Hide Game UI", 0.0f);
        PlayerController.Instance.PerformBoostOut(delegate {

            if (level.tutorial)
            {
                UIManager.Instance.showTutorialCompleteScreen(true);
            }
            else
            {
                UIManager.Instance.showChallengeCompleteScreen(true);
            }
        });

        // The key is the level's levelName followed by "Complete".
        PlayerPrefs.SetInt(GameManager.Instance.currentLevel.levelName + "Complete", 1);
        
    }

    //called by methods from timelines in the level
    public void EndGameAndShowCredits()
    {
        GameManager.Instance.showCredits();
    }

    void OnEnable()
    {
        MessageDispatcher.AddListener("End Section", StartNextSection);
    }

    void OnDisable()
    {
        MessageDispatcher.RemoveListener("End Section", StartNextSection);
    }

    void OnDestroy()
    {
        // Removes every dispatcher listener, not only the ones this object added.
        MessageDispatcher.ClearListeners();
    }

}
