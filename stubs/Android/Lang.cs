// Stand-in for the Android runtime's Java.Lang, Android.App and Android.Net types that the 003
// binding uses: managed peers of Java-side objects, held by handle.
using System.Reflection;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
	public class Object
	{
		static readonly JniPeerMembers members = new XAPeerMembers("java/lang/Object", typeof(Object));

		// An object that managed code makes (an app's listener) gets a Java side that calls back
		// into it.
		public Object() => SetHandle(JNIEnv.NewRef(new CallableWrapper(this)), JniHandleOwnership.TransferLocalRef);

		public Object(IntPtr handle, JniHandleOwnership transfer) => SetHandle(handle, transfer);

		public IntPtr Handle { get; private set; }

		public virtual JniPeerMembers JniPeerMembers => members;

		protected virtual IntPtr ThresholdClass => members.JniPeerType.PeerReference.Handle;

		protected virtual Type ThresholdType => typeof(Object);

		// Takes the reference over, or makes its own when the caller keeps it, and becomes the
		// Java object's peer.
		protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
		{
			if (value == IntPtr.Zero)
				return;
			object java = JNIEnv.Deref(value)!;
			Handle = transfer == JniHandleOwnership.TransferLocalRef ? value : JNIEnv.NewRef(java);
			JNIEnv.Bind(java, this);
		}

		public static T? GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class
			=> GetObject<T>(handle, transfer);

		public static T? GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class
			=> (T?)GetObject(handle, transfer, typeof(T));

		// The Java object's peer if it has one, else a new wrapper of the given type.
		internal static object? GetObject(IntPtr handle, JniHandleOwnership transfer, Type type)
		{
			if (handle == IntPtr.Zero)
				return null;
			if (JNIEnv.PeerOf(JNIEnv.Deref(handle)!) is { } peer) {
				if (transfer == JniHandleOwnership.TransferLocalRef)
					JNIEnv.DeleteLocalRef(handle);
				return peer;
			}
			return Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { handle, transfer }, null);
		}

		// Java's toString() of the Java-side object.
		public override string? ToString() => JNIEnv.Deref(Handle)?.ToString();
	}

	public abstract class Enum(IntPtr handle, JniHandleOwnership transfer) : Object(handle, transfer);

	public sealed class Boolean(bool value) : Object(JNIEnv.NewRef(value), JniHandleOwnership.TransferLocalRef)
	{
		public static readonly Boolean True = new(true), False = new(false);
	}
}

namespace Android.App
{
	public class Activity(IntPtr handle, JniHandleOwnership transfer) : Java.Lang.Object(handle, transfer);
}

namespace Android.Net
{
	// Its Java-side object is a System.Uri.
	public class Uri : Java.Lang.Object
	{
		protected Uri(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
	}
}
