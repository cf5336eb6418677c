// Stand-in for Unity's built-in components and assets that the game scripts touch. They are
// plain holders of the values the scripts set and read: there is no renderer, audio device,
// animation or physics engine behind them. Collider2D carries a radius that EngineHost uses
// for trigger overlaps.
namespace UnityEngine
{
	public class Sprite : Object { }

	public class Material : Object
	{
		public void SetColor(string propertyName, Color color) { }
	}

	public class RenderTexture : Object { }

	public class Renderer : Behaviour { }

	public class SpriteRenderer : Renderer
	{
		Material mat;
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		public bool flipX { get; set; }
		public int sortingOrder { get; set; }
		/// <summary>Each renderer gets its own material, as Unity's renderer.material does.</summary>
		public Material material { get { return mat ?? (mat = new Material()); } set { mat = value; } }
	}

	public enum TextAlignment { Left, Center, Right }

	public class TextMesh : Component
	{
		public string text { get; set; } = "";
		public Color color { get; set; } = Color.white;
		public TextAlignment alignment { get; set; }
	}

	public class Animator : Behaviour
	{
		public void Play(string stateName) { }
		public void Play(string stateName, int layer) { }
		public void Play(string stateName, int layer, float normalizedTime) { }
		public void SetInteger(string name, int value) { }
		public void SetTrigger(string name) { }
		public void Stop() { }
	}

	public class AudioSource : Behaviour
	{
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Rigidbody2D : Component
	{
		public void AddForceAtPosition(Vector2 force, Vector2 position) { }
	}

	public class ParticleSystem : Component
	{
		bool emitting = true;
		public EmissionModule emission { get { return new EmissionModule(this); } }

		/// <summary>A view on its system, as in Unity: setting enabled on a copy changes the system.</summary>
		public struct EmissionModule
		{
			readonly ParticleSystem system;
			internal EmissionModule(ParticleSystem system) { this.system = system; }
			public bool enabled { get { return system.emitting; } set { system.emitting = value; } }
		}
	}

	public class Collider2D : Behaviour
	{
		/// <summary>Stand-in field: the collider is a circle of this radius at its transform.</summary>
		public float radius = 0.5f;

		internal bool Overlaps(Collider2D other)
		{
			Vector3 a = transform.position, b = other.transform.position;
			float dx = a.x - b.x, dy = a.y - b.y, r = radius + other.radius;
			return dx * dx + dy * dy < r * r;
		}
	}

	public class Camera : Behaviour
	{
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		public int pixelWidth { get { return (int)(rect.width * Screen.width); } }
		public int pixelHeight { get { return (int)(rect.height * Screen.height); } }

		/// <summary>The first active, enabled camera tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				foreach (Component c in EngineHost.FindActive(typeof(Camera)))
				{
					if (((Camera)c).enabled && c.tag == "MainCamera") return (Camera)c;
				}
				return null;
			}
		}
	}

	public static class Graphics
	{
		public static void Blit(RenderTexture source, RenderTexture dest) { }
	}
}
