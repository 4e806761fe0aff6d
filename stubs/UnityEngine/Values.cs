// A plain stand-in for the Unity engine's values and static services that src/ calls: vectors, angles, colours, curves, time, screen and mouse.
using System;

namespace UnityEngine;

public struct Vector3
{
	public float x, y, z;
	public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }

	public static Vector3 zero => default;
	public static Vector3 up => new Vector3(0, 1, 0);
	internal float this[int i] => i == 0 ? x : i == 1 ? y : z;
	public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
	public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : zero;

	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => a + -b;
	public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
	public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	public static Vector3 operator *(float d, Vector3 a) => a * d;

	// Turns the direction by the given share of the angle between a and b and interpolates the length, both unclamped.
	public static Vector3 SlerpUnclamped(Vector3 a, Vector3 b, float t)
	{
		float lengthA = a.magnitude, lengthB = b.magnitude;
		if (lengthA < 1e-5f || lengthB < 1e-5f) return a + (b - a) * t;
		Vector3 from = a * (1 / lengthA), to = b * (1 / lengthB);
		float cos = Math.Clamp(from.x * to.x + from.y * to.y + from.z * to.z, -1f, 1f), angle = MathF.Acos(cos) * t;
		Vector3 side = (to - from * cos).normalized;
		return (from * MathF.Cos(angle) + side * MathF.Sin(angle)) * (lengthA + (lengthB - lengthA) * t);
	}

	public override string ToString() => $"({x:0.###}, {y:0.###}, {z:0.###})";
}

// Holds Euler angles in degrees, each kept in 0-360.
public struct Quaternion
{
	private Vector3 _euler;
	public Vector3 eulerAngles => _euler;
	public static Quaternion Euler(float x, float y, float z) => new Quaternion { _euler = new Vector3(Wrap(x), Wrap(y), Wrap(z)) };
	public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);
	public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => Euler(a._euler + (b._euler - a._euler) * Math.Clamp(t, 0, 1));
	private static float Wrap(float angle) => (angle % 360 + 360) % 360;
}

public struct Color
{
	public float r, g, b, a;
	public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	public static Color gray => new Color(0.5f, 0.5f, 0.5f, 1);
	public static Color black => new Color(0, 0, 0, 1);
	public static Color operator -(Color x, Color y) => new Color(x.r - y.r, x.g - y.g, x.b - y.b, x.a - y.a);
	public override string ToString() => $"RGBA({r:0.###}, {g:0.###}, {b:0.###}, {a:0.###})";
}

public static class Mathf
{
	public const float Rad2Deg = 180 / MathF.PI;
	public static float Atan2(float y, float x) => MathF.Atan2(y, x);
}

public static class Random
{
	private static readonly System.Random _random = new();
	public static float value => (float)_random.NextDouble();
	public static float Range(float minInclusive, float maxInclusive) => minInclusive + (maxInclusive - minInclusive) * value;
}

public struct Keyframe
{
	public float time, value;
	public Keyframe(float time, float value) { this.time = time; this.value = value; }
}

// Straight lines between keys, held flat before the first key and after the last.
public class AnimationCurve
{
	private readonly Keyframe[] _keys;
	public AnimationCurve(params Keyframe[] keys) => _keys = keys;

	public float Evaluate(float time)
	{
		int i = Array.FindIndex(_keys, k => k.time >= time);
		if (i <= 0) return _keys[i == 0 ? 0 : ^1].value;
		Keyframe a = _keys[i - 1], b = _keys[i];
		return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
	}
}

public static class Time
{
	public static float deltaTime { get; internal set; }
	public static float timeScale = 1;
}

public static class Screen
{
	public static int width = 800, height = 600;
}

// The host sets the mouse position and whether the left button is held; a frame latches the button's change.
public static class Input
{
	private static bool _pressed, _down, _up;
	public static bool mouseHeld;
	public static Vector3 mousePosition { get; set; }
	public static bool GetMouseButton(int button) => _pressed;
	public static bool GetMouseButtonDown(int button) => _down;
	public static bool GetMouseButtonUp(int button) => _up;

	internal static void Step()
	{
		_down = mouseHeld && !_pressed;
		_up = !mouseHeld && _pressed;
		_pressed = mouseHeld;
	}
}
