// Stand-in for the scenes and prefabs that are not here (design section 2). A placeholder object
// stands for scene or prefab content: looking into it by name or by component type finds what the
// prefab would have held, made blank on first use. Objects the code builds itself are left as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed partial class GameObject
    {
        // A scene root that stands for scene content that is not here.
        public static GameObject CreatePlaceholder(string name)
        {
            GameObject go = new GameObject(name, false);
            go.isPlaceholder = true;
            return go;
        }

        internal static GameObject CreatePlaceholderAsset(string name)
        {
            GameObject go = new GameObject(name, true);
            go.isPlaceholder = true;
            return go;
        }

        // Set where the start has given a placeholder every component its prefab holds.
        bool holdsNoOthers;

        // The start has given this placeholder the components its prefab holds and no other:
        // looking for another finds none, as in Unity; its children are still made on first use.
        public void HoldsNoOtherComponents()
        {
            holdsNoOthers = true;
        }

        Component AddForPlaceholder(Type type)
        {
            if (holdsNoOthers || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type.ContainsGenericParameters)
            {
                return null;
            }
            return AddComponentInternal(type);
        }
    }

    internal static class Placeholders
    {
        const int MaxDepth = 6;
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static readonly List<Type> filling = new List<Type>();

        // Transform.Find: below a placeholder, a missing child is the prefab's child, made blank.
        internal static Transform Find(Transform from, string path)
        {
            Transform t = from;
            foreach (string part in path.Split('/'))
            {
                if (part.Length == 0)
                {
                    continue;
                }
                Transform next = t.FindExisting(part);
                if (next == null)
                {
                    if (!t.m_GameObject.isPlaceholder)
                    {
                        return null;
                    }
                    // A child made for a field ("roomEnter") is the one the code names ("RoomEnter").
                    next = FindChild(t, part) ?? CreateChild(t, part);
                    next.m_GameObject.name = part;
                }
                t = next;
            }
            return t;
        }

        static Transform CreateChild(Transform parent, string name)
        {
            GameObject child = new GameObject(name, parent.m_GameObject.isAsset);
            child.isPlaceholder = true;
            child.layer = parent.m_GameObject.layer;
            child.m_Transform.m_Parent = parent;
            parent.m_Children.Add(child.m_Transform);
            return child.m_Transform;
        }

        // Gives a new component on a placeholder the objects its prefab would have set in the
        // inspector: each null object field gets a blank child named after the field.
        internal static void FillFields(Component c)
        {
            Type type = c.GetType();
            if (filling.Count >= MaxDepth || filling.Contains(type))
            {
                return;
            }
            filling.Add(type);
            try
            {
                FillObject(c, c, type, 0);
            }
            finally
            {
                filling.Remove(type);
            }
        }

        // The engine serializes the fields of a [Serializable] plain class held in a field too, so
        // their objects are filled the same way, below the component's object.
        static void FillObject(Component owner, object target, Type type, int depth)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Flags))
                {
                    if (!Cloner.IsSerialized(f) || f.IsDefined(typeof(HideInInspector), false))
                    {
                        continue;
                    }
                    object value = f.GetValue(target);
                    if (value == null)
                    {
                        FillField(owner, target, f);
                    }
                    else if (depth < MaxDepth && f.FieldType.IsClass && f.FieldType.IsSerializable && !(value is Object)
                        && !(value is string) && !(value is IEnumerable) && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                    {
                        FillObject(owner, value, value.GetType(), depth + 1);
                    }
                }
            }
        }

        static void FillField(Component owner, object target, FieldInfo f)
        {
            Type type = f.FieldType;
            if (type.IsArray)
            {
                if (IsObjectType(type.GetElementType()))
                {
                    f.SetValue(target, Array.CreateInstance(type.GetElementType(), 0));
                }
                return;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                if (IsObjectType(type.GetGenericArguments()[0]))
                {
                    f.SetValue(target, Activator.CreateInstance(type));
                }
                return;
            }
            if (!IsObjectType(type) || type.IsAbstract)
            {
                return;
            }
            if (IsSingleton(type))
            {
                Component existing = FindInScene(type);
                if (existing != null)
                {
                    f.SetValue(target, existing);
                    return;
                }
            }
            if (filling.Contains(type))
            {
                return;
            }
            Transform child = FindChild(owner.transform, f.Name) ?? CreateChild(owner.transform, f.Name);
            if (type == typeof(GameObject))
            {
                f.SetValue(target, child.m_GameObject);
            }
            else
            {
                f.SetValue(target, child.m_GameObject.FindComponent(type) ?? child.m_GameObject.AddComponentInternal(type));
            }
        }

        // A field names the child it points at, but for the case of the first letter ("hallWindow"
        // for the child "HallWindow").
        static Transform FindChild(Transform parent, string name)
        {
            foreach (Transform child in parent.m_Children)
            {
                if (string.Equals(child.m_GameObject.name, name, StringComparison.OrdinalIgnoreCase))
                {
                    return child;
                }
            }
            return null;
        }

        // One of the game's panels or managers that keeps its one instance in a static field.
        static bool IsSingleton(Type type)
        {
            if (!typeof(MonoBehaviour).IsAssignableFrom(type) || type.Assembly == typeof(MonoBehaviour).Assembly)
            {
                return false;
            }
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.FieldType.IsAssignableFrom(type) && f.FieldType != typeof(object))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        static bool IsObjectType(Type type)
        {
            return type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
        }

        static Component FindInScene(Type type)
        {
            foreach (GameObject go in EngineLoop.LiveObjects())
            {
                foreach (Component c in go.components)
                {
                    if (c.GetType() == type && !c.destroyed)
                    {
                        return c;
                    }
                }
            }
            return null;
        }
    }
}
