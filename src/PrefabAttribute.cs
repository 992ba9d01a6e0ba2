using System;

/// <summary>
/// Names the Resources prefab a lazily created singleton is instantiated from, and whether the
/// instance is kept across scene loads.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public class PrefabAttribute : Attribute
{
    public PrefabAttribute(string name, bool persistent)
    {
        Name = name;
        Persistent = persistent;
    }

    public string Name { get; private set; }

    public bool Persistent { get; private set; }
}
