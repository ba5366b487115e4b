// Stand-in for the CodeStage AntiCheat plug-in's obscured types: plain value wrappers with the
// conversions the game uses. They are written to JSON as their plain value (through a
// TypeConverter), and ObscuredString hashes the same way from run to run.
using System;
using System.ComponentModel;
using System.Globalization;
using BitOperations = System.Numerics.BitOperations;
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
			if (type == typeof(ObscuredBool)) return (ObscuredBool)bool.Parse(s);
			if (type == typeof(ObscuredVector2)) { var p = s.Split(','); return (ObscuredVector2)new Vector2(float.Parse(p[0], inv), float.Parse(p[1], inv)); }
			return (ObscuredString)s;
		}
		static string Text(float f) { return f.ToString("R", CultureInfo.InvariantCulture); }
		static object Plain(object v)
		{
			if (v is ObscuredInt) return (int)(ObscuredInt)v;
			if (v is ObscuredLong) return (long)(ObscuredLong)v;
			if (v is ObscuredFloat) return ((float)(ObscuredFloat)v).ToString("R", CultureInfo.InvariantCulture);
			if (v is ObscuredBool) return (bool)(ObscuredBool)v;
			return (string)(ObscuredString)v;
		}
	}

	[Serializable, TypeConverter(typeof(ObscuredConverter))]
	public struct ObscuredInt : IEquatable<ObscuredInt>, IComparable<ObscuredInt>
	{
		// The bits are turned round, so a default (never set) value reads 0 as in the plug-in.
		int hidden;
		ObscuredInt(int value) { hidden = (int)BitOperations.RotateLeft((uint)value, 13); }
		public int GetEncrypted() { return hidden; }
		public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
		public static implicit operator int(ObscuredInt value) { return (int)BitOperations.RotateRight((uint)value.hidden, 13); }
		public static implicit operator ObscuredFloat(ObscuredInt value) { return (int)value; }
		public static ObscuredInt operator ++(ObscuredInt value) { return (int)value + 1; }
		public static ObscuredInt operator --(ObscuredInt value) { return (int)value - 1; }
		public bool Equals(ObscuredInt other) { return hidden == other.hidden; }
		public int CompareTo(ObscuredInt other) { return ((int)this).CompareTo((int)other); }
		public override bool Equals(object obj) { return obj is ObscuredInt && Equals((ObscuredInt)obj); }
		public override int GetHashCode() { return ((int)this).GetHashCode(); }
		public override string ToString() { return ((int)this).ToString(); }
		public string ToString(string format) { return ((int)this).ToString(format); }
	}

	[Serializable, TypeConverter(typeof(ObscuredConverter))]
	public struct ObscuredLong : IEquatable<ObscuredLong>
	{
		long hidden;
		ObscuredLong(long value) { hidden = (long)BitOperations.RotateLeft((ulong)value, 13); }
		public long GetEncrypted() { return hidden; }
		public static implicit operator ObscuredLong(long value) { return new ObscuredLong(value); }
		public static implicit operator long(ObscuredLong value) { return (long)BitOperations.RotateRight((ulong)value.hidden, 13); }
		public bool Equals(ObscuredLong other) { return hidden == other.hidden; }
		public override bool Equals(object obj) { return obj is ObscuredLong && Equals((ObscuredLong)obj); }
		public override int GetHashCode() { return ((long)this).GetHashCode(); }
		public override string ToString() { return ((long)this).ToString(); }
	}

	[Serializable, TypeConverter(typeof(ObscuredConverter))]
	public struct ObscuredFloat : IEquatable<ObscuredFloat>
	{
		int hidden;
		ObscuredFloat(float value) { hidden = (int)BitOperations.RotateLeft((uint)BitConverter.SingleToInt32Bits(value), 13); }
		public int GetEncrypted() { return hidden; }
		public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat(value); }
		public static implicit operator float(ObscuredFloat value) { return BitConverter.Int32BitsToSingle((int)BitOperations.RotateRight((uint)value.hidden, 13)); }
		public bool Equals(ObscuredFloat other) { return hidden == other.hidden; }
		public override bool Equals(object obj) { return obj is ObscuredFloat && Equals((ObscuredFloat)obj); }
		public override int GetHashCode() { return ((float)this).GetHashCode(); }
		public override string ToString() { return ((float)this).ToString(); }
		public string ToString(string format) { return ((float)this).ToString(format); }
	}

	[Serializable, TypeConverter(typeof(ObscuredConverter))]
	public struct ObscuredBool : IEquatable<ObscuredBool>
	{
		byte hidden;
		ObscuredBool(bool value) { hidden = (byte)(value ? 215 : 181); }
		public int GetEncrypted() { return hidden; }
		public static implicit operator ObscuredBool(bool value) { return new ObscuredBool(value); }
		public static implicit operator bool(ObscuredBool value) { return value.hidden == 215; }
		public bool Equals(ObscuredBool other) { return (bool)this == (bool)other; }
		public override bool Equals(object obj) { return obj is ObscuredBool && Equals((ObscuredBool)obj); }
		public override int GetHashCode() { return ((bool)this).GetHashCode(); }
		public override string ToString() { return ((bool)this).ToString(); }
	}

	[Serializable, TypeConverter(typeof(ObscuredConverter))]
	public struct ObscuredVector2 : IEquatable<ObscuredVector2>
	{
		ObscuredFloat x, y;
		public Vector2 GetEncrypted() { return new Vector2(x.GetEncrypted(), y.GetEncrypted()); }
		public static implicit operator ObscuredVector2(Vector2 value) { return new ObscuredVector2 { x = value.x, y = value.y }; }
		public static implicit operator Vector2(ObscuredVector2 value) { return new Vector2(value.x, value.y); }
		public bool Equals(ObscuredVector2 other) { return (Vector2)this == (Vector2)other; }
		public override bool Equals(object obj) { return obj is ObscuredVector2 && Equals((ObscuredVector2)obj); }
		public override int GetHashCode() { return ((Vector2)this).GetHashCode(); }
		public override string ToString() { return ((Vector2)this).ToString(); }
	}

	[Serializable, TypeConverter(typeof(ObscuredConverter))]
	public sealed class ObscuredString : IEquatable<ObscuredString>
	{
		readonly char[] hidden;
		ObscuredString(string value) { hidden = Mask(value.ToCharArray()); }
		static char[] Mask(char[] chars) { for (int i = 0; i < chars.Length; i++) chars[i] ^= (char)(0x5A + i % 7); return chars; }
		public string GetEncrypted() { return new string(hidden); }
		public static implicit operator ObscuredString(string value) { return value == null ? null : new ObscuredString(value); }
		public static implicit operator string(ObscuredString value) { return (object)value == null ? null : new string(Mask((char[])value.hidden.Clone())); }
		public static bool operator ==(ObscuredString a, ObscuredString b) { return (string)a == (string)b; }
		public static bool operator !=(ObscuredString a, ObscuredString b) { return !(a == b); }
		public bool Equals(ObscuredString other) { return this == other; }
		public override bool Equals(object obj) { return obj is ObscuredString && Equals((ObscuredString)obj); }
		/// <summary>The same for the same text in every run (a seed is taken from it).</summary>
		public override int GetHashCode()
		{
			int hash = 5381;
			foreach (var c in (string)this) hash = unchecked(hash * 33 + c);
			return hash;
		}
		public override string ToString() { return this; }
	}
}
