/*
 * Wraps an int for save data: it converts implicitly to and from int, and the nested converter
 * writes it as a bare JSON number and reads that number back.
 */
using System;
using Newtonsoft.Json;

namespace Ixberex
{
	/// <summary>
	/// An int field of the save data; saved and loaded as its plain number.
	/// </summary>
	[JsonConverter(typeof(EInt.Converter))]
	public struct EInt
	{
		private int m_Value;

		public static implicit operator EInt(int value)
		{
			EInt e;
			e.m_Value = value;
			return e;
		}

		public static implicit operator int(EInt value)
		{
			return value.m_Value;
		}

		public override string ToString()
		{
			return m_Value.ToString();
		}

		internal class Converter : JsonConverter<EInt>
		{
			public override void WriteJson(JsonWriter writer, EInt value, JsonSerializer serializer)
			{
				writer.WriteValue(value.m_Value);
			}

			public override EInt ReadJson(JsonReader reader, Type objectType, EInt existingValue, bool hasExistingValue, JsonSerializer serializer)
			{
				// A JSON null reads as 0, and Convert.ToInt32 narrows the long that Json.NET
				// yields for integer tokens.
				return reader.Value == null ? 0 : Convert.ToInt32(reader.Value);
			}
		}
	}
}
