// A stand-in for the Unity engine (not Unity itself): the components and assets that the game's
// scripts use. Art and sound are blank placeholders that only carry a name.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour { }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;
    }

    // The stand-in's bounds: a box of this size around the object's position.
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class CapsuleCollider : Collider { }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class MeshRenderer : Renderer { }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];

        public void CombineMeshes(CombineInstance[] combine)
        {
            // This keeps the mesh's own vertices and appends the transformed ones, unlike Unity,
            // which replaces the mesh's data.
            var combined = new List<Vector3>(vertices);
            foreach (CombineInstance instance in combine)
                if (instance.mesh != null)
                    foreach (Vector3 vertex in instance.mesh.vertices)
                        combined.Add(instance.transform.MultiplyPoint3x4(vertex));
            vertices = combined.ToArray();
        }
    }

    public struct CombineInstance
    {
        public Mesh mesh;
        public Matrix4x4 transform;
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
        public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }
    }

    public class TextMesh : Component
    {
        public string text = string.Empty;
    }

    public class GUITexture : Behaviour
    {
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Texture texture;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1); }
        /// <summary>
        /// This only records the clip's name in Engine.Sounds, unlike Unity: nothing plays, and
        /// volumeScale is ignored.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) { if (clip != null) Engine.Sounds.Add(clip.name); }
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class GUIStyle { }
}
