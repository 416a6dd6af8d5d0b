/*
 * Reading goes through get, which hands the value to convert and returns the fallback whenever the
 * lookup or the conversion fails. Writing goes through the two encode methods: the public one
 * writes the key, and the private one turns the value into JSON text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace pot
{
	/// <summary>
	/// Reads one value of a parsed JSON object, falling back when the key is missing, null or of
	/// another kind, and writes one as "key":value.
	/// </summary>
	public static class JsonValue
	{
		// Dates travel as "yyyy-MM-dd HH:mm:ss".
		const string DATE_FORMAT = "yyyy-MM-dd HH:mm:ss";

		public static T get<T>(Dictionary<string, object> json, string key, T fallback)
		{
			object value;
			if (json == null || !json.TryGetValue(key, out value) || value == null)
			{
				return fallback;
			}
			try
			{
				return (T)convert(value, typeof(T));
			}
			catch (Exception e)
			{
				// Only these four conversion failures fall back. Any other exception still
				// propagates.
				if (e is FormatException || e is InvalidCastException || e is OverflowException || e is ArgumentException)
				{
					return fallback;
				}
				throw;
			}
		}

		static object convert(object value, Type type)
		{
			// A value that is already of the type, such as a string read as string, returns
			// unchanged.
			if (type.IsInstanceOfType(value))
			{
				return value;
			}
			// Enums come as their number or their name.
			if (type.IsEnum)
			{
				if (value is string)
				{
					return Enum.Parse(type, (string)value, true);
				}
				// A number, such as 3 parsed as a long, becomes the enum value 3 even when no
				// member is named so.
				return Enum.ToObject(type, Convert.ToInt64(value, CultureInfo.InvariantCulture));
			}
			if (type == typeof(DateTime))
			{
				// A value that is not a string throws InvalidCastException, and another format
				// throws FormatException, so get returns the fallback for both.
				return DateTime.ParseExact((string)value, DATE_FORMAT, CultureInfo.InvariantCulture);
			}
			// Converts between number types, such as a long 12 to int 12. A long beyond int's
			// range throws OverflowException.
			return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}

		public static string encode(string key, object value)
		{
			return string.Format("\"{0}\":{1}", key, encode(value));
		}

		static string encode(object value)
		{
			if (value == null)
			{
				return "null";
			}
			if (value is string)
			{
				StringBuilder sb = new StringBuilder("\"");
				foreach (char c in (string)value)
				{
					switch (c)
					{
					case '"': sb.Append("\\\""); break;
					case '\\': sb.Append("\\\\"); break;
					case '\n': sb.Append("\\n"); break;
					case '\r': sb.Append("\\r"); break;
					case '\t': sb.Append("\\t"); break;
					default:
						if (c < ' ')
						{
							sb.AppendFormat("\\u{0:x4}", (int)c);
						}
						else
						{
							sb.Append(c);
						}
						break;
					}
				}
				return sb.Append('"').ToString();
			}
			if (value is bool)
			{
				return (bool)value ? "true" : "false";
			}
			if (value is DateTime)
			{
				// A date goes as a quoted string in DATE_FORMAT, which is the form convert parses
				// back.
				return encode(((DateTime)value).ToString(DATE_FORMAT, CultureInfo.InvariantCulture));
			}
			if (value is Enum)
			{
				return Convert.ToInt64(value).ToString();
			}
			return Convert.ToString(value, CultureInfo.InvariantCulture);
		}
	}
}
