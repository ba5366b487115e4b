using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Assets.Scripts
{
    /// <summary>
    /// Writes engine types by their fields only: Vector2 as x and y. Their computed properties are
    /// left out, since normalized would be written without end.
    /// </summary>
    public class ShouldSerializeContractResolver : DefaultContractResolver
    {
        public static readonly ShouldSerializeContractResolver Instance = new ShouldSerializeContractResolver();

        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            JsonProperty property = base.CreateProperty(member, memberSerialization);

            if (member is PropertyInfo && member.DeclaringType.Namespace == "UnityEngine")
            {
                property.ShouldSerialize = instance => false;
            }

            return property;
        }
    }
}
