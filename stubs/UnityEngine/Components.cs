// Stand-in for the Unity engine: camera, physics, renderers, blank art, sound written as lines, and the bridge to the Android activity,
// with only the members the game's scripts call.
using System;
using System.Linq;

namespace UnityEngine {

	// orthographic, size 5
	public class Camera : Behaviour {

		public Color backgroundColor;

		public static Camera main {
			get { return Engine.Live ().Where (go => go.tag == "MainCamera").Select (go => go.GetComponent<Camera> ()).FirstOrDefault (); }
		}

		public Vector3 ScreenToWorldPoint (Vector3 v)
		{
			return transform.position + new Vector3 ((v.x * 2f / Screen.width - 1f) * 5f * Screen.width / Screen.height, (v.y * 2f / Screen.height - 1f) * 5f, v.z);
		}
	}

	public class Rigidbody : Component {

		bool mbKinematic;
		public Vector3 velocity;

		public bool isKinematic {
			get { return mbKinematic; }
			set {
				mbKinematic = value;
				if (value) {
					velocity = new Vector3 ();
				}
			}
		}
	}

	public class Collider : Behaviour {
	}

	// a box of the transform's position and scale
	public class BoxCollider : Collider {
	}

	public class Renderer : Behaviour {

		public Material sharedMaterial;
		Material mMaterial;

		public Material material {
			get {
				if (mMaterial == null) {
					mMaterial = (Material)sharedMaterial.Copy ();
				}
				return mMaterial;
			}
		}
	}

	public class MeshRenderer : Renderer {
	}

	public class SpriteRenderer : Renderer {

		public Color color = Color.white;
		public Sprite sprite;
	}

	public class TextMesh : Component {

		public Color color;
	}

	public class Material : Object {

		public Color color = Color.white;
		public Texture mainTexture;
	}

	public class Texture : Object {
	}

	public class Sprite : Object {
	}

	public class AudioClip : Object {
	}

	// the phone's speaker: a line for each sound
	public class AudioSource : Behaviour {

		public void PlayOneShot (AudioClip clip)
		{
			Console.WriteLine ("sound: " + clip.name);
		}

		public void Play ()
		{
			Console.WriteLine ("music: on");
		}

		public void Pause ()
		{
			Console.WriteLine ("music: paused");
		}
	}

	public class AndroidJavaObject : IDisposable {

		public virtual void CallStatic (string strMethod, params object[] args)
		{
		}

		public void Dispose ()
		{
		}
	}

	// com.unity3d.player.UnityPlayer: its currentActivity is the game's activity
	public class AndroidJavaClass : AndroidJavaObject {

		public AndroidJavaClass (string strClass)
		{
		}

		public T GetStatic<T> (string strField)
		{
			return (T)(object)Activity.Current;
		}
	}
}
