/*
 * Drives game audio through an AudioMixer. It picks music and ambient clips, switches between the
 * normal, bullet-time and no-music snapshots, and sets the exposed music and SFX volume
 * parameters. resetAudio loads the mute flags from UserData, the toggle methods flip and save
 * them, and the two check methods apply them and swap the mute button sprites. After each snapshot
 * transition the current mute flags are applied again, so a muted channel is set back to -100.
 */
using FullInspector;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

public class AudioSystem : MonoBehaviour
{
	public AudioMixer audioMixer;

    public AudioMixerSnapshot normalAudio;
	public AudioMixerSnapshot bulletTime;
    public AudioMixerSnapshot noMusic;

	public AudioSource musicPlayer;
	public AudioSource sfxPlayer;
    /// <summary>
    /// Must hold at least three clips, since the tutorial and action tracks use indices 1 and 2.
    /// </summary>
    public AudioClip[] playlist;

    public AudioSource ambientSound;

    bool muteMusic;
	bool muteSFX;

	/// <summary>
	/// Indexed 0 and 1 for the SFX button (on, muted) and 2 and 3 for the music button (on, muted).
	/// </summary>
	public Sprite[] audioButtons;
	public Image muteSFXButton;
	public Image muteMusicButton;


    void Start()
    {
		resetAudio();
    }

    public void PlayRandomMusic(TrackEnvironment environment)
    {
        // Random.Range with ints excludes the upper bound, so any index from 0 to Length-1 can be
        // picked.
        musicPlayer.clip = playlist[Random.Range(0, playlist.Length)];
        musicPlayer.Play();

        // The enum name forms the resource path, e.g. Desert loads Audio/Ambient/Track/Desert.
        ambientSound.clip = Resources.Load<AudioClip>("Audio/Ambient/Track/" + environment);
        ambientSound.Play();
    }

    public void PlayTutorialTrack()
    {
        musicPlayer.clip = playlist[1];
        musicPlayer.Play();
    }

    public void PlayActionTrack()
    {
        musicPlayer.clip = playlist[2];
        musicPlayer.Play();
    }

	public void setMusicVol(float musicVolume)
	{
        audioMixer.SetFloat("MusicVolume", musicVolume);
	}

	public void setSfxVol(float sfxVolume)
	{
         audioMixer.SetFloat("SfxVolume", sfxVolume);   
         audioMixer.SetFloat("SfxVolumeNoTimeScale", sfxVolume); 
	}

    public void LowPass()
    {
        bulletTime.TransitionTo(0.3f);
        if(muteSFX)
        MuteSFXCheck();
        if(muteMusic)
        MuteMusicCheck();
    }

    public void KillMusic(float time)
    {
        noMusic.TransitionTo(time);
        if(muteMusic)
        MuteMusicCheck();
    }

    public void resetAudio()
    {
        normalAudio.TransitionTo(0.3f);
        muteMusic = UserData.OptionMusicMuted;
        muteSFX = UserData.OptionSFXMuted;
        if (muteSFX)
            MuteSFXCheck();
        if (muteMusic)
            MuteMusicCheck();
    }

	public void ToggleMusic()
	{
		muteMusic = !muteMusic;
		UserData.OptionMusicMuted = muteMusic;
		MuteMusicCheck();
        SetupAudioSession.singleton.Refresh();

        // Unmuting sets music to -7 rather than to an earlier level.
        if (!muteMusic)
        {
            setMusicVol(-7);
        }

        // Logs mute_music_on when music is now muted and mute_music_off when it is unmuted.
        CustomAnalytics.singleton.LogEvent("mute_music_" + (!muteMusic ? "off" : "on"));
	}

	public void ToggleSFX()
	{
        
		muteSFX = !muteSFX;
		UserData.OptionSFXMuted = muteSFX;
		MuteSFXCheck();

        if (!muteSFX)
        {
			setSfxVol(0);

        }


		CustomAnalytics.singleton.LogEvent("mute_sfx_" + (!muteSFX ? "off" : "on"));
	}

	void MuteSFXCheck()
	{
		if (muteSFX) 
		{
            setSfxVol(-100);

			if (muteSFXButton != null)
				muteSFXButton.sprite = audioButtons[1];
		}
		else 
		{
			if (muteSFXButton != null)
				muteSFXButton.sprite = audioButtons[0];
		}
	}

	void MuteMusicCheck()
	{
		if (muteMusic) 
		{
			setMusicVol(-100);

			if (muteMusicButton != null)
				muteMusicButton.sprite = audioButtons[3];
		}
		else 
		{
			if (muteMusicButton != null)
				muteMusicButton.sprite = audioButtons[2];
		}
	}

}
