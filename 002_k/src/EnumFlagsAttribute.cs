using UnityEngine;

/// <summary>
/// Marks an enum field to be edited as a set of flags in the inspector.
/// </summary>
public class EnumFlagsAttribute : PropertyAttribute {
}
