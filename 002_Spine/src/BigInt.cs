/*
 * Wraps System.Numerics.BigInteger in a class whose operators and constructors each build a new
 * instance, so a shared reference such as zero keeps its value. int and long convert implicitly,
 * and double converts only explicitly, with truncation. The string constructor parses exactly what
 * ToString writes, which is how serialization round-trips.
 */
using System;
using System.Globalization;
using System.Numerics;
using System.Runtime.Serialization;

/// <summary>
/// Immutable arbitrary-size integer for money and stats; division truncates. Saved by BinaryFormatter as its digits.
/// </summary>
[Serializable]
public class BigInt : IComparable<BigInt>, ISerializable
{
	public static readonly BigInt zero = new BigInt(0);

	private BigInteger v;

	private BigInt() { }
	private BigInt(BigInteger _v) { v = _v; }
	public BigInt(int _v) { v = _v; }
	public BigInt(long _v) { v = _v; }
	/// <summary>
	/// Truncates toward zero, so 2.9 gives 2 and -2.9 gives -2; BigInteger throws OverflowException
	/// for NaN or infinity.
	/// </summary>
	public BigInt(double _v) { v = new BigInteger(Math.Truncate(_v)); }
	/// <summary>
	/// After trimming, only an optional leading sign and digits are accepted; group separators,
	/// decimals or exponents throw FormatException.
	/// </summary>
	public BigInt(string _s) { v = BigInteger.Parse(_s.Trim(), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture); }

	protected BigInt(SerializationInfo _info, StreamingContext _c) : this(_info.GetString("digits")) { }
	public void GetObjectData(SerializationInfo _info, StreamingContext _c) { _info.AddValue("digits", ToString()); }

	public static implicit operator BigInt(int _v) { return new BigInt(_v); }
	public static implicit operator BigInt(long _v) { return new BigInt(_v); }
	public static explicit operator BigInt(double _v) { return new BigInt(_v); }

	public static BigInt operator +(BigInt a, BigInt b) { return new BigInt(a.v + b.v); }
	public static BigInt operator -(BigInt a, BigInt b) { return new BigInt(a.v - b.v); }
	public static BigInt operator *(BigInt a, BigInt b) { return new BigInt(a.v * b.v); }
	/// <summary>
	/// Rounds toward zero, so -7 / 2 is -3; a zero divisor throws DivideByZeroException.
	/// </summary>
	public static BigInt operator /(BigInt a, BigInt b) { return new BigInt(BigInteger.Divide(a.v, b.v)); }
	public static BigInt operator -(BigInt a) { return new BigInt(-a.v); }

	/// <summary>
	/// Unlike ==, these comparisons and CompareTo read both operands' values, so neither operand
	/// may be null.
	/// </summary>
	public static bool operator <(BigInt a, BigInt b) { return a.v < b.v; }
	public static bool operator >(BigInt a, BigInt b) { return a.v > b.v; }
	public static bool operator <=(BigInt a, BigInt b) { return a.v <= b.v; }
	public static bool operator >=(BigInt a, BigInt b) { return a.v >= b.v; }
	/// <summary>
	/// Two nulls are equal and one null is unequal; otherwise the values are compared.
	/// </summary>
	public static bool operator ==(BigInt a, BigInt b) { return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b); }
	public static bool operator !=(BigInt a, BigInt b) { return !(a == b); }

	public override bool Equals(object _o) { BigInt b = _o as BigInt; return !ReferenceEquals(b, null) && v == b.v; }
	public override int GetHashCode() { return v.GetHashCode(); }
	public int CompareTo(BigInt _o) { return v.CompareTo(_o.v); }

	/// <summary>Plain decimal digits, read back by new BigInt(string).</summary>
	public override string ToString() { return v.ToString(CultureInfo.InvariantCulture); }

	/// <summary>Below 1000 the digits; above, three digits and a unit: 1234 is "1.23K", then M, B, T, aa, ab, ... each 1000 times more.</summary>
	public string ToGameDisplay()
	{
		string d = BigInteger.Abs(v).ToString(CultureInfo.InvariantCulture);
		if (d.Length <= 3) return ToString();
		// u counts the groups of three digits after the lead: 12345 has length 5, so u is 1 and
		// lead is 2, giving "12.3K". Digits are cut, not rounded, so 1999 shows "1.99K".
		int u = (d.Length - 1) / 3, lead = d.Length - u * 3;
		// Past T the unit is two letters: u 5 is "aa" and u 31 is "ba".
		string unit = u <= 4 ? "KMBT".Substring(u - 1, 1) : "" + (char)('a' + (u - 5) / 26) + (char)('a' + (u - 5) % 26);
		return (v.Sign < 0 ? "-" : "") + d.Substring(0, lead) + (lead < 3 ? "." + d.Substring(lead, 3 - lead) : "") + unit;
	}
}
