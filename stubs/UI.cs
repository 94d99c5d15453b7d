// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.EventSystems.UIBehaviour, RectTransform): the state
// the game's scripts set and read. Nothing is drawn, so the text generator's best-fit size is set by the host.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public Vector2 offsetMax;
        public Vector2 sizeDelta;

        public Rect rect
        {
            get { return new Rect(0f, 0f, sizeDelta.x, sizeDelta.y); }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive()
        {
            return isActiveAndEnabled;
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;

        // Unity rebuilds the mesh on the next redraw; nothing is drawn here
        public void SetVerticesDirty()
        {
        }
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
        public bool resizeTextForBestFit;
        public int resizeTextMaxSize = 40;

        public TextGenerator cachedTextGenerator { get; } = new TextGenerator();
    }

    public class TextGenerator
    {
        public int fontSizeUsedForBestFit;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Button : UIBehaviour
    {
        public bool interactable = true;
    }

    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
    }

    // A mesh as a stream of triangles, three vertices each
    public class VertexHelper
    {
        private readonly List<UIVertex> vertices = new List<UIVertex>();

        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            stream.AddRange(vertices);
        }

        public void Clear()
        {
            vertices.Clear();
        }

        public void AddUIVertexTriangleStream(List<UIVertex> verts)
        {
            vertices.AddRange(verts);
        }
    }

    public abstract class BaseMeshEffect : UIBehaviour
    {
        public Graphic graphic
        {
            get { return GetComponent<Graphic>(); }
        }

        public abstract void ModifyMesh(VertexHelper vh);
    }
}
