/*
 * Base for tests that puts shared state back to a first-use snapshot before each test, and offers
 * helpers to build objects, click them, read the active scene and fill lists. Each constructor
 * resets the host, then restores every captured static field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in holds one world.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty world, with the scripts' static state as a new start has it.
/// </summary>
public abstract class World
{
    /// <summary>
    /// Captured once, when World is first used, from all non-generic types in the scripts'
    /// assembly. Const and readonly fields are left out.
    /// </summary>
    private static readonly Dictionary<FieldInfo, object> statics = typeof(GlobalVariables).Assembly.GetTypes()
        .Where(t => !t.ContainsGenericParameters)
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly)
        .ToDictionary(f => f, f => f.GetValue(null));

    protected World()
    {
        Host.Reset();
        foreach (KeyValuePair<FieldInfo, object> field in statics)
        {
            // Reference values are put back as the same object, so changes made inside such an
            // object remain.
            field.Key.SetValue(null, field.Value);
        }
    }

    protected static GameObject Active(string name, params Type[] components)
    {
        GameObject go = Program.Make(name, components);
        go.SetActive(true);
        return go;
    }

    /// <summary>
    /// A component on a new object, its fields set (name, value, ...) before the object wakes.
    /// </summary>
    protected static T Make<T>(string name, params object[] fields) where T : Component
    {
        T component = Program.Make(name, typeof(T)).GetComponent<T>();
        // Fields come in name/value pairs, such as ("speed", 3). An odd count makes the last
        // pair's value index run past the array.
        for (int i = 0; i < fields.Length; i += 2)
        {
            Host.Set(component, (string)fields[i], fields[i + 1]);
        }
        component.gameObject.SetActive(true);
        return component;
    }

    protected static UILabel Label(string name = "Label")
    {
        // Unlike Make, the label is left inactive.
        return Program.Make(name, typeof(UILabel)).GetComponent<UILabel>();
    }

    protected static GameObject Child(GameObject parent, string name, bool active = false, params Type[] components)
    {
        GameObject go = Program.Make(name, components);
        go.transform.SetParent(parent.transform);
        go.SetActive(active);
        return go;
    }

    protected static void Click(Component button)
    {
        button.SendMessage("OnClick");
    }

    protected static string Scene()
    {
        Host.Frame();
        return SceneManager.GetActiveScene().name;
    }

    protected static void Fill(List<int> totals, params int[] values)
    {
        for (int i = 0; i < totals.Count; i++)
        {
            // Values (5, 7) on four totals give 5, 7, 7, 7, since the last value repeats. An empty
            // value list fails on index -1.
            totals[i] = values[Math.Min(i, values.Length - 1)];
        }
    }

    protected static string Sprite(string name)
    {
        // GameObject.Find sees only active objects.
        return GameObject.Find(name).GetComponent<UISprite>().spriteName;
    }
}
