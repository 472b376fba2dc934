/*
 * Builds file paths under the app's persistent data folder; Save makes sure a "datas" subfolder
 * exists and returns the .bin path inside it.
 */
using UnityEngine;
using System.IO;

namespace JALRERA.Utility
{
	public static class DataPath
	{
		public static string BaseDirectory()
		{
			string path = Application.persistentDataPath;

			return path;
		}

		public static string Save(string dataName)
		{
			const string subfolderName = "datas";
			// Does nothing if the folder already exists.
			Directory.CreateDirectory(string.Format("{0}/{1}", BaseDirectory(), subfolderName));
			string path = string.Format("{0}/{1}/{2}.bin", BaseDirectory(), subfolderName, dataName);
			return path;
		}
	}
}
