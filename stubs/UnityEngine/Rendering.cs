// Stand-in for the Unity engine: cameras, renderers and assets as plain state; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    // A camera looks along its forward axis; the screen maps one pixel to one unit of its local plane, centred on the screen.
    public class Camera : Behaviour
    {
        public float aspect = 16f / 9f;
        public float farClipPlane = 1000;
        public float[] layerCullDistances = new float[32];

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = transform.InverseTransformPoint(position);
            return new Vector3(local.x + Screen.width / 2f, local.y + Screen.height / 2f, local.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(transform.TransformPoint(new Vector3(position.x - Screen.width / 2f, position.y - Screen.height / 2f, 0)), transform.forward);
        }
    }

    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        public Material[] sharedMaterials = new Material[0];

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        /// <summary>
        /// Returns the shared array itself; Unity's materials getter gives this renderer its own
        /// copies of the materials, so edits made through it do not reach other renderers that
        /// share them.
        /// </summary>
        public Material[] materials
        {
            get { return sharedMaterials; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class TrailRenderer : Renderer
    {
    }

    public class Material : Object
    {
        public readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        public readonly Dictionary<string, Vector2> textureScales = new Dictionary<string, Vector2>();
        public Vector2 mainTextureOffset;

        public Material(string name)
        {
            this.name = name;
        }

        public Vector2 mainTextureScale
        {
            get { Vector2 scale; return textureScales.TryGetValue("_MainTex", out scale) ? scale : Vector2.one; }
            set { SetTextureScale("_MainTex", value); }
        }

        public void SetColor(string propertyName, Color color)
        {
            colors[propertyName] = color;
        }

        public void SetTexture(string propertyName, Texture texture)
        {
            textures[propertyName] = texture;
        }

        public void SetTextureScale(string propertyName, Vector2 scale)
        {
            textureScales[propertyName] = scale;
        }
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class Sprite : Object
    {
    }

    public static class Gizmos
    {
        public static Color color;

        public static void DrawIcon(Vector3 center, string name, bool allowScaling = true)
        {
        }
    }

    public static class StaticBatchingUtility
    {
        /// <summary>
        /// Does nothing here; Unity combines the static meshes under the root into batches.
        /// </summary>
        public static void Combine(GameObject staticBatchRoot)
        {
        }
    }
}
