namespace Ixberex
{
	/// <summary>
	/// Arbitrary-size integer (a reference type) for currency totals, written as decimal digits.
	/// In arithmetic and comparisons a null counts as 0.
	/// </summary>
	public class BigInteger
	{
		private readonly System.Numerics.BigInteger m_Value;

		/// <summary>
		/// Decimal digits; anything that does not parse gives 0.
		/// </summary>
		public BigInteger(string value)
		{
			System.Numerics.BigInteger.TryParse(value, out m_Value);
		}

		private BigInteger(System.Numerics.BigInteger value)
		{
			m_Value = value;
		}

		private static System.Numerics.BigInteger Of(BigInteger a)
		{
			return a == null ? System.Numerics.BigInteger.Zero : a.m_Value;
		}

		#region Operators
		public static implicit operator BigInteger(int value)
		{
			return new BigInteger(value);
		}

		public static BigInteger operator +(BigInteger a, BigInteger b)
		{
			return new BigInteger(Of(a) + Of(b));
		}

		public static bool operator <(BigInteger a, BigInteger b)
		{
			return Of(a) < Of(b);
		}

		public static bool operator >(BigInteger a, BigInteger b)
		{
			return Of(a) > Of(b);
		}

		public static bool operator <=(BigInteger a, BigInteger b)
		{
			return Of(a) <= Of(b);
		}

		public static bool operator >=(BigInteger a, BigInteger b)
		{
			return Of(a) >= Of(b);
		}
		#endregion

		public override string ToString()
		{
			return m_Value.ToString();
		}
	}
}
