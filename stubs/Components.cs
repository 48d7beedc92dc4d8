// Stand-in for the Unity engine's components and assets: plain holders of the values the scripts set,
// forces added up (no physics simulation), Physics.Raycast against BoxColliders, Camera rays, and
// Texture2D pixels with PNG through the BigGustave package.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity, addedForce, addedTorque;
		public bool isKinematic;
		public RigidbodyConstraints constraints;
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		/// <summary>
		/// Forces are only added up in addedForce; velocity and position never change. In Unity,
		/// the physics step moves the body.
		/// </summary>
		public void AddForce(Vector3 force) { addedForce += force; }
		public void AddTorque(Vector3 torque, ForceMode mode) { addedTorque += torque; }
		public void AddRelativeForce(Vector3 force, ForceMode mode) { addedForce += transform.TransformDirection(force); }
	}

	public class ConstantForce : Behaviour { public Vector3 force, relativeTorque; }
	public class HingeJoint : Component { public JointMotor motor; public float angle; }
	public class SpringJoint : Component { public float minDistance, maxDistance; }
	public class Collider : Component { public bool enabled = true; }
	public class BoxCollider : Collider { public Vector3 center, size = Vector3.one; }
	public class Collider2D : Behaviour { }

	public struct ContactPoint { public Vector3 point; }

	// What the host sends with OnCollisionEnter/Exit: the other body and the relative velocity.
	public class Collision
	{
		public GameObject gameObject;
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts = new ContactPoint[0];
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return gameObject.GetComponent<Rigidbody>(); } }
		public Vector3 impactForceSum { get { return relativeVelocity; } }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.GetComponent<Rigidbody>() != null) return t.GetComponent<Rigidbody>();
				return null;
			}
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity, -1); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) { RaycastHit hit; return Raycast(origin, direction, out hit, maxDistance, layerMask); }

		// The nearest enabled BoxCollider on an active object of the mask's layers that the ray enters.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = new RaycastHit();
			Vector3 dir = direction.normalized;
			float best = maxDistance;
			foreach (var box in Object.FindObjectsOfType(typeof(BoxCollider)).Cast<BoxCollider>())
			{
				if (!box.enabled || (layerMask & (1 << box.gameObject.layer)) == 0) continue;
				Transform t = box.transform;
				Vector3 o = t.InverseTransformPoint(origin) - box.center, d = t.InverseTransformPoint(origin + dir) - t.InverseTransformPoint(origin);
				float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
				float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { box.size.x / 2, box.size.y / 2, box.size.z / 2 };
				for (int i = 0; i < 3; i++)
				{
					if (Math.Abs(ds[i]) < 1e-9f) { if (Math.Abs(os[i]) > hs[i]) exit = float.NegativeInfinity; continue; }
					float a = (-hs[i] - os[i]) / ds[i], b = (hs[i] - os[i]) / ds[i];
					enter = Math.Max(enter, Math.Min(a, b));
					exit = Math.Min(exit, Math.Max(a, b));
				}
				if (enter >= 0 && enter <= exit && enter <= best)
				{
					best = enter;
					hit = new RaycastHit { point = origin + dir * enter, distance = enter, collider = box };
				}
			}
			return hit.collider != null;
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60, nearClipPlane = 0.3f;
		public float fov { get { return fieldOfView; } set { fieldOfView = value; } }
		public static Camera main { get { var go = GameObject.FindGameObjectWithTag("MainCamera"); return go == null ? null : go.GetComponent<Camera>(); } }

		public Ray ScreenPointToRay(Vector3 p)
		{
			float h = (float)Math.Tan(fieldOfView * Math.PI / 360), aspect = (float)Screen.width / Screen.height;
			var local = new Vector3((2 * p.x / Screen.width - 1) * h * aspect, (2 * p.y / Screen.height - 1) * h, 1);
			return new Ray(transform.position, transform.rotation * local);
		}
	}

	public class AudioClip : Object { }
	public class Font : Object { }

	public class AudioSource : Behaviour
	{
		public float volume = 1, pitch = 1;
		public bool mute, loop, playOnAwake = true, isPlaying;
		public AudioClip clip;
		/// <summary>
		/// Play only sets isPlaying, and nothing sets it back. Unity plays sound, and isPlaying
		/// turns false when a clip without loop ends.
		/// </summary>
		public void Play() { isPlaying = true; }
	}

	public class Material : Object
	{
		internal Component owner;
		internal Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Texture mainTexture;
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Color GetColor(string name) { Color c; return colors.TryGetValue(name, out c) ? c : Color.white; }
		public void SetColor(string name, Color value) { colors[name] = value; }

		// A component's own copy, as Unity gives each renderer its material instance.
		internal static Material Own(Material m, Component owner)
		{
			if (m != null && m.owner == owner) return m;
			var copy = new Material { owner = owner, name = m == null ? "" : m.name };
			if (m != null) { copy.colors = new Dictionary<string, Color>(m.colors); copy.mainTexture = m.mainTexture; }
			return copy;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		public Material material { get { return sharedMaterial = Material.Own(sharedMaterial, this); } set { sharedMaterial = value; } }
	}

	public class MeshRenderer : Renderer { }

	public static class RenderSettings { public static Material skybox; }

	public class GUIText : Behaviour
	{
		public string text = "";
		public Font font;
		public int fontSize;
		Material mat;
		public Material material { get { return mat = Material.Own(mat, this); } }
	}

	public class GUITexture : Behaviour
	{
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
	}

	public class TextMesh : Component { public string text = ""; }
	public class CanvasGroup : Behaviour { public float alpha = 1; }

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class ParticleEmitter : Component
	{
		public float maxEmission;
		public Particle[] particles = new Particle[0];
	}

	public class ParticleAnimator : Component { public Vector3 force; }

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	// Real pixels, row 0 at the bottom as in Unity; PNG encode and decode through BigGustave.
	public class Texture2D : Texture
	{
		Color[] pixels;

		public Texture2D(int width, int height, TextureFormat format, bool mipChain)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		public Color[] GetPixels() { return (Color[])pixels.Clone(); }
		public void SetPixels(Color[] colors) { pixels = (Color[])colors.Clone(); }
		/// <summary>
		/// Apply does nothing in this stub, whereas Unity uploads the pixels to the GPU.
		/// </summary>
		public void Apply() { }

		static byte Byte(float v) { return (byte)Math.Round(Mathf.Clamp01(v) * 255); }

		public byte[] EncodeToPNG()
		{
			var png = BigGustave.PngBuilder.Create(width, height, true);
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
				{
					Color c = pixels[y * width + x];
					png.SetPixel(new BigGustave.Pixel(Byte(c.r), Byte(c.g), Byte(c.b), Byte(c.a), false), x, height - 1 - y);
				}
			return png.Save();
		}

		internal static Texture2D Decode(byte[] bytes)
		{
			var png = BigGustave.Png.Open(bytes);
			var tex = new Texture2D(png.Width, png.Height, TextureFormat.ARGB32, false);
			for (int y = 0; y < png.Height; y++)
				for (int x = 0; x < png.Width; x++)
				{
					var p = png.GetPixel(x, png.Height - 1 - y);
					tex.pixels[y * png.Width + x] = new Color(p.R / 255f, p.G / 255f, p.B / 255f, p.A / 255f);
				}
			return tex;
		}
	}

	// Reads file:// URLs at once; other URLs get no bytes (there is no network).
	public class WWW
	{
		public readonly byte[] bytes = new byte[0];
		public WWW(string url)
		{
			string path = url.StartsWith("file://") ? url.Substring(7) : null;
			if (path != null && File.Exists(path)) bytes = File.ReadAllBytes(path);
		}
		public Texture2D texture { get { return Texture2D.Decode(bytes); } }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour { public Color color = Color.white; }
	public class Image : Graphic { public float fillAmount = 1; }
	public class Text : Graphic { public string text = ""; }
	public class Slider : Behaviour { public float value; }
}
