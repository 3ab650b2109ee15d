// Stand-in for the engine's audio, lights, particles, trails, renderers, materials, textures,
// clips and cameras (UnityEngine): plain holders of what the scripts set.
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop; in Unity it turns false once a non-looping clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) { }
    }

    public class Light : Behaviour
    {
        public float intensity = 1, range = 10;
    }

    public class ParticleEmitter : Component
    {
        public bool emit = true;
        public float minSize, maxSize;
        public Vector3 localVelocity;
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public void SetColor(string propertyName, Color color) => this.color = color;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material shared;
        public Material material { get => shared ??= new Material(); set => shared = value; }
    }

    public class TrailRenderer : Renderer
    {
        public float time = 5;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera")
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c);
    }
}
