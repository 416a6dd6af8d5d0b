using UnityEngine;
using System;
using System.IO;

/// <summary>
/// Log channels: console (what Logger.Log writes), api and battle. Each writes to a file of its own
/// under the persistent data path and, while enableConsole is on, to the console.
/// </summary>
public class Logger
{
	public static readonly Logger console = new Logger("console");
	public static readonly Logger api = new Logger("api");
	public static readonly Logger battle = new Logger("battle");

	public bool enableConsole = true;
	private string name;

	private Logger(string name)
	{
		this.name = name;
	}

	public string path
	{
		get
		{
			string dir = Path.Combine(Application.persistentDataPath, "log");
			Directory.CreateDirectory(dir);
			return Path.Combine(dir, name + ".log");
		}
	}

	public void log(string format, params object[] args)
	{
		write("", format, args);
	}

	// A value other than text, as its text.
	public void log(object message)
	{
		log("{0}", message);
	}

	public void warning(string format, params object[] args)
	{
		write("warning: ", format, args);
	}

	void write(string level, string format, params object[] args)
	{
		// A message without arguments is written as it is, braces included.
		string message = args.Length == 0 ? format : string.Format(format, args);
		File.AppendAllText(path, string.Format("{0:yyyy-MM-dd HH:mm:ss} {1}{2}\n", DateTime.Now, level, message));
		if (enableConsole)
		{
			Debug.Log(string.Format("[{0}] {1}{2}", name, level, message));
		}
	}

	public static void Log(string format, params object[] args)
	{
		console.log(format, args);
	}

	// A value of any kind, as its text.
	public static void Log(object message)
	{
		console.log("{0}", message);
	}

	public static void LogWarning(string format, params object[] args)
	{
		console.warning(format, args);
	}

	public static void LogError(string format, params object[] args)
	{
		console.write("error: ", format, args);
	}

	public static void clearAllLogFiles()
	{
		foreach (Logger channel in new Logger[] { console, api, battle })
		{
			File.Delete(channel.path);
		}
	}
}
