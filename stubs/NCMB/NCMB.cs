// Stand-in for the NCMB mobile backend's Unity SDK datastore: NCMBObject.SaveAsync and
// NCMBQuery.WhereEqualTo/FindAsync. Records are kept for real, one file a record in a folder a
// class, under the folder named by NCMB_DATASTORE_PATH (default: the local app-data folder's
// ncmb-datastore), so a backup from one device restores on another. A folder that can't be reached
// fails as a lost connection does (a WebException inside the NCMBException).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization.Formatters.Binary;

namespace NCMB
{
	public delegate void NCMBCallback(NCMBException error);
	public delegate void NCMBQueryCallback<T>(List<T> objects, NCMBException error);

	public class NCMBException : Exception
	{
		public NCMBException(Exception inner) : base(inner.Message, inner) { }
	}

	/// <summary>The datastore's folder and its requests (not an SDK class).</summary>
	static class Datastore
	{
		/// <summary>Runs a datastore request: null when it went through, else its error.</summary>
		internal static NCMBException Run(Action request)
		{
			try { request(); return null; }
			catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
			{ return new NCMBException(new WebException(e.Message, WebExceptionStatus.ConnectFailure)); }
			catch (Exception e) { return new NCMBException(e); }
		}

		internal static string Folder(string className)
		{
			string root = Environment.GetEnvironmentVariable("NCMB_DATASTORE_PATH");
			if (string.IsNullOrEmpty(root)) root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ncmb-datastore");
			return Directory.CreateDirectory(Path.Combine(root, className)).FullName;
		}
	}

	public class NCMBObject
	{
		readonly string className;
		internal Dictionary<string, object> fields = new Dictionary<string, object>();

		public NCMBObject(string className) { this.className = className; }

		public object this[string key] { get { return fields[key]; } set { fields[key] = value; } }

		public bool ContainsKey(string key) { return fields.ContainsKey(key); }

		public void SaveAsync(NCMBCallback callback)
		{
			callback(Datastore.Run(() =>
			{
				using (FileStream file = File.Create(Path.Combine(Datastore.Folder(className), Guid.NewGuid().ToString("N"))))
					new BinaryFormatter().Serialize(file, fields);
			}));
		}
	}

	public class NCMBQuery<T> where T : NCMBObject
	{
		readonly string className;
		readonly Dictionary<string, object> where = new Dictionary<string, object>();

		public NCMBQuery(string className) { this.className = className; }

		public NCMBQuery<T> WhereEqualTo(string key, object value) { where[key] = value; return this; }

		public void FindAsync(NCMBQueryCallback<T> callback)
		{
			List<T> found = new List<T>();
			NCMBException error = Datastore.Run(() =>
			{
				foreach (string path in Directory.GetFiles(Datastore.Folder(className)))
				{
					NCMBObject record = new NCMBObject(className);
					using (FileStream file = File.OpenRead(path)) record.fields = (Dictionary<string, object>)new BinaryFormatter().Deserialize(file);
					if (where.All(w => record.fields.ContainsKey(w.Key) && Equals(record.fields[w.Key], w.Value))) found.Add((T)record);
				}
			});
			callback(found, error);
		}
	}
}
