// Stand-in for the engine's Instantiate: a deep copy of a GameObject tree with its components and
// their serialized fields; references into the copied tree point at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static GameObject Clone(GameObject original)
        {
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<KeyValuePair<Component, Component>> copies = new List<KeyValuePair<Component, Component>>();
            GameObject root = CopyTree(original, null, map, copies);
            root.name = original.name + "(Clone)";
            root.m_Transform.localPosition = original.m_Transform.position;
            root.m_Transform.localRotation = original.m_Transform.rotation;
            foreach (KeyValuePair<Component, Component> pair in copies)
            {
                CopyFields(pair.Key, pair.Value, map);
            }
            foreach (GameObject go in EngineLoop.Subtree(root))
            {
                foreach (Component c in go.components.ToArray())
                {
                    EngineLoop.ComponentAdded(c);
                }
            }
            return root;
        }

        static GameObject CopyTree(GameObject original, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> copies)
        {
            GameObject copy = new GameObject(original.name, false);
            copy.isPlaceholder = original.isPlaceholder;
            copy.layer = original.layer;
            copy.tag = original.tag;
            if (!original.activeSelf)
            {
                copy.SetActive(false);
            }
            if (original.m_Transform.GetType() != typeof(Transform))
            {
                copy.ReplaceTransform(original.m_Transform.GetType());
            }
            copy.m_Transform.CopyLocalFrom(original.m_Transform);
            if (parent != null)
            {
                copy.m_Transform.m_Parent = parent;
                parent.m_Children.Add(copy.m_Transform);
            }
            map[original] = copy;
            map[original.m_Transform] = copy.m_Transform;
            foreach (Component c in original.components)
            {
                if (c is Transform || c.destroyed)
                {
                    continue;
                }
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.m_GameObject = copy;
                copy.components.Add(cc);
                map[c] = cc;
                copies.Add(new KeyValuePair<Component, Component>(c, cc));
            }
            foreach (Transform child in original.m_Transform.m_Children)
            {
                CopyTree(child.m_GameObject, copy.m_Transform, map, copies);
            }
            return copy;
        }

        // Unity copies what it serializes: for the project's scripts the public and [SerializeField]
        // fields; the engine's own parts (these stand-ins) keep all their state.
        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            bool engineType = from.GetType().Assembly == typeof(Object).Assembly;
            for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Flags))
                {
                    if (!IsCopied(f, engineType || t.Assembly == typeof(Object).Assembly))
                    {
                        continue;
                    }
                    object value;
                    if (TryRemap(f.GetValue(from), map, 0, out value))
                    {
                        f.SetValue(to, value);
                    }
                }
            }
        }

        internal static bool IsSerialized(FieldInfo f)
        {
            return !f.IsStatic && !f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute), false)
                && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));
        }

        static bool IsCopied(FieldInfo f, bool engineType)
        {
            if (f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType) || f.IsDefined(typeof(NonSerializedAttribute), false))
            {
                return false;
            }
            return engineType || IsSerialized(f);
        }

        // Gives the value the copy holds; false where the engine would not copy it.
        static bool TryRemap(object value, Dictionary<object, object> map, int depth, out object result)
        {
            result = value;
            // A null field of a [Serializable] class stays null in the copy here; Unity's copy
            // gets a new instance instead.
            if (value == null || value is string || value.GetType().IsValueType)
            {
                return true;
            }
            if (value is Object)
            {
                object mapped;
                if (map.TryGetValue(value, out mapped))
                {
                    result = mapped;
                }
                return true;
            }
            // Unity's serializer stops at ten levels of nesting; this stub gives up past eight.
            if (depth > 8)
            {
                return false;
            }
            Type type = value.GetType();
            if (type.IsArray)
            {
                Array source = (Array)value;
                Array copy = Array.CreateInstance(type.GetElementType(), source.Length);
                for (int i = 0; i < source.Length; i++)
                {
                    object element;
                    TryRemap(source.GetValue(i), map, depth + 1, out element);
                    copy.SetValue(element, i);
                }
                result = copy;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList source = (IList)value;
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in source)
                {
                    object element;
                    TryRemap(item, map, depth + 1, out element);
                    copy.Add(element);
                }
                result = copy;
                return true;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(type) && !(value is IEnumerable))
            {
                // Copied as the value's own class, private fields included; Unity writes the
                // field's declared type and only its public and [SerializeField] fields.
                object copy = RuntimeHelpers.GetUninitializedObject(type);
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(Flags))
                    {
                        if (f.IsStatic)
                        {
                            continue;
                        }
                        object element;
                        if (TryRemap(f.GetValue(value), map, depth + 1, out element))
                        {
                            f.SetValue(copy, element);
                        }
                    }
                }
                result = copy;
                return true;
            }
            return false;
        }
    }
}
