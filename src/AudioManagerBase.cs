/*
 * Plays sound effects and one tracked music source, gating both on the SOUND_ON and MUSIC_ON
 * preferences, which default to 1 (on).
 */
using UnityEngine;

/// <summary>
/// Manager de son.
/// Utilise la classe de base Singleton.
/// </summary>
public class AudioManagerBase : ZALVIRA.SingletonPersist<AudioManagerBase> {
    
    private AudioSource actualMusic;
    
    public void PlaySound(AudioSource sound){
        if(PlayerPrefs.GetInt(AppPrefs.SOUND_ON,1)==1){
            sound.Play();
        }
    }
    
    public void PlayMusic(AudioSource music){
        // Only one music track is tracked: the previous one is stopped before the new source
        // replaces it.
        if(actualMusic!=null){
            actualMusic.Stop();
        }
        actualMusic = music;
        actualMusic.Play();
        RefreshMusicVolume();
    }
    
    public void RefreshMusicVolume(){
        if(actualMusic!=null){
            // The stored int becomes the volume directly, so 1 plays at full volume and 0 keeps
            // the track playing silently; call this after changing MUSIC_ON.
            actualMusic.volume = PlayerPrefs.GetInt(AppPrefs.MUSIC_ON,1);
        }
    }
    
    public void StopMusic(){
        if(actualMusic!=null){
            if(actualMusic.isPlaying){
                actualMusic.Stop();
            }
        }
    }
    
    public void StopMusic(AudioSource titleMusic){
        if(titleMusic!=null){
            if(titleMusic.isPlaying){
                titleMusic.Stop();
            }
        }
    }
    
    public void PauseMainMusic(bool pause){
        if(actualMusic!=null){
            if(pause){
                actualMusic.Pause();
            }else{
                actualMusic.UnPause();
            }
        }
    }
}
