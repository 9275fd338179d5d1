using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts a test as a new process of the game would start: the saved prefs empty and every static of
/// the game, the host and the stand-ins back at its first value. The tests run one at a time.
/// </summary>
static class Fresh
{
    static readonly List<(FieldInfo field, object value)> initial = Snapshot();

    static List<(FieldInfo, object)> Snapshot()
    {
        var fields = new List<(FieldInfo, object)>();
        var assemblies = new[] { typeof(CarClass), typeof(UnityEngine.Object) }.Select(t => t.Assembly);
        foreach (var type in assemblies.SelectMany(a => a.GetTypes()).Where(t => !t.IsGenericTypeDefinition && !t.Name.Contains('<')))
        {
            RuntimeHelpers.RunClassConstructor(type.TypeHandle);
            foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (!field.IsLiteral && !field.IsInitOnly) fields.Add((field, field.GetValue(null)));
        }
        return fields;
    }

    public static void Start()
    {
        foreach (var (field, value) in initial)
            field.SetValue(null, value is null || value is ValueType || value is string ? value : Activator.CreateInstance(value.GetType(), true));
    }
}
