// Stand-in for the Unity engine: objects, components and behaviours, with only the members the game's scripts call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {

		internal bool mbDestroyed;

		public virtual string name { get; set; }

		internal Object Copy ()
		{
			return (Object)MemberwiseClone ();
		}

		static bool IsNull (Object o)
		{
			return (object)o == null || o.mbDestroyed;
		}

		public static bool operator == (Object a, Object b)
		{
			return IsNull (a) ? IsNull (b) : (object)a == (object)b;
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals (object o)
		{
			return ReferenceEquals (this, o);
		}

		public override int GetHashCode ()
		{
			return base.GetHashCode ();
		}

		/// <summary>
		/// Only a GameObject may be passed here, whereas Unity also clones a component along with
		/// its object and returns the copied component.
		/// </summary>
		public static Object Instantiate (Object o)
		{
			return Engine.Instantiate ((GameObject)o);
		}

		public static Object Instantiate (Object o, Vector3 pos, Quaternion rot)
		{
			GameObject go = Engine.Instantiate ((GameObject)o);
			go.transform.position = pos;
			go.transform.localRotation = rot;
			return go;
		}

		/// <summary>
		/// The cast lets only GameObjects be destroyed, whereas Unity also destroys a single
		/// component passed on its own.
		/// </summary>
		public static void Destroy (Object o, float t = 0f)
		{
			Engine.mDestroys.Add (((GameObject)o, Engine.mdTime + t));
		}

		public static void DontDestroyOnLoad (Object o)
		{
			((GameObject)o).mbKeep = true;
		}
	}

	public class GameObject : Object {

		public string tag = "Untagged";
		public Transform transform;
		internal bool mbActive = true;
		internal bool mbKeep;
		internal List<Component> mComponents = new List<Component> ();

		public GameObject (string strName)
		{
			name = strName;
			transform = Attach (new Transform ());
			Engine.mRoots.Add (this);
		}

		internal T Attach<T> (T c) where T : Component
		{
			c.gameObject = this;
			mComponents.Add (c);
			return c;
		}

		public bool active {
			get { return mbActive; }
		}

		public void SetActive (bool val)
		{
			mbActive = val;
			Engine.Wake (this);
		}

		public T GetComponent<T> () where T : Component
		{
			return mComponents.OfType<T> ().FirstOrDefault ();
		}

		public T AddComponent<T> () where T : Component, new ()
		{
			T c = Attach (new T ());
			Engine.Wake (this);
			return c;
		}

		public static GameObject Find (string strName)
		{
			return Engine.Live ().FirstOrDefault (go => go.name == strName);
		}
	}

	public class Component : Object {

		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public string tag {
			get { return gameObject.tag; }
		}

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Transform : Component, IEnumerable {

		internal List<Transform> mChildren = new List<Transform> ();
		Transform mParent;

		public Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1f, 1f, 1f);
		public Quaternion localRotation;

		public Vector3 position {
			// Parent rotation and scale are ignored, whereas Unity applies both to the local
			// position.
			get { return mParent == null ? localPosition : mParent.position + localPosition; }
			set { localPosition = mParent == null ? value : value - mParent.position; }
		}

		public Quaternion rotation {
			// World rotation is just the local one here, whereas Unity combines it with the
			// parents' rotations.
			get { return localRotation; }
			set { localRotation = value; }
		}

		public Vector3 eulerAngles {
			get { return localRotation.mvEuler; }
			set { localRotation.mvEuler = value; }
		}

		// keeps the world position, as Unity does
		public Transform parent {
			get { return mParent; }
			set {
				Vector3 vPos = position;
				Attach (value);
				position = vPos;
			}
		}

		internal void Attach (Transform t)
		{
			if (mParent == null) {
				Engine.mRoots.Remove (gameObject);
			} else {
				mParent.mChildren.Remove (this);
			}
			mParent = t;
			if (t == null) {
				Engine.mRoots.Add (gameObject);
			} else {
				t.mChildren.Add (this);
			}
		}

		public IEnumerator GetEnumerator ()
		{
			return mChildren.ToList ().GetEnumerator ();
		}
	}

	public class Behaviour : Component {

		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {

		internal bool mbAwoken;
		internal bool mbStarted;

		public void Invoke (string strMethod, float t)
		{
			Engine.mInvokes.Add ((this, strMethod, Engine.mdTime + t));
		}

		public void StartCoroutine (IEnumerator routine)
		{
			Engine.Step (this, routine);
		}

		public void StopAllCoroutines ()
		{
			Engine.mRoutines.RemoveAll (r => r.Item1 == this);
		}
	}

	public class WaitForSeconds {

		internal float mfSeconds;

		public WaitForSeconds (float t)
		{
			mfSeconds = t;
		}
	}
}
