// Stand-in for the Android runtime's Android.Runtime part that bindings use. There is no Java VM:
// the Java side is C# code in this assembly. A handle is a number naming one reference to a
// Java-side object (a string, a boxed boolean, an array, an object of a Java class), and each call
// goes to the Java class registered under its JNI name, by its "name.(signature)" id.
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Android.Runtime
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property)]
	public sealed class RegisterAttribute(string name, string? signature = null, string? connector = null) : Attribute
	{
		public string Name => name;
		public string? Signature => signature;
		// The static method that yields the delegate Java calls, "Name" or "Name:Type, Assembly".
		public string? Connector => connector;
		public bool DoNotGenerateAcw { get; set; }
	}

	public enum JniHandleOwnership { DoNotTransfer, TransferLocalRef }

	// A Java class: answers a call by id, with the Java object (null for static calls) and arguments.
	internal delegate object? JavaClass(string id, object? self, object?[] args);

	public static class JNIEnv
	{
		static readonly Dictionary<IntPtr, object> refs = new();
		static readonly ConditionalWeakTable<object, Java.Lang.Object> peers = new();
		static long last;
		internal static readonly Dictionary<string, JavaClass> Classes = new();

		internal static IntPtr NewRef(object? value)
		{
			if (value == null)
				return IntPtr.Zero;
			var handle = (IntPtr)Interlocked.Increment(ref last);
			refs[handle] = value;
			return handle;
		}

		internal static object? Deref(IntPtr handle) => handle == IntPtr.Zero ? null : refs[handle];

		internal static Java.Lang.Object? PeerOf(object java) => peers.TryGetValue(java, out var peer) ? peer : null;

		internal static void Bind(object java, Java.Lang.Object peer) => peers.AddOrUpdate(java, peer);

		// The types of a "name.(signature)" id's parameters: 'Z', 'I', or 'L' for any object or array.
		internal static List<char> ParameterTypes(string id)
		{
			var types = new List<char>();
			int i = id.IndexOf('(');
			if (i < 0)
				return types;
			for (i++; id[i] != ')'; i++) {
				char c = id[i];
				while (id[i] == '[')
					i++;
				if (id[i] == 'L')
					i = id.IndexOf(';', i);
				types.Add(c is '[' ? 'L' : c);
			}
			return types;
		}

		public static IntPtr NewString(string? text) => NewRef(text);

		public static string? GetString(IntPtr handle, JniHandleOwnership transfer)
		{
			var text = (string?)Deref(handle);
			if (transfer == JniHandleOwnership.TransferLocalRef)
				DeleteLocalRef(handle);
			return text;
		}

		public static void DeleteLocalRef(IntPtr handle) => refs.Remove(handle);

		public static IntPtr ToLocalJniHandle(Java.Lang.Object? value) => value == null ? IntPtr.Zero : NewRef(Deref(value.Handle));

		public static Array GetArray(IntPtr handle, JniHandleOwnership transfer, Type elementType)
		{
			var items = (object?[])Deref(handle)!;
			if (transfer == JniHandleOwnership.TransferLocalRef)
				DeleteLocalRef(handle);
			var result = Array.CreateInstance(elementType, items.Length);
			for (int i = 0; i < items.Length; i++)
				result.SetValue(Java.Lang.Object.GetObject(NewRef(items[i]), JniHandleOwnership.TransferLocalRef, elementType), i);
			return result;
		}
	}

	// No exception marshalling here: a managed exception goes straight up through the Java side.
	public static class JNINativeWrapper
	{
		public static Delegate CreateDelegate(Delegate dlg) => dlg;
	}

	public sealed class XAPeerMembers(string jniPeerTypeName, Type managedPeerType) : Java.Interop.JniPeerMembers(jniPeerTypeName, managedPeerType);

	// The Java side of an object that managed code made (a callable wrapper): a Java call on it
	// reaches the managed method through the handler that the method's Register attribute names.
	internal sealed class CallableWrapper(Java.Lang.Object peer)
	{
		public void Call(string id, params object?[] args)
		{
			int dot = id.IndexOf(".(");
			string name = id[..dot], signature = id[(dot + 1)..];
			var type = peer.GetType();
			var (method, register) = type.GetMethods().Concat(type.GetInterfaces().SelectMany(i => i.GetMethods()))
				.Select(m => (m, r: m.GetCustomAttribute<RegisterAttribute>(true)))
				.First(x => x.r?.Name == name && x.r.Signature == signature);
			string[] connector = register!.Connector!.Split(':', 2);
			var holder = connector.Length > 1 ? Type.GetType(connector[1], true)! : method.DeclaringType!;
			var handler = (Delegate)holder.GetMethod(connector[0], BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)!.Invoke(null, null)!;
			var types = JNIEnv.ParameterTypes(signature);
			var native = new object?[args.Length + 2];
			native[0] = IntPtr.Zero;
			native[1] = JNIEnv.NewRef(this);
			for (int i = 0; i < args.Length; i++)
				native[i + 2] = types[i] == 'L' ? JNIEnv.NewRef(args[i]) : args[i];
			try {
				handler.DynamicInvoke(native);
			} finally {
				for (int i = 1; i < native.Length; i++)
					if (native[i] is IntPtr handle)
						JNIEnv.DeleteLocalRef(handle);
			}
		}
	}
}

namespace Android.Content.PM
{
	// What the package manager reports of the running app: its manifest's versionCode and
	// versionName. An app sets them at start, as its manifest would.
	public static class PackageInfo
	{
		public static int VersionCode = 1;
		public static string VersionName = "1.0";
	}
}
