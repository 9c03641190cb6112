// Stand-in for the Unity engine, which no registry serves: a plain version of only the members
// that the game's scripts, the example and the tests call, so the scripts run without the engine.
// PlayerPrefs keeps its values in memory and Save writes them to PlayerPrefs.txt in the folder
// the program runs from, which the next launch reads back.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class Component
	{
		/// <summary>
		/// A public writable field here, which AddComponent sets; in Unity gameObject is a
		/// read-only property.
		/// </summary>
		public GameObject gameObject;
	}

	public class MonoBehaviour : Component
	{
	}

	public class CanvasGroup : Component
	{
	}

	public class Transform : Component
	{
		private Transform parent;
		private List<Transform> children = new List<Transform>();

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public void SetParent(Transform newParent)
		{
			if (parent != null)
			{
				parent.children.Remove(this);
			}
			parent = newParent;
			if (parent != null)
			{
				parent.children.Add(this);
			}
		}
	}

	public class GameObject
	{
		public string name;
		public Transform transform;
		private bool active = true;
		private List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public void SetActive(bool value)
		{
			active = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			// Unity runs Awake and later Start on an added component, but this stub only
			// constructs it, so callers call Start themselves.
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component component in components)
			{
				if (component is T)
				{
					return (T)component;
				}
			}
			return null;
		}
	}

	public static class PlayerPrefs
	{
		private static string path = Path.Combine(Directory.GetCurrentDirectory(), "PlayerPrefs.txt");
		private static Dictionary<string, string> values = Load();

		private static Dictionary<string, string> Load()
		{
			Dictionary<string, string> loaded = new Dictionary<string, string>();
			if (File.Exists(path))
			{
				foreach (string line in File.ReadAllLines(path))
				{
					int split = line.IndexOf('=');
					if (split > 0)
					{
						loaded[line.Substring(0, split)] = line.Substring(split + 1);
					}
				}
			}
			return loaded;
		}

		public static int GetInt(string key)
		{
			string text;
			int value;
			return values.TryGetValue(key, out text) && int.TryParse(text, out value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value.ToString();
		}

		public static string GetString(string key)
		{
			string text;
			return values.TryGetValue(key, out text) ? text : "";
		}

		public static void SetString(string key, string value)
		{
			values[key] = value;
		}

		public static void DeleteAll()
		{
			values.Clear();
		}

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in values)
			{
				lines.Add(pair.Key + "=" + pair.Value);
			}
			File.WriteAllLines(path, lines);
		}
	}

	public static class Application
	{
		// No store app here: the address is printed.
		public static void OpenURL(string url)
		{
			System.Console.WriteLine("Open URL: " + url);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			// Writes to standard output, so console capture in the tests also catches log lines;
			// Unity sends them to its own console and log.
			System.Console.WriteLine(message);
		}
	}

	/// <summary>
	/// No fields here, unlike Unity's Vector2 with x and y.
	/// </summary>
	public struct Vector2
	{
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Vector4
	{
		public float x, y, z, w;

		public Vector4(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static implicit operator Color(Vector4 v)
		{
			return new Color(v.x, v.y, v.z, v.w);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct GradientColorKey
	{
		public Color color;
		public float time;

		public GradientColorKey(Color color, float time)
		{
			this.color = color;
			this.time = time;
		}
	}

	public struct GradientAlphaKey
	{
		public float alpha;
		public float time;

		public GradientAlphaKey(float alpha, float time)
		{
			this.alpha = alpha;
			this.time = time;
		}
	}

	public class Gradient
	{
		private GradientColorKey[] colorKeys;
		private GradientAlphaKey[] alphaKeys;

		// The keys are expected in time order.
		public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys)
		{
			this.colorKeys = colorKeys;
			this.alphaKeys = alphaKeys;
		}

		public Color Evaluate(float time)
		{
			float[] times = System.Array.ConvertAll(colorKeys, key => key.time);
			return new Color(
				Interpolate(time, times, System.Array.ConvertAll(colorKeys, key => key.color.r)),
				Interpolate(time, times, System.Array.ConvertAll(colorKeys, key => key.color.g)),
				Interpolate(time, times, System.Array.ConvertAll(colorKeys, key => key.color.b)),
				Interpolate(time, System.Array.ConvertAll(alphaKeys, key => key.time), System.Array.ConvertAll(alphaKeys, key => key.alpha)));
		}

		private static float Interpolate(float time, float[] times, float[] values)
		{
			if (time <= times[0])
			{
				return values[0];
			}
			for (int i = 1; i < times.Length; i++)
			{
				if (time <= times[i])
				{
					return values[i - 1] + (values[i] - values[i - 1]) * (time - times[i - 1]) / (times[i] - times[i - 1]);
				}
			}
			return values[values.Length - 1];
		}
	}

	public static class Mathf
	{
		public static float Floor(float f)
		{
			return (float)System.Math.Floor(f);
		}

		public static float Ceil(float f)
		{
			return (float)System.Math.Ceiling(f);
		}

		public static float Clamp(float value, float min, float max)
		{
			return value < min ? min : (value > max ? max : value);
		}
	}

	public static class Random
	{
		private static System.Random generator = new System.Random();

		// max is left out; when max is not above min, min is returned.
		public static int Range(int min, int max)
		{
			return max <= min ? min : generator.Next(min, max);
		}

		// Both ends can come out.
		public static float Range(float min, float max)
		{
			return min + (max - min) * (generator.Next(int.MaxValue) / (float)(int.MaxValue - 1));
		}
	}

	public class WaitForSeconds
	{
		/// <summary>
		/// Public so code can read the delay back; Unity does not expose the seconds of a
		/// WaitForSeconds.
		/// </summary>
		public float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}
}
