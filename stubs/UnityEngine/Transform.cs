// A stand-in for the Unity engine, not the engine: positions without rotation or scale, and the
// hierarchy.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        [NonSerialized] internal Transform parentTransform;
        [NonSerialized] internal List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get { return parentTransform is null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform is null ? value : value - parentTransform.position; }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        /// <summary>Moving under an inactive parent, or out again, disables or enables as SetActive does.</summary>
        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            if (ReferenceEquals(p, parentTransform))
                return;
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            if (worldPositionStays)
                position = world;
            Engine.Refresh(gameObject);
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        /// <summary>True for the object itself and under any of its parents.</summary>
        public bool IsChildOf(Transform t)
        {
            for (Transform x = this; !(x is null); x = x.parentTransform)
                if (ReferenceEquals(x, t))
                    return true;
            return false;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition, anchorMin, anchorMax, sizeDelta;

        /// <summary>The box of sizeDelta around its position: bottom left, top left, top right, bottom right.</summary>
        public void GetWorldCorners(Vector3[] corners)
        {
            Vector3 h = sizeDelta * 0.5f;
            corners[0] = position + new Vector3(-h.x, -h.y, 0);
            corners[1] = position + new Vector3(-h.x, h.y, 0);
            corners[2] = position + new Vector3(h.x, h.y, 0);
            corners[3] = position + new Vector3(h.x, -h.y, 0);
        }
    }
}
