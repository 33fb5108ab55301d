// Stand-in for Unity's player loop (UnityEngine), the host's part: launching the app, frame steps,
// app pause and resume, messages by name and serialized fields set as a scene load does.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Method)]
	public class RuntimeInitializeOnLoadMethodAttribute : Attribute { }

	public static class Host
	{
		private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		/// <summary>
		/// A new run of the app: the last scene is unloaded, the clock is back at 0 and every
		/// [RuntimeInitializeOnLoadMethod] runs, as static state starts afresh in a new process.
		/// </summary>
		public static void Launch()
		{
			foreach (GameObject gameObject in GameObject.scene)
			{
				gameObject.destroyed = true;
				gameObject.components.ForEach(c => c.destroyed = true);
			}
			GameObject.scene.Clear();
			Time.time = 0;
			Time.timeScale = 1;
			foreach (MethodInfo method in typeof(Host).Assembly.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
			{
				if (method.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute)))
					method.Invoke(null, null);
			}
		}

		/// <summary>
		/// One frame: the clock moves on, then Start (once), Update and the coroutines of every
		/// enabled behaviour on an active object.
		/// </summary>
		public static void Step()
		{
			Time.time += Time.deltaTime * Time.timeScale;
			foreach (MonoBehaviour behaviour in Running().Where(b => !b.started))
			{
				behaviour.started = true;
				Send(behaviour, "Start");
			}
			foreach (MonoBehaviour behaviour in Running())
				Send(behaviour, "Update");
			foreach (MonoBehaviour behaviour in Running())
			{
				foreach (IEnumerator routine in behaviour.coroutines.ToArray())
				{
					if (behaviour.coroutines.Contains(routine) && !routine.MoveNext())
						behaviour.coroutines.Remove(routine);
				}
			}
		}

		public static void Run(float seconds)
		{
			for (float end = Time.time + seconds; Time.time < end; )
				Step();
		}

		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour behaviour in Running())
				Send(behaviour, "OnApplicationPause", paused);
		}

		public static void Set(object target, string field, object value)
		{
			target.GetType().GetField(field, Members).SetValue(target, value);
		}

		internal static void Enable(MonoBehaviour behaviour)
		{
			if (!behaviour.awoken)
			{
				behaviour.awoken = true;
				Send(behaviour, "Awake");
			}
			if (behaviour.enabled)
				Send(behaviour, "OnEnable");
		}

		internal static void Send(MonoBehaviour behaviour, string methodName, params object[] args)
		{
			MethodInfo method = behaviour.GetType().GetMethod(methodName, Members);
			if (method != null)
				method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : args);
		}

		private static MonoBehaviour[] Running()
		{
			return GameObject.scene.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToArray();
		}
	}
}
