/*
 * Drives the game from text commands, each advancing the engine by frames of a fixed 1/30 s step.
 * Tap, back and click each run one frame, carrying a tap point, the back key or a button press
 * into Engine.Frame, and wait runs many frames. Look runs no frame; it prints each active object
 * that shows text, a visible sprite, an image, a button, a running animator, playing audio or
 * particles. Run parses one line and calls these, and quit only raises Engine.quit, which stops
 * Wait and the reading loop in Program.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The player's part: turns commands into taps, button presses, the back key and frames, and prints
/// what the screen shows.
/// </summary>
public static class Host
{
	/// <summary>
	/// Fixed frame length in seconds; Wait turns time into frames with it, so 1 second is 30
	/// frames.
	/// </summary>
	public const float Step = 1f / 30;

	public static void Tap(float x, float y)
	{
		Engine.Frame(Step, new Vector3(x, y, 0));
	}

	public static void Back()
	{
		Engine.Frame(Step, null, true);
	}

	/// <summary>Presses an active UI button as a Unity button's onClick would, then runs a frame.</summary>
	public static void Click(string name)
	{
		GameObject button = GameObject.Find(name);
		if (button == null || button.GetComponent<Button>() == null)
		{
			Console.WriteLine("no button " + name);
			return;
		}
		// Selected before the listener runs, so a listener that reads
		// EventSystem.current.currentSelectedGameObject sees this button.
		EventSystem.current.currentSelectedGameObject = button;
		button.GetComponent<Button>().onClick.Invoke();
		Engine.Frame(Step);
	}

	public static void Wait(float seconds)
	{
		// The frame count is rounded, so wait 0.5 runs 15 frames and wait 0.01 runs none; the loop
		// also stops as soon as a frame sets Engine.quit.
		for (int i = 0; i < Math.Round(seconds / Step) && !Engine.quit; i++)
			Engine.Frame(Step);
	}

	public static void Look()
	{
		foreach (GameObject g in Engine.Scene.Where(g => g.activeInHierarchy))
		{
			List<string> shown = new List<string>();
			Text text = g.GetComponent<Text>();
			SpriteRenderer sprite = g.GetComponent<SpriteRenderer>();
			Image image = g.GetComponent<Image>();
			RawImage raw = g.GetComponent<RawImage>();
			Animator animator = g.GetComponent<Animator>();
			AudioSource audio = g.GetComponent<AudioSource>();
			ParticleSystem particles = g.GetComponent<ParticleSystem>();
			if (text != null)
				shown.Add("\"" + text.text + "\"");
			// A sprite with zero alpha counts as hidden, and its size is printed only when the
			// width is positive, so a 0.31 by 0.05 bar prints as 0.31x0.05.
			if (sprite != null && sprite.color.a > 0)
				shown.Add((sprite.sprite == null ? "sprite" : sprite.sprite.name) + (sprite.size.x > 0 ? " " + Number(sprite.size.x) + "x" + Number(sprite.size.y) : ""));
			if (image != null && image.sprite != null)
				shown.Add(image.sprite.name);
			if (raw != null && raw.texture != null)
				shown.Add("image " + raw.texture.width + "x" + raw.texture.height);
			if (g.GetComponent<Button>() != null)
				shown.Add("button");
			if (animator != null && animator.enabled)
				shown.Add("animator " + (animator.state ?? "on"));
			if (audio != null && audio.isPlaying)
				shown.Add("playing" + (audio.volume == 0 ? " muted" : ""));
			if (particles != null && particles.isPlaying)
				shown.Add("particles");
			if (shown.Count > 0)
				Console.WriteLine(g.name + " (" + Number(g.transform.position.x) + ", " + Number(g.transform.position.y) + "): " + string.Join(", ", shown));
		}
	}

	static string Number(float value)
	{
		// Invariant culture with at most three decimals, so -1.58 prints as -1.58 and 2.5 as 2.5
		// whatever the system locale.
		return value.ToString("0.###", CultureInfo.InvariantCulture);
	}

	/// <summary>Runs one typed command: tap X Y, click NAME, back, wait S, look or quit.</summary>
	public static void Run(string line)
	{
		// Splits at the first space only, so "click Close Ad" keeps the whole name "Close Ad".
		string[] words = line.Trim().Split(' ', 2);
		string rest = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0])
		{
			case "tap":
				string[] point = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				Tap(float.Parse(point[0], CultureInfo.InvariantCulture), float.Parse(point[1], CultureInfo.InvariantCulture));
				break;
			case "click":
				Click(rest);
				break;
			case "back":
				Back();
				break;
			case "wait":
				Wait(float.Parse(rest, CultureInfo.InvariantCulture));
				break;
			case "look":
				Look();
				break;
			case "quit":
				Engine.quit = true;
				break;
			case "":
				break;
			default:
				Console.WriteLine("commands: tap X Y, click NAME, back, wait S, look, quit");
				break;
		}
	}
}
