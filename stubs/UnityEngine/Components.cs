// Stand-in for the Unity engine: the built-in components and assets that the game uses. They hold values only,
// but for the camera's screen mapping, a Rigidbody2D's impulse and the console line a sound writes.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>The first live camera.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject obj in EngineHost.live)
                    if (obj.GetComponent<Camera>() is Camera camera)
                        return camera;
                return null;
            }
        }

        // Orthographic: the screen's height spans twice orthographicSize.
        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            float unitsPerPixel = orthographicSize * 2 / Screen.height;
            return transform.position + new Vector3((screen.x - Screen.width / 2f) * unitsPerPixel, (screen.y - Screen.height / 2f) * unitsPerPixel, screen.z);
        }
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public class Texture2D : Object
    {
        /// <summary>Host: a texture of that size in pixels.</summary>
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public int width { get; }
        public int height { get; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; set; }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public int sortingOrder;
    }

    public enum ForceMode2D { Impulse }

    public enum RigidbodyConstraints2D { None, FreezeRotation }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public bool isKinematic;
        public RigidbodyConstraints2D constraints;
        public float mass = 1;

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            velocity += force / mass;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool isKinematic;
    }

    public class Collider2D : Behaviour { }

    public class Collision2D { }

    public class Joint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
    }

    public class SpringJoint2D : Joint2D
    {
        public Vector2 anchor;
        public Vector2 connectedAnchor;
        public float frequency;
    }

    public class HingeJoint2D : Joint2D { }

    public class Mesh : Object
    {
        public Vector3[] vertices;
        public int[] triangles;
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class AudioClip : Object { }

    /// <summary>No sound device: playing writes one console line naming the source and the clip.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("[sound] " + name + " plays " + clip.name + (loop ? ", looping" : ""));
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            Console.WriteLine("[sound] " + name + " plays " + oneShot.name);
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Text : Behaviour
    {
        public string text;
    }
}
