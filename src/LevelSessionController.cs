/*
 * Keeps the timing and fragment count for the current level in a LevelSession and exposes them
 * through a static Instance set in Awake. startNewSession creates the session. Messages then
 * switch a countdown and an elapsed-time counter on and off, and Update advances whichever is on
 * each frame. When the countdown reaches zero it stops, clamps to zero and sends "Time Up".
 * getLevelSession stops both counters as it hands the session back.
 */
using UnityEngine;
using com.ootii.Messages;

public class LevelSessionController : MonoBehaviour {
    public static LevelSessionController Instance;
    private bool countingDown;
    private bool countingUp;
    /// <summary>
    /// Records that PauseTimer stopped a running count-up, so ResumeTimer restarts it only in that
    /// case.
    /// </summary>
    private bool pausedTime;
    private LevelSession levelSession;

    void Awake()
    {
        Instance = this;
    }


	// Update is called once per frame
	void Update () {
	    if(countingDown && levelSession != null)
        {

            // For example, with 0.5s left and a 0.6s frame, TimeLeft drops to -0.1 and is clamped
            // to 0. "Time Up" is sent only once because countingDown goes false.
            levelSession.TimeLeft -= Time.deltaTime;
            if(levelSession.TimeLeft <= 0)
            {
                    countingDown = false;
                    levelSession.TimeLeft = 0;
                    MessageDispatcher.SendMessage("Time Up", 0.0f);
            }
        }

        if (countingUp && levelSession != null)
        {

            levelSession.TimeElapsed += Time.deltaTime;


        }

    }

    /// <summary>
    /// Each accessor returns 0 when no session has been started.
    /// </summary>
    public float getLevelTimeLeft()
    {
        if(levelSession != null)
        {
            return levelSession.TimeLeft;
        }

        return 0.0f;
    }

    public float getLevelTime()
    {
        if (levelSession != null)
        {
            return levelSession.TimeElapsed;
        }

        return 0.0f;
    }

    public float getNumberOfFragments()
    {
        if(levelSession != null)
        {
            return levelSession.FragmentsCollected;
        }

        return 0.0f;
    }
    
    
    void OnEnable()
    {
        MessageDispatcher.AddListener("Fragment Collected", increaseFragmentsCollected);
        // Names here are "Pause Count Down"/"Start Count Down"; LevelManager sends "Pause
        // Count Down" when the level ends, which stops the countdown.
        MessageDispatcher.AddListener("Pause Count Down", PauseCountDown);
        MessageDispatcher.AddListener("Start Count Down", StartCountDown);
        MessageDispatcher.AddListener("Pause Timer", PauseTimer);
        MessageDispatcher.AddListener("Start Timer", StartTimer);
        MessageDispatcher.AddListener("Resume Timer", ResumeTimer);

    }

    void OnDisable()
    {
        MessageDispatcher.RemoveListener("Fragment Collected", increaseFragmentsCollected);
        MessageDispatcher.RemoveListener("Pause Count Down", PauseCountDown);
        MessageDispatcher.RemoveListener("Start Count Down", StartCountDown);
        MessageDispatcher.RemoveListener("Pause Timer", PauseTimer);
        MessageDispatcher.RemoveListener("Start Timer", StartTimer);
        MessageDispatcher.RemoveListener("Resume Timer", ResumeTimer);
    }

    /// <summary>
    /// Only timed sessions start counting down; a session with a time limit of 0 keeps the
    /// countdown off.
    /// </summary>
    public void StartCountDown(IMessage message)
    {
        if(levelSession.timed)
        {
        countingDown = true;
        }
    }

    public void StartTimer(IMessage message)
    {
        countingUp = true;
    }

    public void PauseCountDown(IMessage message)
    {
        if (levelSession.timed)
        {
            countingDown = false;
        }
    }

    /// <summary>
    /// A pause while the count-up is stopped does nothing, and a later ResumeTimer will not start
    /// it.
    /// </summary>
    public void PauseTimer(IMessage message)
    {
        if (countingUp)
        {
            pausedTime = true;
            countingUp = false;
        }
    }

    public void ResumeTimer(IMessage message)
    {
        if (pausedTime)
        {
            countingUp = true;
            pausedTime = false;
        }
    }

    /// <summary>
    /// Handing out the session also stops both counters, freezing TimeLeft and TimeElapsed at the
    /// returned values.
    /// </summary>
    public LevelSession getLevelSession()
    {
        if (levelSession != null)
        {
            countingDown = false;
            countingUp = false;
            return levelSession;
        }
        return null;
    }

    public void startNewSession(int totalNumberOfFragments, int timeLimit)
    {
        // Replaces any earlier session; the counting flags are left as they were.
        levelSession = new LevelSession(totalNumberOfFragments, timeLimit);
    }

    void increaseFragmentsCollected(IMessage message)
    {
        if (levelSession != null)
        {
            levelSession.FragmentsCollected++;
        }
    }

    public class LevelSession
    {
        public bool timed;
        public LevelSession(int totalNumberOfFragments, int timeLimit)
        {
            // Any non-zero limit, including a negative one, makes the session timed.
            // FragmentsCollected starts at 0 by default.
            if(timeLimit == 0)
            {
                timed = false;
            }
            else
            {
                timed = true;
            }

            TotalNumberOfFragments = totalNumberOfFragments;
            TimeLeft = timeLimit;
            TimeLimit = timeLimit;
            TimeElapsed = 0.0f;
        }

        public int TotalNumberOfFragments { get; set; }
        public int FragmentsCollected { get; set; }
        public float TimeLimit { get; set; }
        public float TimeLeft { get; set; }
        public float TimeElapsed { get; set; }
    }

    
    

}
