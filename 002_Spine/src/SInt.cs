/*
 * An int turns into SInt implicitly, getting the int back needs a cast, and arithmetic and
 * comparisons work on value.
 */
using System;

/// <summary>
/// Int holder for the jewel count and star counts.
/// </summary>
[Serializable]
public struct SInt
{
	public int value;

	public SInt(int _value) { value = _value; }

	public static implicit operator SInt(int _v) { return new SInt(_v); }
	public static explicit operator int(SInt _s) { return _s.value; }

	/// <summary>
	/// Sums and differences wrap on overflow in the default unchecked context, e.g. int.MaxValue +
	/// 1 gives int.MinValue.
	/// </summary>
	public static SInt operator +(SInt a, SInt b) { return new SInt(a.value + b.value); }
	public static SInt operator -(SInt a, SInt b) { return new SInt(a.value - b.value); }
	public static bool operator <(SInt a, SInt b) { return a.value < b.value; }
	public static bool operator >(SInt a, SInt b) { return a.value > b.value; }
	public static bool operator <=(SInt a, SInt b) { return a.value <= b.value; }
	public static bool operator >=(SInt a, SInt b) { return a.value >= b.value; }

	public override string ToString() { return value.ToString(); }
}
