// Small hands for the rule tests: raising the game's static events as the objects that own them do, and starting a
// class again as a new launch of the player would.
using System;
using System.Reflection;
using System.Reflection.Emit;

static class RuleKit
{
    const BindingFlags Statics = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

    /// <summary>Raises a static event of a game type with the given arguments (what its owner does).</summary>
    public static void Raise(Type owner, string name, params object[] args)
    {
        var handler = (Delegate)owner.GetField(name, Statics).GetValue(null);
        handler?.DynamicInvoke(args);
    }

    /// <summary>Counts n events of a condition kind, as the player reports them.</summary>
    public static void Count(ConditionType kind, int n)
    {
        for (int i = 0; i < n; i++) Raise(typeof(PlayerController), "ConditionAdd", kind);
    }

    /// <summary>The static state of a class as a new launch has it (its initializer run again).</summary>
    public static void Relaunch(Type type)
    {
        ClearStatics(type);
        if (type.TypeInitializer != null) RunInitializer(type);
    }

    /// <summary>Sets every static field of a type (but constants and read-only ones) to its default.</summary>
    public static void ClearStatics(Type type)
    {
        foreach (var f in type.GetFields(Statics | BindingFlags.DeclaredOnly))
            if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
    }

    /// <summary>Runs a type's static initializer again (reflection's Invoke no longer does on .NET 10).</summary>
    public static void RunInitializer(Type type)
    {
        var run = new DynamicMethod("cctor", null, Type.EmptyTypes, type.Module, true);
        var il = run.GetILGenerator();
        il.Emit(OpCodes.Call, type.TypeInitializer);
        il.Emit(OpCodes.Ret);
        ((Action)run.CreateDelegate(typeof(Action)))();
    }
}
