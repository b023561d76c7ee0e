// Stand-in for the Unity engine, not Unity: the members GameManager calls and a frame loop. It
// prints what a player would see.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class GameObject {
		public string name;
		// Starts hidden, as a scene's panels are saved.
		public bool activeSelf { get; private set; }
		List<Component> components = new ();

		public GameObject (string name) => this.name = name;

		public T AddComponent<T> () where T : Component, new ()
		{
			T component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : Component => (T)components.Find (c => c is T);

		public void SetActive (bool value)
		{
			if (value != activeSelf)
				Console.WriteLine (name + (value ? " shown" : " hidden"));
			activeSelf = value;
		}
	}

	public class Component {
		public GameObject gameObject;
	}

	public class RectTransform : Component {
		public Vector2 position;
		public RectTransform transform => this;
	}

	public struct Vector2 {
		/// <summary>
		/// Ignores x and y, which Unity's Vector2 keeps.
		/// </summary>
		public Vector2 (float x, float y) { }
	}

	public class AudioClip { }
	public class AudioSource { }

	public class Animator : Component {
		public void Play (string stateName) => Console.WriteLine (gameObject.name + " plays " + stateName);
	}

	public static class Time {
		public static float timeScale = 1, deltaTime;
	}

	public static class Mathf {
		public static int FloorToInt (float f) => (int)Math.Floor (f);
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Held in memory only and lost at exit, while Unity's PlayerPrefs are saved to disk.
		/// </summary>
		static Dictionary<string, int> ints = new ();

		public static int GetInt (string key, int defaultValue = 0) => ints.GetValueOrDefault (key, defaultValue);

		public static void SetInt (string key, int value)
		{
			ints[key] = value;
			Console.WriteLine ("PlayerPrefs " + key + " = " + value);
		}
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) => this.seconds = seconds;
	}

	public class MonoBehaviour : Component {
		public MonoBehaviour () => Engine.behaviours.Add (this);

		public void StartCoroutine (IEnumerator routine) => Engine.Resume (routine);

		public void Invoke (string methodName, float time) => StartCoroutine (Later (methodName, time));

		IEnumerator Later (string methodName, float time)
		{
			yield return new WaitForSeconds (time);
			SendMessage (methodName);
		}

		public static void print (object message) => Console.WriteLine (message);

		/// <summary>
		/// Looks only on this behaviour, while Unity's sends to every MonoBehaviour on the
		/// GameObject.
		/// </summary>
		public void SendMessage (string methodName, object value = null)
		{
			MethodInfo method = GetType ().GetMethod (methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (method == null)
				Console.WriteLine ("SendMessage " + methodName + " has no receiver!");
			else
				method.Invoke (this, value == null ? null : new[] { value });
		}
	}

	// The frame loop that Unity keeps to itself: frames of 1/8 s, in scaled time.
	public static class Engine {
		internal static List<MonoBehaviour> behaviours = new ();
		internal static List<(IEnumerator routine, float at)> waiting = new ();
		static float time;

		internal static void Resume (IEnumerator routine)
		{
			// Every yield must be a WaitForSeconds or the cast throws, while Unity also takes null
			// and other yield instructions.
			if (routine.MoveNext ())
				waiting.Add ((routine, time + ((WaitForSeconds)routine.Current).seconds));
		}

		public static void Run (float seconds)
		{
			for (float t = 0; t < seconds; t += 0.125f) {
				Time.deltaTime = 0.125f * Time.timeScale;
				time += Time.deltaTime;
				// Routines started by this frame's Updates wait for the next frame.
				var due = waiting.FindAll (wait => wait.at <= time);
				foreach (MonoBehaviour behaviour in behaviours)
					behaviour.SendMessage ("Update");
				foreach (var wait in due) {
					waiting.Remove (wait);
					Resume (wait.routine);
				}
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component {
		string value;

		public string text {
			get => value;
			set {
				if (value != this.value)
					Console.WriteLine (gameObject.name + ": " + value);
				this.value = value;
			}
		}
	}

	public class Image { }
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager {
		/// <summary>
		/// Clears the frame loop at once, while Unity finishes loading in the next frame.
		/// </summary>
		public static void LoadScene (string sceneName)
		{
			Engine.behaviours.Clear ();
			Engine.waiting.Clear ();
			Console.WriteLine ("scene " + sceneName);
		}
	}
}
