using UnityEngine;

/// <summary>
/// Plays the game's sounds on the AudioSource beside it. The first one is kept across scene loads.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public static SoundManager Instance = null;

	public AudioClip buttonClick;
	public AudioClip buttonClick2;
	public AudioClip alert;
	public AudioClip particle;
	public AudioClip flowers;

	public void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			DestroyImmediate(gameObject);
		}
	}

	public void PlaySound(AudioClip clip)
	{
		GetComponent<AudioSource>().PlayOneShot(clip);
	}
}
