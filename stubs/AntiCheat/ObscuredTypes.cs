// Stand-in for the CodeStage AntiCheat plug-in's obscured types: plain value wrappers with the
// conversions the game uses; the value is stored as it is. They are written to JSON as their plain
// value (through a TypeConverter), and ObscuredString hashes the same way from run to run.
using System;
using System.ComponentModel;
using System.Globalization;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	/// <summary>Converts the obscured types to and from their plain value as text.</summary>
	public class ObscuredConverter : TypeConverter
	{
		readonly Type type;
		public ObscuredConverter(Type type) { this.type = type; }
		public override bool CanConvertFrom(ITypeDescriptorContext c, Type t) { return t == typeof(string); }
		public override bool CanConvertTo(ITypeDescriptorContext c, Type t) { return t == typeof(string); }
		public override object ConvertTo(ITypeDescriptorContext c, CultureInfo culture, object value, Type t)
		{
			if (value is ObscuredVector2) { var v = (Vector2)(ObscuredVector2)value; return Text(v.x) + "," + Text(v.y); }
			return Convert.ToString(Plain(value), CultureInfo.InvariantCulture);
		}
		public override object ConvertFrom(ITypeDescriptorContext c, CultureInfo culture, object value)
		{
			var s = (string)value;
			var inv = CultureInfo.InvariantCulture;
			if (type == typeof(ObscuredInt)) return (ObscuredInt)int.Parse(s, inv);
			if (type == typeof(ObscuredLong)) return (ObscuredLong)long.Parse(s, inv);
			if (type == typeof(ObscuredFloat)) return (ObscuredFloat)float.Parse(s, inv);
			if (type == typeof(ObscuredVector2)) { var p = s.Split(','); return (ObscuredVector2)new Vector2(float.Parse(p[0], inv), float.Parse(p[1], inv)); }
			return (ObscuredString)s;
		}
		static string Text(float f) { return f.ToString("R", CultureInfo.InvariantCulture); }
		static object Plain(object v)
		{
			if (v is ObscuredInt) return (int)(ObscuredInt)v;
			if (v is ObscuredLong) return (long)(ObscuredLong)v;
			if (v is ObscuredFloat) return Text((ObscuredFloat)v);
			return (string)(ObscuredString)v;
		}
	}

	[Serializable, TypeConverter(typeof(ObscuredConverter))]
	public struct ObscuredInt : IEquatable<ObscuredInt>
	{
		int value;
		/// <summary>
		/// GetEncrypted here gives back the plain value, as do the GetEncrypted methods of
		/// ObscuredFloat, ObscuredVector2 and ObscuredString. In the plug-in it returns the stored
		/// encrypted form, which is not equal to the value.
		/// </summary>
		public int GetEncrypted() { return value; }
		public static implicit operator ObscuredInt(int value) { return new ObscuredInt { value = value }; }
		public static implicit operator int(ObscuredInt value) { return value.value; }
		public static implicit operator ObscuredFloat(ObscuredInt value) { return value.value; }
		public static ObscuredInt operator ++(ObscuredInt value) { return value.value + 1; }
		public bool Equals(ObscuredInt other) { return value == other.value; }
		public override bool Equals(object obj) { return obj is ObscuredInt && Equals((ObscuredInt)obj); }
		public override int GetHashCode() { return value.GetHashCode(); }
		public override string ToString() { return value.ToString(); }
	}

	[Serializable, TypeConverter(typeof(ObscuredConverter))]
	public struct ObscuredLong : IEquatable<ObscuredLong>
	{
		long value;
		public static implicit operator ObscuredLong(long value) { return new ObscuredLong { value = value }; }
		public static implicit operator long(ObscuredLong value) { return value.value; }
		public bool Equals(ObscuredLong other) { return value == other.value; }
		public override bool Equals(object obj) { return obj is ObscuredLong && Equals((ObscuredLong)obj); }
		public override int GetHashCode() { return value.GetHashCode(); }
		public override string ToString() { return value.ToString(); }
	}

	[Serializable, TypeConverter(typeof(ObscuredConverter))]
	public struct ObscuredFloat : IEquatable<ObscuredFloat>
	{
		float value;
		public float GetEncrypted() { return value; }
		public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat { value = value }; }
		public static implicit operator float(ObscuredFloat value) { return value.value; }
		public bool Equals(ObscuredFloat other) { return value.Equals(other.value); }
		public override bool Equals(object obj) { return obj is ObscuredFloat && Equals((ObscuredFloat)obj); }
		public override int GetHashCode() { return value.GetHashCode(); }
		public override string ToString() { return value.ToString(); }
	}

	[Serializable, TypeConverter(typeof(ObscuredConverter))]
	public struct ObscuredVector2 : IEquatable<ObscuredVector2>
	{
		Vector2 value;
		public Vector2 GetEncrypted() { return value; }
		public static implicit operator ObscuredVector2(Vector2 value) { return new ObscuredVector2 { value = value }; }
		public static implicit operator Vector2(ObscuredVector2 value) { return value.value; }
		public bool Equals(ObscuredVector2 other) { return value == other.value; }
		public override bool Equals(object obj) { return obj is ObscuredVector2 && Equals((ObscuredVector2)obj); }
		public override int GetHashCode() { return value.GetHashCode(); }
		public override string ToString() { return value.ToString(); }
	}

	[Serializable, TypeConverter(typeof(ObscuredConverter))]
	public sealed class ObscuredString : IEquatable<ObscuredString>
	{
		readonly string value;
		ObscuredString(string value) { this.value = value; }
		public string GetEncrypted() { return value; }
		public static implicit operator ObscuredString(string value) { return value == null ? null : new ObscuredString(value); }
		public static implicit operator string(ObscuredString value) { return (object)value == null ? null : value.value; }
		public static bool operator ==(ObscuredString a, ObscuredString b) { return (string)a == (string)b; }
		public static bool operator !=(ObscuredString a, ObscuredString b) { return !(a == b); }
		public bool Equals(ObscuredString other) { return this == other; }
		public override bool Equals(object obj) { return obj is ObscuredString && Equals((ObscuredString)obj); }
		/// <summary>The same for the same text in every run (a seed is taken from it).</summary>
		public override int GetHashCode()
		{
			int hash = 5381;
			foreach (var c in value) hash = unchecked(hash * 33 + c);
			return hash;
		}
		public override string ToString() { return value; }
	}
}
