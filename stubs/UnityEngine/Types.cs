// Stand-in for the Unity engine: values, time, input, screen, saved settings and the application, with only the members the game's scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public struct Vector3 {

		public float x;
		public float y;
		public float z;

		public Vector3 (float fX, float fY, float fZ)
		{
			x = fX;
			y = fY;
			z = fZ;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float f)
		{
			return new Vector3 (a.x * f, a.y * f, a.z * f);
		}

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t)
		{
			return a + (b - a) * Math.Clamp (t, 0f, 1f);
		}
	}

	public struct Quaternion {

		internal Vector3 mvEuler;
	}

	public struct Color {

		public float r;
		public float g;
		public float b;
		public float a;

		public Color (float fR, float fG, float fB, float fA = 1f)
		{
			r = fR;
			g = fG;
			b = fB;
			a = fA;
		}

		public static Color gray = new Color (0.5f, 0.5f, 0.5f);
		public static Color white = new Color (1f, 1f, 1f);

		public override string ToString ()
		{
			// Unity formats a color as RGBA(r, g, b, a) with decimal values, not as this hex
			// string.
			return string.Format ("#{0:X2}{1:X2}{2:X2}", (int)(r * 255), (int)(g * 255), (int)(b * 255));
		}
	}

	public static class Random {

		static System.Random mRandom = new System.Random ();

		public static int Range (int iMin, int iMax)
		{
			return mRandom.Next (iMin, iMax);
		}

		public static float Range (float fMin, float fMax)
		{
			return fMin + (float)mRandom.NextDouble () * (fMax - fMin);
		}
	}

	public static class Mathf {

		public static float PingPong (float t, float fLength)
		{
			return fLength - Math.Abs (t % (2f * fLength) - fLength);
		}
	}

	public static class Time {

		public static float timeScale = 1f;

		public static float deltaTime {
			// Each frame lasts a fixed 1/60 s of scaled time, whereas Unity measures the real
			// frame time.
			get { return timeScale / 60f; }
		}

		public static float time {
			get { return (float)Engine.mdTime; }
		}
	}

	public enum KeyCode { Escape }

	// a tap or the back key holds for one frame
	public static class Input {

		internal static bool mbTap;
		internal static bool mbBack;
		public static Vector3 mousePosition;

		public static bool GetMouseButtonDown (int iButton)
		{
			// Only a tap, as button 0, ever registers here, whereas Unity also reports the other
			// mouse buttons.
			return mbTap && iButton == 0;
		}

		public static bool GetKeyDown (KeyCode key)
		{
			return mbBack && key == KeyCode.Escape;
		}
	}

	public static class Screen {

		/// <summary>
		/// Fixed at 480 by 800, whereas Unity reports the device's screen.
		/// </summary>
		public const int width = 480;
		public const int height = 800;
	}

	public static class Physics {

		public static Vector3 gravity;
	}

	public static class Debug {

		public static void Log (object o)
		{
			Console.WriteLine (o);
		}
	}

	// kept in a file of the working folder, as the phone keeps them across runs
	public static class PlayerPrefs {

		const string FILE = "PlayerPrefs.txt";
		internal static Dictionary<string, int> mPrefs;

		static Dictionary<string, int> Prefs ()
		{
			if (mPrefs == null) {
				mPrefs = File.Exists (FILE) ? File.ReadAllLines (FILE).Select (s => s.Split ('=')).ToDictionary (s => s [0], s => int.Parse (s [1])) : new Dictionary<string, int> ();
			}
			return mPrefs;
		}

		public static int GetInt (string strKey)
		{
			int iVal;
			Prefs ().TryGetValue (strKey, out iVal);
			return iVal;
		}

		public static void SetInt (string strKey, int iVal)
		{
			Prefs () [strKey] = iVal;
			File.WriteAllLines (FILE, mPrefs.Select (p => p.Key + "=" + p.Value));
		}
	}

	public static class Application {

		public static int targetFrameRate;
		internal static string mstrLevel;
		internal static bool mbQuit;

		// the scene changes at the end of the frame
		public static void LoadLevel (string strLevel)
		{
			mstrLevel = strLevel;
		}

		public static void Quit ()
		{
			mbQuit = true;
		}
	}
}
