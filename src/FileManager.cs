/*
 * Saves and loads GameStats as XML in GameStats.xml under Application.persistentDataPath, through
 * one lazily created shared instance and its serializer. InserToFile replaces the whole file on
 * every call, and fetchStats reads it back.
 */
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

namespace Assets.Scripts
{
	/// <summary>
	/// Keeps the saved GameStats in one file under Application.persistentDataPath.
	/// </summary>
	public class FileManager
	{
		private static FileManager instance;
		private XmlSerializer serializer = new XmlSerializer (typeof(GameStats));

		public static FileManager getInstance ()
		{
			if (instance == null) {
				instance = new FileManager ();
			}
			return instance;
		}

		private string FilePath ()
		{
			return Path.Combine (Application.persistentDataPath, "GameStats.xml");
		}

		public void InserToFile (GameStats stats)
		{
			// The folder is created first because File.Create fails when the directory is missing.
			Directory.CreateDirectory (Application.persistentDataPath);
			using (FileStream file = File.Create (FilePath ())) {
				serializer.Serialize (file, stats);
			}
		}

		// Null when nothing has been saved yet.
		public GameStats fetchStats ()
		{
			if (!File.Exists (FilePath ())) {
				return null;
			}
			using (FileStream file = File.OpenRead (FilePath ())) {
				return (GameStats)serializer.Deserialize (file);
			}
		}
	}
}
