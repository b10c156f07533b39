// Stand-in for Unity's engine (UnityEngine.dll): the built-in components and assets the game's
// scripts call. Plain: an orthographic camera looking along +z, box and sphere hits, monospace text,
// clips that play by time and send their events. Not Unity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum CameraClearFlags
	{
		Skybox = 1,
		SolidColor = 2,
		Depth = 3,
		Nothing = 4
	}

	public enum DepthTextureMode
	{
		None = 0,
		Depth = 1
	}

	public class Camera : Behaviour
	{
		public Color backgroundColor;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public int cullingMask = -1;
		public float depth;
		public DepthTextureMode depthTextureMode;
		public float farClipPlane = 1000.0f;
		public float fieldOfView = 60.0f;
		public float[] layerCullDistances = new float[32];
		public float nearClipPlane = 0.3f;
		public bool orthographic;
		public float orthographicSize = 5.0f;
		public Rect rect = new Rect(0, 0, 1, 1);
		public RenderTexture targetTexture;
		public Vector3 velocity;

		public bool isOrthoGraphic { get { return orthographic; } set { orthographic = value; } }
		public float pixelWidth { get { return Screen.width * rect.width; } }
		public float pixelHeight { get { return Screen.height * rect.height; } }
		public Rect pixelRect { get { return new Rect(Screen.width * rect.x, Screen.height * rect.y, pixelWidth, pixelHeight); } }
		public float aspect { get { return pixelWidth / pixelHeight; } }
		public Matrix4x4 worldToCameraMatrix { get { return Matrix4x4.TRS(-transform.position, Vector3.one); } }
		public Matrix4x4 cameraToWorldMatrix { get { return Matrix4x4.TRS(transform.position, Vector3.one); } }
		public Matrix4x4 projectionMatrix { get { return Matrix4x4.TRS(Vector3.zero, new Vector3(1.0f / (orthographicSize * aspect), 1.0f / orthographicSize, -2.0f / (farClipPlane - nearClipPlane))); } }

		/// <summary>
		/// Always maps like an orthographic camera looking along +z, with no rotation and no check
		/// of the orthographic flag, whereas Unity also handles perspective and rotated cameras.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 pos = transform.position;
			return new Vector3(
				pos.x + (position.x / pixelWidth * 2.0f - 1.0f) * orthographicSize * aspect,
				pos.y + (position.y / pixelHeight * 2.0f - 1.0f) * orthographicSize,
				pos.z + position.z);
		}

		/// <summary>
		/// The ray always points along +z from the near plane, whatever the camera's rotation,
		/// unlike Unity.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane)), new Vector3(0, 0, 1));
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public Vector3 center;

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			float distance;
			if (!gameObject.activeInHierarchy || !Hit(ray, out distance) || distance > maxDistance)
				return false;
			hitInfo.distance = distance;
			hitInfo.point = ray.origin + ray.direction * distance;
			return true;
		}

		/// <summary>
		/// A collider type without its own override here, such as CapsuleCollider, never reports a
		/// hit, unlike in Unity.
		/// </summary>
		internal virtual bool Hit(Ray ray, out float distance)
		{
			distance = 0.0f;
			return false;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		internal override bool Hit(Ray ray, out float distance)
		{
			Vector3 scale = transform.lossyScale;
			Vector3 c = transform.position + Vector3.Scale(center, scale);
			Vector3 half = Vector3.Scale(size, scale) * 0.5f;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			float[] o = { ray.origin.x - c.x, ray.origin.y - c.y, ray.origin.z - c.z };
			float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] h = { Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z) };
			for (int i = 0; i < 3; i++)
			{
				if (d[i] == 0.0f)
				{
					if (Math.Abs(o[i]) > h[i])
						near = float.PositiveInfinity;
					continue;
				}
				float t1 = (-h[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			distance = Math.Max(near, 0.0f);
			return near <= far && far >= 0.0f;
		}
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		internal override bool Hit(Ray ray, out float distance)
		{
			Vector3 scale = transform.lossyScale;
			float r = radius * Math.Max(Math.Abs(scale.x), Math.Max(Math.Abs(scale.y), Math.Abs(scale.z)));
			Vector3 oc = ray.origin - (transform.position + Vector3.Scale(center, scale));
			Vector3 d = ray.direction;
			float a = d.x * d.x + d.y * d.y + d.z * d.z;
			float b = 2.0f * (oc.x * d.x + oc.y * d.y + oc.z * d.z);
			float disc = b * b - 4.0f * a * (oc.x * oc.x + oc.y * oc.y + oc.z * oc.z - r * r);
			distance = disc < 0 ? 0.0f : Math.Max(0.0f, (-b - (float)Math.Sqrt(disc)) / (2.0f * a));
			return disc >= 0 && (-b + (float)Math.Sqrt(disc)) >= 0;
		}
	}

	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f;
		public float height = 2.0f;
		public int direction = 1;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;

		// Reading it gives this renderer its own copy, as Unity does.
		public Material material
		{
			get
			{
				if (m_Instance == null)
					sharedMaterial = m_Instance = sharedMaterial != null ? new Material(sharedMaterial) : new Material((Shader)null);
				return m_Instance;
			}
			set { sharedMaterial = m_Instance = value; }
		}

		/// <summary>
		/// The box is centred on the transform and sized by lossyScale, or by the text's extent
		/// times that scale, not by the mesh's world bounds as in Unity.
		/// </summary>
		public Bounds bounds
		{
			get
			{
				Vector3 size = transform.lossyScale;
				TextMesh text = GetComponent<TextMesh>();
				if (text != null)
				{
					string[] lines = text.text.Split('\n');
					size = Vector3.Scale(size, new Vector3(lines.Max(l => l.Length) * text.characterSize, lines.Length * text.characterSize, 0.0f));
				}
				return new Bounds(transform.position, size);
			}
		}

		Material m_Instance;
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh;
	}

	public class ParticleRenderer : Renderer
	{
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		/// <summary>
		/// Returns the shared mesh, unlike Unity, whose getter makes a copy for this filter.
		/// </summary>
		public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
	}

	public class Mesh : Object
	{
	}

	public class Shader : Object
	{
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class RenderTexture : Texture
	{
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public class Material : Object
	{
		public Shader shader;
		public Vector2 mainTextureOffset;
		public Vector2 mainTextureScale = new Vector2(1, 1);

		public Material(Shader shader)
		{
			this.shader = shader;
		}

		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			mainTextureOffset = source.mainTextureOffset;
			mainTextureScale = source.mainTextureScale;
			m_vColors = new Dictionary<string, Color>(source.m_vColors);
			m_vTextures = new Dictionary<string, Texture>(source.m_vTextures);
		}

		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

		public Color GetColor(string propertyName)
		{
			Color c;
			return m_vColors.TryGetValue(propertyName, out c) ? c : new Color(0, 0, 0, 0);
		}

		public void SetColor(string propertyName, Color color)
		{
			m_vColors[propertyName] = color;
		}

		public Texture GetTexture(string propertyName)
		{
			Texture t;
			return m_vTextures.TryGetValue(propertyName, out t) ? t : null;
		}

		public void SetTexture(string propertyName, Texture texture)
		{
			m_vTextures[propertyName] = texture;
		}

		Dictionary<string, Color> m_vColors = new Dictionary<string, Color>();
		Dictionary<string, Texture> m_vTextures = new Dictionary<string, Texture>();
	}

	public class TextMesh : Component
	{
		public string text = "";
		public float characterSize = 1.0f;
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }

		/// <summary>
		/// In this stub isPlaying stays true for good, while in Unity it turns false when the clip
		/// ends.
		/// </summary>
		public void Play()
		{
			isPlaying = true;
		}
	}

	public class AnimationClip : Object
	{
		public float length;

		public void AddEvent(AnimationEvent evt)
		{
			m_vEvents.Add(evt);
		}

		internal List<AnimationEvent> m_vEvents = new List<AnimationEvent>();
	}

	public class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	public class AnimationState
	{
		public AnimationClip clip;
		public float time;
		public bool enabled;
		public float normalizedTime { get { return time / clip.length; } set { time = value * clip.length; } }
	}

	public class Animation : Behaviour
	{
		public bool isPlaying { get { return m_vStates.Values.Any(s => s.enabled); } }
		/// <summary>
		/// A name that was never added throws KeyNotFoundException here, where Unity's indexer
		/// gives null. Play, Stop and Rewind throw the same way, where Unity's Play returns false.
		/// </summary>
		public AnimationState this[string name] { get { return m_vStates[name]; } }

		public void AddClip(AnimationClip clip, string newName)
		{
			m_vStates[newName] = new AnimationState { clip = clip };
		}

		public bool Play(string animation)
		{
			foreach (AnimationState s in m_vStates.Values)
				s.enabled = false;
			m_vStates[animation].enabled = true;
			return true;
		}

		public void Stop(string name)
		{
			m_vStates[name].enabled = false;
			m_vStates[name].time = 0.0f;
		}

		public void Rewind(string name)
		{
			m_vStates[name].time = 0.0f;
		}

		// Advances each playing clip, sends the events it passes, and stops it at its end.
		void Update()
		{
			foreach (AnimationState s in m_vStates.Values.Where(s => s.enabled).ToList())
			{
				float from = s.time;
				s.time += Time.deltaTime;
				foreach (AnimationEvent e in s.clip.m_vEvents)
					if (e.time > from && e.time <= Math.Min(s.time, s.clip.length))
						gameObject.SendMessage(e.functionName, SendMessageOptions.DontRequireReceiver);
				if (s.time >= s.clip.length && s.enabled)
				{
					s.enabled = false;
					s.time = 0.0f;
				}
			}
		}

		Dictionary<string, AnimationState> m_vStates = new Dictionary<string, AnimationState>();
	}

	public struct Keyframe
	{
		public float time, value;

		public Keyframe(float time, float value)
		{
			this.time = time;
			this.value = value;
		}
	}

	public class AnimationCurve
	{
		public Keyframe[] keys;

		public AnimationCurve(params Keyframe[] keys)
		{
			this.keys = keys;
		}

		// Linear between keys, held flat outside them.
		public float Evaluate(float time)
		{
			if (keys.Length == 0)
				return 0.0f;
			if (time <= keys[0].time)
				return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
				if (time <= keys[i].time)
					return Mathf.Lerp(keys[i - 1].value, keys[i].value, Mathf.InverseLerp(keys[i - 1].time, keys[i].time, time));
			return keys[keys.Length - 1].value;
		}
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public float emitterVelocityScale = 0.05f;
		public bool enabled = true;
		public Vector3 localVelocity;
		public float maxEmission = 10.0f;
		public float maxEnergy = 3.0f;
		public float maxSize = 0.1f;
		public float minEmission = 10.0f;
		public float minEnergy = 3.0f;
		public float minSize = 0.1f;
		public Vector3 rndVelocity;
		public bool useWorldSpace = true;
		public Vector3 worldVelocity;
		/// <summary>
		/// Always 0 in this stub, unlike Unity, which counts the live particles.
		/// </summary>
		public int particleCount { get { return 0; } }
	}

	public class ParticleAnimator : Component
	{
		public bool doesAnimateColor = true;
		public Color[] colorAnimation = { Color.white, Color.white, Color.white, Color.white, Color.white };
		public Vector3 worldRotationAxis;
		public Vector3 localRotationAxis;
		public float sizeGrow;
		public Vector3 rndForce;
		public Vector3 force;
		public float damping = 1.0f;
		public bool autodestruct;
	}
}
