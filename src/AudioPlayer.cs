/*
 * Plays the game's music and sound effects; other code reaches the single instance through
 * Instance. Every play method does nothing when sound is off in the saved options. Clips go to
 * separate AudioSource layers, so stopping or re-pitching one layer leaves sounds on the others
 * alone. Gem and wall sounds climb in pitch while they keep coming: each call raises
 * PitchSoundEffectsLayer by 0.04 and restarts a 0.7 second countdown that Update runs down, and at
 * zero the pitch drops back to 1.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using Firebase.Analytics;

public class AudioPlayer : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it is ready before any Start that plays sound; a later instance replaces
    /// it.
    /// </summary>
    public static AudioPlayer Instance;
    
    public AudioSource musicLayer;
    public AudioSource SoundEffectsLayer;
    public AudioSource SoundEffectsLayer2;
    public AudioSource SoundEffectsLoopLayer;
    public AudioSource EnemySoundEffectsLayer;
    
    public AudioSource PitchSoundEffectsLayer;
    public AudioSource PitchSoundEffectsLayer2;



    public AudioClip musicClip;
    public AudioClip boostSound;
    public AudioClip slowDownSound;
    public AudioClip shootingSound;
    public AudioClip crashSound;
    public AudioClip disruptorGun;
    public AudioClip enemyDeath;
    public AudioClip bossIntro;
    public AudioClip textLoop;
    public AudioClip greenGemCollection;
    public AudioClip wallDestruction;
    public AudioClip starSound;
    public AudioClip selectionSound;
    public AudioClip startSectionSound;

    /// <summary>
    /// Seconds left before the pitch layer resets; every gem or wall sound restarts it, and so does
    /// Update after each reset.
    /// </summary>
    float pitchCountDown;
    float pitchCoolDown = 0.7f;
    

    private bool audioEnabled = true;
    // Start is called before the first frame update

    void Awake()   {
      Instance = this;
    }

    void Start()
    {
        // The sound option is read only here, once; a stored value other than 1 turns all sound
        // off, and a missing key counts as on.
        int audioSetting = PlayerPrefs.GetInt(OutRushConstants.Option.SOUNDOPTION.ToString(), 1);
        if(audioSetting == 1)  {
          audioEnabled = true;
        } else {
          audioEnabled = false;
        }
        pitchCountDown = pitchCoolDown;
    }

    // Update is called once per frame
    void Update()
    {
        pitchCountDown -= Time.deltaTime;
        // Example: three gem sounds 0.3 s apart leave the pitch 0.12 above where it started; 0.7 s
        // after the last one, it is set back to 1.
        if(pitchCountDown <= 0) {
            PitchSoundEffectsLayer.pitch = 1f;
            pitchCountDown = pitchCoolDown;
        }
    }

    public void playMusic(string songName)    {
        if(audioEnabled)  {
          musicClip = Resources.Load<AudioClip>("Music/"+songName);
          musicLayer.clip = musicClip;
          musicLayer.Play();
        }
    }

    public void playMusicOnce(string songName)    {
        if(audioEnabled)  {
          musicClip = Resources.Load<AudioClip>("Music/"+songName);
          musicLayer.clip = musicClip;
          musicLayer.PlayOneShot(musicLayer.clip);
        }
    }



    public void playTextLoop(bool play) {
          if(audioEnabled)  {
            // The clip goes on SoundEffectsLoopLayer, the layer that plays and stops it.
            SoundEffectsLoopLayer.clip = textLoop;
            if(play)  {
              SoundEffectsLoopLayer.Play();
            } else  {
              SoundEffectsLoopLayer.Stop();
            }
          }
          
           
    }

    public void playBossIntro() {
        if(audioEnabled)  {
          // Lowers the music to 0.5 over 0.1 s, holds it for 2 s under the intro clip, then raises
          // it to 0.8 over 0.5 s, so the music ends at 0.8 whatever its earlier volume.
          Sequence sequence = DOTween.Sequence();
          sequence.Append(musicLayer.DOFade(0.5f, 0.1f));
          sequence.AppendInterval(2f);
          sequence.Append(musicLayer.DOFade(0.8f, 0.5f));
          SoundEffectsLayer.PlayOneShot(bossIntro);
        }
    }

    public void playShootingSound()    {
        if(audioEnabled)  {
          SoundEffectsLayer.PlayOneShot(shootingSound);
        }
    }

    public void playGreenGemCollectionSound()    {
        if(audioEnabled)  {
          PitchSoundEffectsLayer.pitch += 0.04f;
          pitchCountDown = pitchCoolDown;
          PitchSoundEffectsLayer.PlayOneShot(greenGemCollection);
        }
    }

    public void playWallDestructionSound()    {
        if(audioEnabled)  {
          PitchSoundEffectsLayer.pitch += 0.04f;
          pitchCountDown = pitchCoolDown;
          PitchSoundEffectsLayer.PlayOneShot(wallDestruction);
        }
    }

    public void playStarSound(float pitch)    {
        if(audioEnabled)  {
          // The caller sets the pitch on the second pitch layer, which Update never resets.
          PitchSoundEffectsLayer2.pitch = pitch;
          PitchSoundEffectsLayer2.PlayOneShot(starSound);
        }
        
    }

    public void playCrashSound()    {
        if(audioEnabled) {
          SoundEffectsLayer.PlayOneShot(crashSound);
        }
    }

    public void playStartSectionSound() {
        if(audioEnabled) {
          SoundEffectsLayer.PlayOneShot(startSectionSound);
        }
    }

    public void playBoostSound() {
        if(audioEnabled) {
          SoundEffectsLayer2.PlayOneShot(crashSound);
          SoundEffectsLayer.Stop();
          SoundEffectsLayer.PlayOneShot(boostSound);
        }
       
    }

    public void playEnemyDeathSound() {
        if(audioEnabled) {
          EnemySoundEffectsLayer.PlayOneShot(enemyDeath);
        }
    }

    public void playDisruptorGunSound() {
        if(audioEnabled) {
          // The volume and pitch set here stay on the enemy layer, so later enemy death sounds
          // play at them too.
          EnemySoundEffectsLayer.volume = 0.2f;
          EnemySoundEffectsLayer.pitch = Random.Range(1f, 1.1f);
          EnemySoundEffectsLayer.PlayOneShot(disruptorGun);
        }
    }

    public void playSlowdownSound() {
        if(audioEnabled) {
          // The layer is stopped first, cutting what it was playing before the slowdown clip
          // starts.
          SoundEffectsLayer.Stop();
          SoundEffectsLayer.PlayOneShot(slowDownSound);
        }
    }

    public void playSelectionSound() {
        if(audioEnabled) {
          SoundEffectsLayer.PlayOneShot(selectionSound);
        }
    }
}
