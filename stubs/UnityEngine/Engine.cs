// A plain stand-in for the Unity engine, written from what src/ calls: objects, components and the host's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public class Object
{
	public string name;
	/// <summary>
	/// Only a null reference is false here, whereas Unity's bool conversion is also false for an
	/// object that has been destroyed.
	/// </summary>
	public static implicit operator bool(Object o) => o is not null;
}

public class Component : Object
{
	public GameObject gameObject { get; internal set; }
	public Transform transform => gameObject.transform;
	public T GetComponent<T>() => gameObject.GetComponent<T>();
	public Component GetComponent(Type type) => gameObject.components.FirstOrDefault(type.IsInstanceOfType);
	public bool CompareTag(string tag) => gameObject.CompareTag(tag);

	internal void Send(string message, params object[] args) =>
		GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
			?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
}

public class Behaviour : Component
{
	private bool _enabled = true;
	public bool enabled
	{
		get => _enabled;
		set
		{
			if (_enabled == value) return;
			_enabled = value;
			if (gameObject.activeInHierarchy) Send(value ? "OnEnable" : "OnDisable");
		}
	}
	internal bool isActiveAndEnabled => _enabled && gameObject.activeInHierarchy;
}

public class MonoBehaviour : Behaviour
{
	private class Timer { public IEnumerator routine; public string method; public float wait, rate; }
	private readonly List<Timer> _timers = new();
	internal bool started;

	public static void print(object message) => Console.WriteLine(message);
	/// <summary>
	/// Returns nothing, where Unity returns a Coroutine. A yield that is not a WaitForSeconds is
	/// resumed by the next Tick, which for a routine started in Start or Update is that same
	/// frame's, while Unity waits for the next frame.
	/// </summary>
	public void StartCoroutine(IEnumerator routine) => Resume(new Timer { routine = routine });
	public void InvokeRepeating(string methodName, float time, float repeatRate) =>
		_timers.Add(new Timer { method = methodName, wait = time, rate = repeatRate });
	public void CancelInvoke() => _timers.RemoveAll(t => t.method != null);

	private void Resume(Timer timer)
	{
		_timers.Remove(timer);
		if (!timer.routine.MoveNext()) return;
		timer.wait = (timer.routine.Current as WaitForSeconds)?.seconds ?? 0;
		_timers.Add(timer);
	}

	internal void Tick(float deltaTime)
	{
		foreach (Timer timer in _timers.ToList())
		{
			timer.wait -= deltaTime;
			if (timer.routine != null && timer.wait <= 1e-5f) Resume(timer);
			while (timer.method != null && timer.wait <= 1e-5f && _timers.Contains(timer))
			{
				Send(timer.method);
				timer.wait += timer.rate;
			}
		}
	}
}

public class GameObject : Object
{
	internal readonly List<Component> components = new();
	public string tag = "Untagged";
	public bool activeSelf { get; private set; } = true;
	public Transform transform { get; }
	public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

	public GameObject(string name)
	{
		this.name = name;
		transform = new Transform { gameObject = this };
		components.Add(transform);
	}

	// Host side: serialized fields come as name/value pairs and are set before OnEnable, as a scene load does.
	public T AddComponent<T>(params object[] fields) where T : Component, new()
	{
		T component = new T { gameObject = this };
		for (int i = 0; i < fields.Length; i += 2) Host.Set(component, (string)fields[i], fields[i + 1]);
		components.Add(component);
		Host.scene.Add(component);
		// No Awake is sent, only OnEnable, while Unity calls Awake on a new component before
		// OnEnable.
		if (component is Behaviour behaviour && activeInHierarchy) behaviour.Send("OnEnable");
		return component;
	}

	public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
	public T[] GetComponentsInChildren<T>() => !activeInHierarchy ? new T[0] :
		components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
	public bool CompareTag(string tag) => this.tag == tag;

	public void SetActive(bool value)
	{
		if (activeSelf == value) return;
		bool was = activeInHierarchy;
		activeSelf = value;
		if (was != activeInHierarchy) Notify(value ? "OnEnable" : "OnDisable");
	}

	private void Notify(string message)
	{
		foreach (Behaviour behaviour in components.OfType<Behaviour>().Where(b => b.enabled).ToList()) behaviour.Send(message);
		foreach (Transform child in transform.children.Where(c => c.gameObject.activeSelf).ToList()) child.gameObject.Notify(message);
	}

	internal void SendAll(string message, object argument)
	{
		foreach (Component component in components.ToList()) component.Send(message, argument);
	}
}

public class Transform : Component
{
	private Transform _parent;
	internal readonly List<Transform> children = new();
	/// <summary>
	/// position is kept apart from the parent's, so moving a parent leaves its children where they
	/// are. In Unity a child follows its parent.
	/// </summary>
	public Vector3 position, localScale = new Vector3(1, 1, 1);
	public Quaternion rotation;

	public Transform parent
	{
		get => _parent;
		set { _parent?.children.Remove(this); _parent = value; value?.children.Add(this); }
	}
	public Vector3 localEulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
	public void Rotate(float xAngle, float yAngle, float zAngle) => localEulerAngles += new Vector3(xAngle, yAngle, zAngle);
	public void Translate(Vector3 translation, Space relativeTo) => position += translation;
	public Transform Find(string name) => children.FirstOrDefault(c => c.gameObject.name == name);
}

public class WaitForSeconds
{
	internal readonly float seconds;
	public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public enum Space { World }
public class SerializeField : Attribute { }
public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

public static class Debug
{
	public static void Log(object message) => Console.WriteLine(message);
}

// The host's part: the current scene's components, the frame loop and the serializer's field setter.
public static class Host
{
	internal static readonly List<Component> scene = new();
	private static float _fixedTime;
	internal static IEnumerable<T> Active<T>() where T : Component => scene.OfType<T>().Where(c => c.gameObject.activeInHierarchy);

	internal static void Set(object target, string field, object value) =>
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

	public static void Frame(float deltaTime = 0.02f)
	{
		SceneManager.Apply();
		Input.Step();
		Time.deltaTime = deltaTime * Time.timeScale;
		foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.started))
		{
			behaviour.started = true;
			behaviour.Send("Start");
		}
		for (_fixedTime += Time.deltaTime; _fixedTime >= 0.02f - 1e-5f; _fixedTime -= 0.02f)
		{
			foreach (MonoBehaviour behaviour in Behaviours()) behaviour.Send("FixedUpdate");
			Physics.Step();
		}
		foreach (MonoBehaviour behaviour in Behaviours()) behaviour.Send("Update");
		foreach (MonoBehaviour behaviour in scene.OfType<MonoBehaviour>().Where(b => b.gameObject.activeInHierarchy).ToList())
			behaviour.Tick(Time.deltaTime);
	}

	// Checked again at each call, so a script that hides an object in this pass stops its later calls.
	private static IEnumerable<MonoBehaviour> Behaviours() => scene.OfType<MonoBehaviour>().ToList().Where(b => b.isActiveAndEnabled);
}
