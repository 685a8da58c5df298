// Stand-in for the Unity engine: what the scripts call, plus host calls MonoBehaviour.Step and GameObject.ClearScene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var copy = new GameObject(original.name);
			// Unlike Unity's Instantiate, this accepts only a GameObject and copies components
			// shallowly. It skips the first component, so the copy keeps its own new Transform.
			// The copies get no OnEnable, and they carry over started, so a behaviour that has
			// already started never gets Start.
			copy.components.AddRange(((GameObject)original).components.Skip(1).Select(c => c.Copy()));
			copy.components.ForEach(c => c.gameObject = copy);
			copy.transform.position = position;
			return copy;
		}

		public static T FindObjectOfType<T>() => FindObjectsOfType<T>().FirstOrDefault();

		internal static IEnumerable<T> FindObjectsOfType<T>() => GameObject.scene.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<T>();
	}

	public class GameObject : Object {
		internal static List<GameObject> scene = new();
		internal List<Component> components = new();
		public string tag;
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			var component = new T { gameObject = this };
			components.Add(component);
			if (activeSelf) component.Call("OnEnable");
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T GetComponentInChildren<T>() {
			// Children are searched even when inactive, unlike Unity's default
			// GetComponentInChildren.
			return scene.Where(g => g.transform.parent == transform).Select(g => g.GetComponentInChildren<T>())
				.Prepend(GetComponent<T>()).FirstOrDefault(c => c != null);
		}

		/// <summary>
		/// Unlike Unity, this switches only this object and not objects parented to its transform,
		/// and it leaves the object's coroutines running.
		/// </summary>
		public void SetActive(bool value) {
			if (value == activeSelf) return;
			activeSelf = value;
			SendMessage(value ? "OnEnable" : "OnDisable");
		}

		public void SendMessage(string methodName) {
			foreach (var component in components.ToList()) component.Call(methodName);
		}

		public static GameObject FindGameObjectWithTag(string tag) => scene.FirstOrDefault(g => g.activeSelf && g.tag == tag);

		public static void ClearScene() {
			scene.ToList().ForEach(g => g.SetActive(false));
			scene.Clear();
			MonoBehaviour.running.Clear();
			PlayerPrefs.prefs.Clear();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();

		internal Component Copy() => (Component)MemberwiseClone();

		internal object Call(string method) {
			return GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
		}
	}

	public class MonoBehaviour : Component {
		internal static List<(IEnumerator routine, float due)> running = new();
		bool started;

		public void StartCoroutine(string methodName) => Resume((IEnumerator)Call(methodName));
		public void StartCoroutine(IEnumerator routine) => Resume(routine);

		// Runs to the next yield; null waits a frame, a WaitForSeconds its seconds.
		static void Resume(IEnumerator routine) {
			if (routine.MoveNext())
				running.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0f)));
		}

		public static void Step(float deltaTime) {
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			foreach (var behaviour in FindObjectsOfType<MonoBehaviour>().Where(b => !b.started).ToList()) {
				behaviour.started = true;
				behaviour.Call("Start");
			}
			var due = running.FindAll(r => r.due <= Time.time);
			running.RemoveAll(due.Contains);
			due.ForEach(r => Resume(r.routine));
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation;
		public Transform parent;

		/// <summary>
		/// relativeTo is ignored here, so Space.Self moves along world axes, unlike Unity.
		/// </summary>
		public void Translate(Vector3 translation, Space relativeTo) => position += translation;
	}

	public class Camera : Component {}
	public class Light : Component { public float intensity; }
	public class TextMesh : Component { public string text; }
	public class AudioClip : Object {}

	public class AudioSource : Component {
		public void PlayOneShot(AudioClip clip) => Console.WriteLine("Sound: " + clip.name);
	}

	public class WaitForSeconds(float seconds) { internal float seconds = seconds; }

	public static class Time { public static float time, deltaTime; }

	public static class Random {
		static System.Random random = new();
		public static void InitState(int seed) => random = new System.Random(seed);
		public static int Range(int min, int max) => random.Next(min, max);
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}

	public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

	public static class Application {
		public static RuntimePlatform platform;
		public static void OpenURL(string url) => Console.WriteLine("Open URL: " + url);
	}

	public static class AndroidJNI { public static void AttachCurrentThread() {} }

	public static class PlayerPrefs {
		internal static Dictionary<string, int> prefs = new();
		public static int GetInt(string key) => prefs.GetValueOrDefault(key);
		public static void SetInt(string key, int value) => prefs[key] = value;
	}

	public record struct Color(float r, float g, float b, float a);

	public record struct Vector3(float x, float y, float z) {
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b + a * -1f) * Math.Clamp(t, 0f, 1f);
		public override string ToString() => $"({x}, {y}, {z})";
	}

	public struct Quaternion {}
	public enum Space { World, Self }
	public enum RuntimePlatform { Android, IPhonePlayer }
	public class SerializeField : Attribute {}
}
