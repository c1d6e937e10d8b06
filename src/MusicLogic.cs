/*
 * Keeps one music object alive across scene loads: Awake keeps the first instance and destroys
 * later copies. The static Play and Stop reach that instance through the cached field or, failing
 * that, a GameObject tagged "Music", and do nothing when neither exists.
 */
using UnityEngine;

public class MusicLogic : MonoBehaviour
{
	private AudioSource _audio;
	private static MusicLogic _cached;

	/// <summary>
	/// Starts true, so PlaySound does nothing until StopSound has run once; each method acts only
	/// on a change of state.
	/// </summary>
	private bool _played = true;

	private void Awake()
	{
		// The first instance stays cached and playing; a copy from a reloaded scene goes.
		if (_cached != null && _cached != this)
		{
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);
		_cached = this;
	}

	private void Start()
	{
		_audio = gameObject.GetComponent<AudioSource>();
	}

	public void PlaySound()
	{
		if(_played)
		{
			return;
		}
		_played = true;
		_audio.Play();
	}

	public void StopSound()
	{
		if (!_played)
		{
			return;
		}
		_played = false;
		_audio.Stop();
	}

	public static MusicLogic GetMusicLogic()
	{
		if(_cached != null)
		{
			return _cached;
		}

		GameObject go = GameObject.FindGameObjectWithTag("Music");
		if (go != null)
		{
			_cached = go.gameObject.GetComponent<MusicLogic>();
			return _cached;
		}
		return null;
	}

	public static void Play()
	{
		MusicLogic ml = GetMusicLogic();
		if(ml != null)
		{
			ml.PlaySound();
		}
	}

	public static void Stop()
	{
		MusicLogic ml = GetMusicLogic();
		if (ml != null)
		{
			ml.StopSound();
		}
	}
}
