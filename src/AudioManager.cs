/*
 * Plays the game's sound effects and background music through one persistent manager. Awake
 * registers the first instance, and the _instance accessor builds a bare one on a new GameObject
 * if none exists yet. Effects play as one-shots on effect_AudioSource, so each is scaled by that
 * source's volume, which SoundChange sets from GameData.isSound. Music volume follows
 * GameData.isMusic, switching between zero and the level captured in Awake.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {

	public AudioClip Effect_CharacterSwipe;

	public AudioSource effect_AudioSource;

	public AudioClip Effect_Bonus;

	public AudioClip Effect_Point;
	
	public AudioClip Effect_Tick;
	
	public AudioClip Effect_Gameover;

	public AudioClip Effect_CharacterUnlock;

	public AudioClip Effect_CharacterError;

	public AudioClip Effect_PlayBtn;
	
	public AudioClip Effect_Swirl;

	public AudioClip Effect_VideoSuccess;
	
	public AudioClip Effect_ReceivePing;
	
	public AudioClip Effect_NewCharEffect;
	
	private static AudioManager m_instance;

	public static float BackGroundVolume;
	public static float BackGround_2_Volume;
	public static float MenuVolume;

	public AudioSource Background_AudioSource;
	public AudioSource ngui_AudioSource;

	/// <summary>
	/// Creates the manager lazily when none is registered; the new component starts with every clip
	/// and source field unassigned.
	/// </summary>
	public static AudioManager _instance
	{
		get
		{
			if(m_instance == null)
			{
				m_instance = new GameObject("AudioManager").AddComponent<AudioManager>();
			}
			return m_instance;
		}
	}

	/// <summary>
	/// Any later copy destroys its own GameObject, so only the first instance stays registered.
	/// </summary>
	void Awake()
	{
		if(m_instance == null)
		{
			m_instance = this;

		}
		else if(m_instance != this)
		{
			Destroy(gameObject);
		}
		DontDestroyOnLoad(gameObject);

		// Captured once at startup as the level that unmuting and the music setting restore.
		// Muting sets the source to 0, so reading it later would lose the original level. A
		// manager made by the accessor has no source yet.
		if(Background_AudioSource != null)
		{
			BackGroundVolume = Background_AudioSource.volume;
		}
	}

	/// <summary>
	/// Does nothing when music is off, since the source is already at 0 and unmuting must not turn
	/// it on.
	/// </summary>
	public void MuteAllClip()
	{
		if(GameData.isMusic)
		{
			Background_AudioSource.volume = 0f;
		}
	}
	public void UnMuteAllClip()
	{
		if(GameData.isMusic)
		{
			Background_AudioSource.volume = BackGroundVolume;
		}
	}
	
	public void Play_PlayBtn()
	{
		// PlayOneShot multiplies this scale by the source volume: at source volume 1 the sound
		// plays at 0.42, at 0 it is silent.
		effect_AudioSource.PlayOneShot (Effect_PlayBtn,0.42f);
	}

	public void Play_Bonus()
	{
		effect_AudioSource.PlayOneShot(Effect_Bonus,0.4f);
	}
	public void Play_Swirl()
	{
		effect_AudioSource.PlayOneShot(Effect_Swirl,0.7f);
	}
	public void Play_Point()
	{
		effect_AudioSource.PlayOneShot(Effect_Point,0.5f);
	}
	public void Play_Tick()
	{
		effect_AudioSource.PlayOneShot(Effect_Tick,0.6f);
	}
	public void Play_Gameover()
	{
		effect_AudioSource.PlayOneShot(Effect_Gameover,0.65f);
	}

	public void Play_Effect_CharacterSwipe()
	{
		effect_AudioSource.PlayOneShot(Effect_CharacterSwipe,0.4f);
	}

	public void Play_Effect_CharacterUnlock()
	{

		effect_AudioSource.PlayOneShot(Effect_CharacterUnlock,0.6f);
	}
	public void Play_Effect_CharacterError()
	{
		
		effect_AudioSource.PlayOneShot(Effect_CharacterError,0.5f);
	}
	public void Play_Effect_VideoSuccess()
	{
	
		effect_AudioSource.PlayOneShot(Effect_VideoSuccess,0.6f);
	}
	public void Play_Effect_ReceivePing()
	{

		effect_AudioSource.PlayOneShot(Effect_ReceivePing,0.6f);
	}
	public void Play_Effect_NewCharEffect()
	{
		effect_AudioSource.PlayOneShot (Effect_NewCharEffect,0.6f);
	}
	/// <summary>
	/// The ngui source is switched together with the effects source, so both follow the one sound
	/// setting.
	/// </summary>
	public void SoundChange()
	{
		if(GameData.isSound)
		{
			effect_AudioSource.volume = 1f;
			ngui_AudioSource.volume = 1f;
			
		}
		else
		{
			effect_AudioSource.volume = 0f;
			ngui_AudioSource.volume = 0f;
		}
	}
	public void MusicChange()
	{
		if(GameData.isMusic)
		{
			Background_AudioSource.volume = BackGroundVolume;
		}
		else
		{
			Background_AudioSource.volume = 0f;
		}
	}
}
