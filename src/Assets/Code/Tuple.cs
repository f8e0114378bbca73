/*
 * A mutable pair compared by value, used for coordinates and as dictionary keys.
 */
using System;

public class Tuple<X, Y> : IEquatable<Tuple<X, Y>>
{
	public X x;

	public Y y;

	public Tuple(X x, Y y)
	{
		this.x = x;
		this.y = y;
	}

	public bool Equals(Tuple<X, Y> that)
	{
		return this.x.Equals(that.x) && this.y.Equals(that.y);
	}

	public override bool Equals(object that)
	{
		return this.Equals(that as Tuple<X, Y>);
	}

	/// <summary>
	/// An int's hash is its own value, so the pair (2, 3) hashes to 3*2/2+3 = 6.
	/// </summary>
	public override int GetHashCode()
	{
		int xHash = this.x.GetHashCode();
		int yHash = this.y.GetHashCode();
		return (1 + xHash) * xHash / 2 + yHash;
	}
}
