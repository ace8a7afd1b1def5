using UnityEngine;

public static class ScenarioUtils
{
	/// <summary>
	/// Plays the clip once on an AudioSource of its own, with speed as its pitch.
	/// </summary>
	public static void PlaySound(AudioClip clip, float volume, float speed)
	{
		var source = new GameObject("Sound " + clip.name).AddComponent<AudioSource>();
		source.clip = clip;
		source.volume = volume;
		source.pitch = speed;
		source.Play();
	}
}
