/*
 * Plays menu music and selection sounds, gated by the sound option in PlayerPrefs, which counts as
 * on (1) when unset. Start reads the option into audioEnabled. checkMute re-reads it and also
 * mutes or unmutes the music source, starting it if unmuted and not already playing.
 */
using UnityEngine;
using com.ootii.Messages;

public class MenuAudioPlayer : MonoBehaviour {
    public static MenuAudioPlayer Instance;
    public AudioSource music;
    public AudioSource selectionSound;
    private bool audioEnabled = true;

    void Awake()
    {
        Instance = this;
    }
    
	// Use this for initialization
	void Start () {

        int audiooption = PlayerPrefs.GetInt(OutRushConstants.Option.SOUNDOPTION.ToString(), defaultValue: 1);

        if (audiooption == 1) //on
        {
            audioEnabled = true;
        }
        else { audioEnabled = false; }


    }

    //checks the sound option and sets the sounds audio to active/inactive
    public void checkMute()
    {
        // Any stored value other than 1 is treated as off.
        int audiooption = PlayerPrefs.GetInt(OutRushConstants.Option.SOUNDOPTION.ToString(), defaultValue: 1);

        if (audiooption == 1) //on
        {
            audioEnabled = true;

            music.mute = false;

            if (!music.isPlaying)
            {
                music.Play();
            }
        }
        else { audioEnabled = false;
            music.mute = true;
        }
    }
    
    public void playMenuMusic()
    {
        if (audioEnabled)
        {
           // Calling Play on an AudioSource that is already playing restarts the clip.
           music.Play();
        }
    }

    public void playSelectionSound()
    {
        if (audioEnabled)
        {
            selectionSound.Play();
        }
    }
}
