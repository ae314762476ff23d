// Stand-in for Android's Java bindings (Java.Lang, Java.IO) and Android.Runtime: what the app calls.
using System;

namespace Java.Lang
{
	// Base of every object handed over to "Java": views, adapters, system services.
	public class Object : IDisposable
	{
		internal object Value;

		public static implicit operator Object(int value)
		{
			return new Object { Value = value };
		}

		/// <summary>
		/// Releases nothing here; Xamarin's Dispose frees the Java peer.
		/// </summary>
		public virtual void Dispose()
		{
		}
	}
}

namespace Java.IO
{
	// Java's IOException, which Android's Geocoder throws with no network or service (this phone's always answers).
	public class IOException : Exception
	{
	}
}

namespace Android.Runtime
{
	// Names the app's Resource class, as Xamarin's designer file does.
	[AttributeUsage(AttributeTargets.Assembly)]
	public class ResourceDesignerAttribute : Attribute
	{
		public ResourceDesignerAttribute(string fullName)
		{
			FullName = fullName;
		}

		public string FullName { get; private set; }
		public bool IsApplication { get; set; }
	}

	[AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
	public class GeneratedEnumAttribute : Attribute
	{
	}
}
