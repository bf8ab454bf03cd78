/*
 * Keeps every player-level label in step with the saved player level. Each Text with this
 * component registers itself in a static list, and reading or writing Level rewrites all of them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelCounter : MonoBehaviour
{

	public static List<LevelCounter> instances = new List<LevelCounter>();

	/// <summary>
	/// Reading Level also refreshes every label, so the getter writes to the UI as a side effect.
	/// </summary>
	static public int Level
	{
		get
		{
			UpdateTexts( SaveLoad.Instance. loadingData.levelData.playerLevel );
			return SaveLoad.Instance. loadingData.levelData.playerLevel;
		}
		set
		{
			UpdateTexts (value);
			SaveLoad.Instance.loadingData.levelData.playerLevel = value;
		}
	}

	static void UpdateTexts(int value)
	{
		foreach (var instance in instances)
		{
			// Destroyed Unity objects compare equal to null, so labels left in the list after
			// their scene is gone are skipped.
			if (instance != null)
				instance.text.text = value.ToString();
		}
	}

	Text text;

	void Awake()
	{
		if (instances == null)
		{
			instances = new List<LevelCounter>();
		}
		if (! instances.Contains(this))
			instances.Add(this);
		
		text = GetComponent<Text> ();
		// Reading Level here also runs UpdateTexts, which refreshes this label and every one
		// registered before it.
		text.text = Level.ToString ();
	}
}
