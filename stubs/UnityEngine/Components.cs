// A plain stand-in of the Unity engine, for running these scripts without it: the components and GUI that keep state.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1, drag;
		public bool useGravity = true, isKinematic, freezeRotation;
		public Vector3 centerOfMass;
		internal Vector3 force;
		public void AddForce(Vector3 f) => force += f;
		public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));
		public void AddRelativeForce(float x, float y, float z) => AddForce(transform.TransformDirection(new Vector3(x, y, z)));
	}

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
	}

	public class CharacterController : Collider
	{
		public void Move(Vector3 motion)
		{
			Vector3 none = Vector3.zero;
			Physics.Sweep(gameObject, motion, ref none);
		}
	}

	public class WheelCollider : Collider
	{
		public float motorTorque, steerAngle, rpm;
	}

	public class Material
	{
		public Vector2 mainTextureOffset;
		public override string ToString() => "offset " + mainTextureOffset;
	}

	public class Renderer : Component
	{
		public bool enabled = true, isVisible;
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer { }
	public class AudioClip : Object { }
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class GUIStyle { }
	public class Camera : Behaviour { }
	public class GUIText : Behaviour { public string text; }
	public class GUITexture : Behaviour { public Rect pixelInset; }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1;
		public bool isPlaying;
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class AnimationState { public float length = 1; }

	public class Animation : Behaviour
	{
		public string playing;
		public void Play(string animation) => playing = animation;
		public void CrossFade(string animation) => playing = animation;
		/// <summary>
		/// Each lookup makes a fresh state whose length is always 1, whatever the name; in Unity
		/// the state belongs to the named clip and its length is that clip's length in seconds.
		/// </summary>
		public AnimationState this[string name] => new AnimationState();
	}

	public struct ContactPoint { public Vector3 point, normal; }
	public class Collision { public GameObject gameObject; public ContactPoint[] contacts; }
	public struct RaycastHit { public Collider collider; public Vector3 point; public float distance; }

	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.identity;
		internal static bool clicking;
		/// <summary>
		/// Label and DrawTexture draw nothing here, where Unity would draw them on the screen
		/// during OnGUI.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style) { }
		public static void DrawTexture(Rect position, Texture image) { }
		public static bool Button(Rect position, string text, GUIStyle style) => clicking && Input.GetMouseButtonDown(0) && position.Contains(Host.pointer);
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivot)
		{
			float c = Mathf.Cos(angle * Mathf.Deg2Rad), s = Mathf.Sin(angle * Mathf.Deg2Rad);
			float px = pivot.x - c * pivot.x + s * pivot.y, py = pivot.y - s * pivot.x - c * pivot.y;
			GUI.matrix = new Matrix4x4 { m = new float[] { c, -s, 0, px, s, c, 0, py, 0, 0, 1, 0, 0, 0, 0, 1 } } * GUI.matrix;
		}
	}
}
