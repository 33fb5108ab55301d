/*
 * Play sets the first clip whose name matches on the single serialized source and plays it. With
 * no match, the clip becomes null.
 */
using System;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public static SoundManager Instance { get; private set; }

	[SerializeField] private AudioClip[] clips;
	[SerializeField] private AudioSource source;

	void Awake()
	{
		Instance = this;
	}

	public void Play(string clipName)
	{
		source.clip = Array.Find(clips, clip => clip.name == clipName);
		source.Play();
	}
}
