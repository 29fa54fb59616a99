/*
 * Base component offering audio helpers that play effects and background music through
 * AudioSources found by the "Sound" and "Music" tags. It also provides CloseButton, which hides
 * its own object. Each call searches the scene by tag, and nothing happens when no tagged object
 * exists.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MonoBehaviourBase : MonoBehaviour
{
	private static Queue<string> operations;

	/// <summary>
	/// 播放音效
	/// </summary>
	/// <param name="soundName"></param>
	public void playSoundEffect(string soundName)
	{
		GameObject soundObj = GameObject.FindGameObjectWithTag("Sound");
		if (soundObj != null)
		{
			AudioSource source = soundObj.GetComponent<AudioSource>();
			// Loads the clip from Resources/Sounds/ by name. Assigning it to the shared source and
			// calling Play cuts off whatever that source was already playing.
			AudioClip clip = Resources.Load<AudioClip>("Sounds/" + soundName);
			source.clip = clip;
			source.Play();
		}
	}

	public void playSoundEffect(AudioClip clip)
	{
		GameObject soundObj = GameObject.FindGameObjectWithTag("Sound");
		if (soundObj != null)
		{
			AudioSource source = soundObj.GetComponent<AudioSource>();
			source.clip = clip;
			source.Play();
		}
	}

	public void playSoundEffect(AudioSource source, AudioClip clip)
	{
		// Uses the given source directly, without a tag lookup.
		source.clip = clip;
		source.Play();
	}

	public void playBackGroundMusic(AudioClip clip)
	{
		GameObject soundObj = GameObject.FindGameObjectWithTag("Music");
		if (soundObj != null)
		{
			AudioSource source = soundObj.GetComponent<AudioSource>();
			source.clip = clip;
			source.Play();
		}
	}

	public void stopBackGroundMusic()
	{
		GameObject soundObj = GameObject.FindGameObjectWithTag("Music");
		if (soundObj != null)
		{
			AudioSource source = soundObj.GetComponent<AudioSource>();
			source.Stop();
		}
	}

	/// <summary>
	/// 关闭弹窗
	/// </summary>
	public void CloseButton()
	{
		this.gameObject.SetActive(false);
	}
}
