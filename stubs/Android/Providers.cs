// Stand-in for Android.Database and Android.Provider: cursors, the media store and the contacts the app reaches.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Database;
using Android.Provider;

namespace Android.Database
{
	public interface ICursor : IDisposable
	{
		int Count { get; }
		bool MoveToFirst();
		int GetColumnIndex(string columnName);
		string GetString(int columnIndex);
		int GetInt(int columnIndex);
		void Close();
	}

	// A cursor over rows held in memory.
	internal class MatrixCursor : Java.Lang.Object, ICursor
	{
		private readonly string[] columns;
		private readonly List<object[]> rows;
		private int position = -1;

		public MatrixCursor(string[] columns, IEnumerable<object[]> rows)
		{
			this.columns = columns;
			this.rows = rows.ToList();
		}

		public int Count { get { return rows.Count; } }

		public bool MoveToFirst()
		{
			position = 0;
			return rows.Count > 0;
		}

		public int GetColumnIndex(string columnName)
		{
			return Array.IndexOf(columns, columnName);
		}

		public string GetString(int columnIndex)
		{
			return rows[position][columnIndex]?.ToString();
		}

		public int GetInt(int columnIndex)
		{
			return Convert.ToInt32(rows[position][columnIndex]);
		}

		public void Close()
		{
		}
	}
}

namespace Android.Database.Sqlite
{
	// The app only imports this namespace.
	internal class Placeholder
	{
	}
}

namespace Android.Provider
{
	public static class MediaStore
	{
		public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE";
		public const string ExtraOutput = "output";

		public static class Images
		{
			public static class Media
			{
				public static readonly Android.Net.Uri ExternalContentUri = Android.Net.Uri.Parse("content://media/external/images/media");
				public static readonly Android.Net.Uri InternalContentUri = Android.Net.Uri.Parse("content://media/internal/images/media");

				public static class InterfaceConsts
				{
					public const string Id = "_id";
					public const string DateAdded = "date_added";
				}
			}
		}

		public static class ImageColumns
		{
			public const string Data = "_data";
		}
	}

	public static class ContactsContract
	{
		public static class Contacts
		{
			public static readonly Android.Net.Uri ContentUri = Android.Net.Uri.Parse("content://com.android.contacts/contacts");
		}

		public static class CommonDataKinds
		{
			// The phone rows: one for each contact's number.
			public static class Phone
			{
				public static readonly Android.Net.Uri ContentUri = Android.Net.Uri.Parse("content://com.android.contacts/data/phones");
				public const string Number = "data1";

				public static class InterfaceConsts
				{
					public const string DisplayName = "display_name";
					public const string LookupKey = "lookup";
				}
			}
		}
	}
}

namespace Android.Host
{
	// The media store: each inserted image gets a row with a new .jpg path on the phone's external storage.
	internal class MediaStoreProvider : ContentProvider
	{
		private readonly string storage;
		private readonly List<object[]> rows = new List<object[]>();

		public MediaStoreProvider(string storage)
		{
			this.storage = storage;
		}

		public override Android.Net.Uri Insert(Android.Net.Uri uri, ContentValues values)
		{
			int id = rows.Count + 1;
			long added = DateTimeOffset.Now.ToUnixTimeMilliseconds();
			rows.Add(new object[] { id, Path.Combine(storage, "DCIM", "Camera", added + "_" + id + ".jpg"), added / 1000 + id });
			return Android.Net.Uri.Parse(uri + "/" + id);
		}

		public override ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
		{
			string[] columns = { MediaStore.Images.Media.InterfaceConsts.Id, MediaStore.ImageColumns.Data, MediaStore.Images.Media.InterfaceConsts.DateAdded };
			IEnumerable<object[]> found = int.TryParse(uri.LastPathSegment, out int id) ? rows.Where(r => (int)r[0] == id) : rows;
			// The selection and its arguments are ignored. A sort is applied only when the order
			// ends in " DESC": "date_added DESC" orders by the third column, newest first. Any
			// other order leaves rows as inserted.
			if (sortOrder != null && sortOrder.EndsWith(" DESC"))
				found = found.OrderByDescending(r => r[Array.IndexOf(columns, sortOrder.Split(' ')[0])]);
			// A null projection throws here, where Android gives all columns.
			return new MatrixCursor(projection, found.Select(r => projection.Select(p => r[Array.IndexOf(columns, p)]).ToArray()));
		}

		public string PathOf(Android.Net.Uri uri)
		{
			return (string)rows.First(r => (int)r[0] == int.Parse(uri.LastPathSegment))[1];
		}
	}
}

namespace Android.Host
{
	// The phone's contacts, kept in the device's data folder; each has a lookup key and a phone number.
	internal class ContactsProvider : ContentProvider
	{
		private static readonly string[] columns = { "_id", "lookup", "display_name", "data1" };
		private readonly string file;

		public ContactsProvider(string file)
		{
			this.file = file;
		}

		private List<object[]> Rows()
		{
			return File.Exists(file)
				? XElement.Load(file).Elements("contact").Select(c => columns.Select(k => (object)(string)c.Attribute(k)).ToArray()).ToList()
				: new List<object[]>();
		}

		public Android.Net.Uri Add(string name, string number)
		{
			List<object[]> rows = Rows();
			string id = (rows.Count + 1).ToString(), key = "0r" + id + "-" + Convert.ToHexString(System.Text.Encoding.UTF8.GetBytes(name));
			rows.Add(new object[] { id, key, name, number });
			new XElement("contacts", rows.Select(r => new XElement("contact", columns.Select((k, i) => new XAttribute(k, r[i]))))).Save(file);
			return Android.Net.Uri.Parse("content://com.android.contacts/contacts/lookup/" + key + "/" + id);
		}

		public override Android.Net.Uri Insert(Android.Net.Uri uri, ContentValues values)
		{
			// Inserting throws here, though Android's contacts provider accepts new rows.
			throw new NotSupportedException();
		}

		// Rows, with a selection of the form "column = ?".
		public override ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
		{
			IEnumerable<object[]> rows = Rows();
			// Only one "column = ?" test is understood, compared as text with the first argument,
			// and sortOrder is ignored. Android takes any SQL where clause and order.
			if (selection != null)
			{
				int column = Array.IndexOf(columns, selection.Split('=')[0].Trim());
				rows = rows.Where(r => (string)r[column] == selectionArgs[0]);
			}
			projection = projection ?? columns;
			return new MatrixCursor(projection, rows.Select(r => projection.Select(p => r[Array.IndexOf(columns, p)]).ToArray()));
		}
	}
}
