/*
 * Checks how Calrivio.Parser turns whitespace-separated text into number arrays and vectors, and
 * which exception each kind of bad text raises.
 */
using System;
using UnityEngine;
using Xunit;

public class ParserTests
{
	[Fact]
	public void ParsesNumbersSeparatedByAnyWhitespace()
	{
		Assert.Equal(new[] { 1.5f, -2f, 3f }, Calrivio.Parser.ParseFloat(" 1.5\t-2\r\n\n3 "));
		Assert.Equal(new[] { 10, -20, 30 }, Calrivio.Parser.ParseInt("10  -20\n30"));
		Assert.Equal(new uint[] { 7, 4294967295 }, Calrivio.Parser.ParseUint("7 4294967295"));
		Assert.Empty(Calrivio.Parser.ParseInt(" \n\t"));
	}

	[Fact]
	public void ParsesVectorsFromTheirFirstValues()
	{
		// The third value is left over and ignored.
		Vector2 v = Calrivio.Parser.ParseVector2("3 4 5");
		Assert.Equal(3f, v.x);
		Assert.Equal(4f, v.y);
		Assert.Equal(new Vector3(5, 6, 7), Calrivio.Parser.ParseVector3("5 6 7"));
		Assert.Equal(new Vector4(7, 8, 9, 10), Calrivio.Parser.ParseVector4("7 8 9 10"));
	}

	[Fact]
	public void RejectsBadText()
	{
		Assert.Throws<FormatException>(() => Calrivio.Parser.ParseInt("1 two 3"));
		// Text with a fraction is not an int.
		Assert.Throws<FormatException>(() => Calrivio.Parser.ParseInt("1.5"));
		// A negative number overflows uint.
		Assert.Throws<OverflowException>(() => Calrivio.Parser.ParseUint("-1"));
		// A single value is one too few for a Vector2.
		Assert.Throws<IndexOutOfRangeException>(() => Calrivio.Parser.ParseVector2("1"));
	}
}
