/*
 * Checks Calrivio.Zip.Extract, which unpacks an archive into a folder, in both its direct form and
 * its coroutine form. Each test writes a fresh archive into its own temporary folder and unpacks
 * it into a storage folder inside. One shared helper then checks every file's text. The tests also
 * cover an entry whose path leaves the folder, an entry whose header holds a zeroed timestamp, and
 * a file on disk that is newer than its entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using Xunit;

// The contents install at start-up: ui_root unpacks the downloaded archive with Calrivio.Zip.
public class ZipTests : IDisposable
{
	// Master data files run to hundreds of kilobytes.
	static readonly string deflatedText = string.Join(",", System.Linq.Enumerable.Range(0, 40000));

	/// <summary>
	/// xUnit makes a new instance for each test, so each test gets its own folder, and Dispose
	/// deletes it.
	/// </summary>
	readonly string dir = Path.Combine(Path.GetTempPath(), "pot-zip-" + Guid.NewGuid().ToString("N"));

	public ZipTests()
	{
		Directory.CreateDirectory(dir);
	}

	public void Dispose()
	{
		Directory.Delete(dir, true);
	}

	// A deflated entry, a stored entry, a folder and an entry in it, and any extra entries given.
	string writeZip(params string[] extra)
	{
		string path = Path.Combine(dir, "contents.zip");
		using (ZipArchive zip = ZipFile.Open(path, ZipArchiveMode.Create))
		{
			add(zip, "deflated.json", deflatedText, CompressionLevel.Optimal);
			add(zip, "stored.txt", "stored text", CompressionLevel.NoCompression);
			// The folder entry holds no data, but it counts as one of the four entries that the
			// coroutine reports.
			zip.CreateEntry("data/");
			add(zip, "data/unit.json", "{\"id\":101}", CompressionLevel.Optimal);
			foreach (string name in extra)
			{
				add(zip, name, "outside", CompressionLevel.Optimal);
			}
		}
		return path;
	}

	static void add(ZipArchive zip, string name, string text, CompressionLevel level)
	{
		// No byte-order mark is written, so the entry holds only the text.
		using (StreamWriter w = new StreamWriter(zip.CreateEntry(name, level).Open(), new UTF8Encoding(false)))
		{
			w.Write(text);
		}
	}

	void assertUnpacked(string to)
	{
		Assert.Equal(deflatedText, File.ReadAllText(Path.Combine(to, "deflated.json")));
		Assert.Equal("stored text", File.ReadAllText(Path.Combine(to, "stored.txt")));
		Assert.Equal("{\"id\":101}", File.ReadAllText(Path.Combine(to, "data/unit.json")));
	}

	[Fact]
	public void ExtractUnpacksEveryEntryIntoTheFolder()
	{
		string to = Path.Combine(dir, "storage");
		Assert.True(Calrivio.Zip.Extract(writeZip(), to));
		assertUnpacked(to);
	}

	[Fact]
	public void ExtractCoroutineReportsStartEachEntryAndEnd()
	{
		string zip = writeZip();
		string to = Path.Combine(dir, "storage");
		List<string> calls = new List<string>();
		// Entry steps (status 2) show the entry name, and the start and end steps show only the
		// archive's file name.
		IEnumerator run = Calrivio.Zip.Extract(zip, to, (status, path, num, max) => calls.Add(string.Format("{0} {1} {2}/{3}", status, status == 2 ? path : Path.GetFileName(path), num, max)));
		while (run.MoveNext())
		{
		}
		assertUnpacked(to);
		// The start and end steps report 0/4 and 4/4. Each entry step reports how many entries
		// came before it, so the folder entry is third at 2/4.
		Assert.Equal(new[] {
			"1 contents.zip 0/4",
			"2 deflated.json 0/4",
			"2 stored.txt 1/4",
			"2 data/ 2/4",
			"2 data/unit.json 3/4",
			"3 contents.zip 4/4",
		}, calls);
	}

	[Fact]
	public void ExtractSkipsAnEntryThatLeavesTheFolder()
	{
		string to = Path.Combine(dir, "storage");
		// Unpacked into dir/storage, this entry would land at dir/outside.txt.
		Assert.True(Calrivio.Zip.Extract(writeZip("../outside.txt"), to));
		Assert.False(File.Exists(Path.Combine(dir, "outside.txt")));
		assertUnpacked(to);
	}

	[Fact]
	public void ExtractTakesAnEntryWithAZeroedDateAndSixtyTwoSeconds()
	{
		string zip = writeZip();
		using (FileStream f = File.OpenWrite(zip))
		{
			// The first local header's time (seconds field 31) and date (0).
			f.Position = 10;
			// File.OpenWrite does not truncate, so only these four bytes change and the rest of
			// the archive stays.
			f.Write(new byte[] { 0x1f, 0, 0, 0 }, 0, 4);
		}
		string to = Path.Combine(dir, "storage");
		Assert.True(Calrivio.Zip.Extract(zip, to));
		assertUnpacked(to);
	}

	[Fact]
	public void ExtractKeepsAFileNewerThanItsEntry()
	{
		string to = Path.Combine(dir, "storage");
		string zip = writeZip();
		Directory.CreateDirectory(to);
		string kept = Path.Combine(to, "stored.txt");
		File.WriteAllText(kept, "newer");
		// A date a day ahead is newer than the entry's, so the file is left as it is.
		File.SetLastWriteTime(kept, DateTime.Now.AddDays(1));
		Calrivio.Zip.Extract(zip, to);
		Assert.Equal("newer", File.ReadAllText(kept));
		// Ten years back is older than the entry, so the second extract overwrites the file.
		File.SetLastWriteTime(kept, DateTime.Now.AddYears(-10));
		Calrivio.Zip.Extract(zip, to);
		Assert.Equal("stored text", File.ReadAllText(kept));
	}
}
