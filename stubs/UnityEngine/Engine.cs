// Stand-in for the Unity engine's player loop: frames of 1/60 s, messages found by name, Invoke and coroutines,
// Instantiate, Destroy, scene loading and a plain box physics with triggers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	internal static class Engine {

		internal static List<GameObject> mRoots = new List<GameObject> ();
		internal static List<(MonoBehaviour, string, double)> mInvokes = new List<(MonoBehaviour, string, double)> ();
		internal static List<(MonoBehaviour, IEnumerator, double)> mRoutines = new List<(MonoBehaviour, IEnumerator, double)> ();
		internal static List<(GameObject, double)> mDestroys = new List<(GameObject, double)> ();
		static HashSet<(Collider, Collider)> mContacts = new HashSet<(Collider, Collider)> ();
		static Dictionary<(Type, string), MethodInfo> mMethods = new Dictionary<(Type, string), MethodInfo> ();
		internal static double mdTime;

		// a new run of the app: nothing in the scene, the clock at 0
		internal static void Reset ()
		{
			mRoots.Clear ();
			mInvokes.Clear ();
			mRoutines.Clear ();
			mDestroys.Clear ();
			mContacts.Clear ();
			mdTime = 0;
			Time.timeScale = 1f;
			Physics.gravity = new Vector3 (0f, -9.81f, 0f);
			PlayerPrefs.mPrefs = null;
			Application.mbQuit = false;
		}

		static bool Due (double d)
		{
			return d <= mdTime + 1e-6;
		}

		static void Walk (GameObject go, List<GameObject> ls)
		{
			if (!go.mbActive) {
				return;
			}
			ls.Add (go);
			foreach (Transform t in go.transform.mChildren) {
				Walk (t.gameObject, ls);
			}
		}

		// the active objects of the scene, parents first
		internal static List<GameObject> Live ()
		{
			List<GameObject> ls = new List<GameObject> ();
			foreach (GameObject go in mRoots.ToList ()) {
				Walk (go, ls);
			}
			return ls;
		}

		static List<T> All<T> (List<GameObject> ls)
		{
			return ls.SelectMany (go => go.mComponents.OfType<T> ()).ToList ();
		}

		static void Try (Action a)
		{
			try {
				a ();
			} catch (Exception e) {
				e = e.InnerException ?? e;
				Console.WriteLine (e.GetType ().Name + ": " + e.Message);
			}
		}

		internal static void Send (Component c, string strMessage, params object[] args)
		{
			MethodInfo m;
			Type t = c.GetType ();
			if (!mMethods.TryGetValue ((t, strMessage), out m)) {
				m = mMethods [(t, strMessage)] = t.GetMethod (strMessage, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			}
			if (m != null) {
				Try (() => m.Invoke (c, args));
			}
		}

		// Awake for the behaviours of an object that is now active in the scene
		internal static void Wake (GameObject go)
		{
			for (Transform t = go.transform; t != null; t = t.parent) {
				if (!t.gameObject.mbActive || (t.parent == null && !mRoots.Contains (t.gameObject))) {
					return;
				}
			}
			List<GameObject> ls = new List<GameObject> ();
			Walk (go, ls);
			foreach (MonoBehaviour b in All<MonoBehaviour> (ls)) {
				if (!b.mbAwoken) {
					b.mbAwoken = true;
					Send (b, "Awake");
				}
			}
		}

		internal static void Step (MonoBehaviour b, IEnumerator routine)
		{
			Try (() => {
				if (routine.MoveNext ()) {
					WaitForSeconds w = routine.Current as WaitForSeconds;
					// Any yielded value other than WaitForSeconds waits a single frame here, so
					// yielding another coroutine or WaitForEndOfFrame does not wait as it does in
					// Unity.
					mRoutines.Add ((b, routine, mdTime + (w == null ? 0 : w.mfSeconds)));
				}
			});
		}

		static GameObject Copy (GameObject go, Dictionary<object, object> map)
		{
			GameObject goCopy = new GameObject (go.name);
			goCopy.tag = go.tag;
			goCopy.mbActive = go.mbActive;
			map [go] = goCopy;
			map [go.transform] = goCopy.transform;
			foreach (Component c in go.mComponents.Where (c => !(c is Transform))) {
				// MemberwiseClone copies every field, private ones too, and leaves lists and other
				// non-Object references shared with the original, whereas Unity's Instantiate
				// copies only serialized fields and gives the clone its own lists.
				Component cCopy = goCopy.Attach ((Component)c.Copy ());
				map [c] = cCopy;
				if (cCopy is MonoBehaviour b) {
					b.mbAwoken = b.mbStarted = false;
				}
			}
			foreach (Transform t in go.transform.mChildren) {
				Copy (t.gameObject, map).transform.Attach (goCopy.transform);
			}
			goCopy.transform.localPosition = go.transform.localPosition;
			goCopy.transform.localScale = go.transform.localScale;
			goCopy.transform.localRotation = go.transform.localRotation;
			return goCopy;
		}

		// copies an object with its children and components; fields that point into the copied tree point at the copies
		internal static GameObject Instantiate (GameObject go)
		{
			Dictionary<object, object> map = new Dictionary<object, object> ();
			GameObject goCopy = Copy (go, map);
			goCopy.name = go.name + "(Clone)";
			foreach (Component c in map.Values.OfType<Component> ().Where (c => !(c is Transform))) {
				for (Type t = c.GetType (); t != typeof (Object); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object v = f.GetValue (c);
						if (v is Object && map.ContainsKey (v)) {
							f.SetValue (c, map [v]);
						} else if (v is Object[] arr) {
							Array arrCopy = (Array)arr.Clone ();
							for (int i = 0; i < arr.Length; i++) {
								if (arr [i] is object o && map.ContainsKey (o)) {
									arrCopy.SetValue (map [o], i);
								}
							}
							f.SetValue (c, arrCopy);
						}
					}
				}
			}
			Wake (goCopy);
			return goCopy;
		}

		static void DestroyNow (GameObject go)
		{
			if (go.mbDestroyed) {
				return;
			}
			foreach (Transform t in go.transform.mChildren.ToList ()) {
				DestroyNow (t.gameObject);
			}
			foreach (MonoBehaviour b in go.mComponents.OfType<MonoBehaviour> ().Where (b => b.mbAwoken)) {
				Send (b, "OnDestroy");
			}
			go.mbDestroyed = true;
			go.mComponents.ForEach (c => c.mbDestroyed = true);
			if (go.transform.parent == null) {
				mRoots.Remove (go);
			} else {
				go.transform.parent.mChildren.Remove (go.transform);
			}
		}

		static void Message (string strMessage)
		{
			foreach (MonoBehaviour b in All<MonoBehaviour> (Live ())) {
				if (b.mbStarted && b.enabled && b.gameObject.mbActive && !b.mbDestroyed) {
					Send (b, strMessage);
				}
			}
		}

		static bool Overlap (Collider a, Collider b)
		{
			Vector3 d = a.transform.position - b.transform.position;
			// Boxes use local scale and have no size of their own, unlike Unity's BoxCollider.
			Vector3 s = (a.transform.localScale + b.transform.localScale) * 0.5f;
			return Math.Abs (d.x) < s.x && Math.Abs (d.y) < s.y && Math.Abs (d.z) < s.z;
		}

		static void Move ()
		{
			List<GameObject> ls = Live ();
			// Bodies pass through one another: no collision is resolved and only trigger messages
			// are sent, whereas Unity pushes apart colliders that are not triggers.
			foreach (Rigidbody r in All<Rigidbody> (ls).Where (r => !r.isKinematic)) {
				r.velocity = r.velocity + Physics.gravity * Time.deltaTime;
				r.transform.position = r.transform.position + r.velocity * Time.deltaTime;
			}
			List<Collider> cs = All<Collider> (ls).Where (c => c.enabled).ToList ();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)> ();
			for (int i = 0; i < cs.Count; i++) {
				for (int j = i + 1; j < cs.Count; j++) {
					Collider a = cs [i], b = cs [j];
					if ((a.GetComponent<Rigidbody> () == null && b.GetComponent<Rigidbody> () == null) || !Overlap (a, b)) {
						continue;
					}
					now.Add ((a, b));
					if (mContacts.Contains ((a, b)) || mContacts.Contains ((b, a))) {
						continue;
					}
					// OnTriggerEnter goes to both objects whether or not either collider is a
					// trigger, and OnTriggerStay and OnTriggerExit are never sent, unlike Unity.
					foreach ((Collider c, Collider other) in new[] { (a, b), (b, a) }) {
						foreach (MonoBehaviour m in c.gameObject.mComponents.OfType<MonoBehaviour> ().ToList ()) {
							Send (m, "OnTriggerEnter", other);
						}
					}
				}
			}
			mContacts = now;
		}

		internal static void Frame ()
		{
			mdTime += Time.deltaTime;
			foreach (MonoBehaviour b in All<MonoBehaviour> (Live ())) {
				if (!b.mbStarted && b.enabled && !b.mbDestroyed) {
					b.mbStarted = true;
					Send (b, "Start");
				}
			}
			Move ();
			Message ("Update");
			foreach (var inv in mInvokes.ToList ().Where (i => Due (i.Item3))) {
				mInvokes.Remove (inv);
				if (inv.Item1 != null) {
					Send (inv.Item1, inv.Item2);
				}
			}
			foreach (var r in mRoutines.ToList ().Where (r => Due (r.Item3))) {
				// Coroutines of an object that was only deactivated keep running here, whereas
				// Unity stops them on deactivation.
				if (mRoutines.Remove (r) && r.Item1 != null) {
					Step (r.Item1, r.Item2);
				}
			}
			Message ("LateUpdate");
			Input.mbTap = Input.mbBack = false;
			for (int i = 0; i < mDestroys.Count; i++) {
				if (Due (mDestroys [i].Item2)) {
					GameObject go = mDestroys [i].Item1;
					mDestroys.RemoveAt (i--);
					DestroyNow (go);
				}
			}
			if (Application.mstrLevel != null) {
				foreach (GameObject go in mRoots.Where (go => !go.mbKeep).ToList ()) {
					DestroyNow (go);
				}
				string strLevel = Application.mstrLevel;
				Application.mstrLevel = null;
				Scenes.Load (strLevel);
			}
		}
	}
}
