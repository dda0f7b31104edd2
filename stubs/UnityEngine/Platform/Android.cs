// Stand-in for Unity's Android Java bridge (AndroidJavaObject, AndroidJavaClass, AndroidJNIHelper): this program never runs on Android, and, as off-device in Unity, using the bridge throws.
using System;

namespace UnityEngine
{
	public partial class AndroidJavaObject : IDisposable
	{
		internal const string NotOnAndroid = "The Android Java bridge is available on Android only.";

		protected AndroidJavaObject() { }

		public T Call<T>(string methodName, params object[] args)
		{
			throw new InvalidOperationException(NotOnAndroid);
		}

		public void Dispose() { }
	}

	public partial class AndroidJavaClass : AndroidJavaObject
	{
		/// <summary>Off Android there is no Java VM to find the class in.</summary>
		public AndroidJavaClass(string className)
		{
			throw new InvalidOperationException(NotOnAndroid + " (class " + className + ")");
		}

		public void CallStatic(string methodName, params object[] args)
		{
			throw new InvalidOperationException(NotOnAndroid);
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			throw new InvalidOperationException(NotOnAndroid);
		}

		public T GetStatic<T>(string fieldName)
		{
			throw new InvalidOperationException(NotOnAndroid);
		}
	}

	/// <summary>The app's Android package version is asked for on Android only; off-device there is none.</summary>
	public static partial class AndroidJNIHelper
	{
		public static int GetVersionCode()
		{
			throw new InvalidOperationException(AndroidJavaObject.NotOnAndroid);
		}

		public static string GetVersionName()
		{
			throw new InvalidOperationException(AndroidJavaObject.NotOnAndroid);
		}
	}
}
