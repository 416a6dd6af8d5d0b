/*
 * Checks JsonValue's typed reads against one parsed object and its encoding of single key/value
 * pairs. A read returns the value converted to the type of the given default, or that default when
 * the key is missing, null, not convertible, or the whole object is null. An encoded pair parsed
 * back gives the same value as the original text.
 */
using System;
using System.Collections.Generic;
using pot;
using Xunit;

// JsonValue reads every field of the data classes: a missing, null or unreadable value falls back.
public class JsonValueTests
{
	/// <summary>
	/// Parsed once and shared by every test. The fields are chosen to cover an int, a number beyond
	/// int range, a fraction, a string, null, an enum by number and by name, a date, and a number
	/// written as a string.
	/// </summary>
	static readonly Dictionary<string, object> json = (Dictionary<string, object>)MiniJSON.Json.Deserialize(
		"{\"rank\":12,\"name\":\"doll\",\"big\":8000000000,\"rate\":0.5,\"text\":\"x\",\"none\":null," +
		"\"attribute\":2,\"achievement\":\"ACHEVEMENT_ALL\",\"date\":\"2026-12-14 10:20:30\",\"count\":\"7\"}");

	[Fact]
	public void ReadsValuesOfTheAskedType()
	{
		Assert.Equal(12, JsonValue.get<int>(json, "rank", 0));
		Assert.Equal("doll", JsonValue.get(json, "name", ""));
		Assert.Equal(8000000000L, JsonValue.get<long>(json, "big", 0));
		Assert.Equal(0.5f, JsonValue.get<float>(json, "rate", 0));
		// "count" is stored as the string "7", yet it reads as the int 7.
		Assert.Equal(7, JsonValue.get<int>(json, "count", 0));
		Assert.Equal(new DateTime(2026, 12, 14, 10, 20, 30), JsonValue.get(json, "date", DateTime.MinValue));
	}

	[Fact]
	public void ReadsEnumsByNumberOrName()
	{
		Assert.Equal(CharaAttributeKind.Water, JsonValue.get(json, "attribute", CharaAttributeKind._none_));
		Assert.Equal(EAchievement.ACHEVEMENT_ALL, JsonValue.get(json, "achievement", EAchievement._none_));
	}

	[Fact]
	public void FallsBackOnAMissingNullOrUnreadableValue()
	{
		Assert.Equal(3, JsonValue.get(json, "missing", 3));
		Assert.Equal("keep", JsonValue.get(json, "none", "keep"));
		Assert.Equal(5, JsonValue.get(json, "text", 5));
		// 8000000000 does not fit an int, so the int read falls back to 9, while the long read
		// above succeeds.
		Assert.Equal(9, JsonValue.get(json, "big", 9));
		Assert.Equal(DateTime.MinValue, JsonValue.get(json, "name", DateTime.MinValue));
		Assert.Equal(4, JsonValue.get(null, "rank", 4));
	}

	[Fact]
	public void EncodesAsKeyAndJsonValue()
	{
		Assert.Equal("\"name\":\"a \\\"b\\\"\\n\"", JsonValue.encode("name", "a \"b\"\n"));
		Assert.Equal("\"rate\":0.5", JsonValue.encode("rate", 0.5f));
		Assert.Equal("\"on\":true", JsonValue.encode("on", true));
		Assert.Equal("\"kind\":2", JsonValue.encode("kind", CharaAttributeKind.Water));
		Assert.Equal("\"at\":\"2026-12-14 10:20:30\"", JsonValue.encode("at", new DateTime(2026, 12, 14, 10, 20, 30)));
		// The round trip must give back the same parsed value for 12 as the original text did.
		Assert.Equal(json["rank"], ((Dictionary<string, object>)MiniJSON.Json.Deserialize("{" + JsonValue.encode("rank", 12) + "}"))["rank"]);
	}
}
