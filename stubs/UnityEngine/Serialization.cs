// Stand-in for UnityEngine.Serialization: the attribute that keeps a renamed field's saved value.
using System;

namespace UnityEngine.Serialization
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class FormerlySerializedAsAttribute : Attribute { public FormerlySerializedAsAttribute(string oldName) { } }
}
