// Stand-in for the Java.Interop part of the Android runtime that bindings use: a class's member
// table hands each call, with its arguments read by the id's JNI signature, to the Java class
// registered under the table's JNI name.
using Android.Runtime;

namespace Java.Interop
{
	public class JniPeerMembers
	{
		public JniPeerMembers(string jniPeerTypeName, Type managedPeerType)
		{
			JniPeerTypeName = jniPeerTypeName;
			ManagedPeerType = managedPeerType;
			JniPeerType = new JniType(jniPeerTypeName);
			InstanceMethods = new JniInstanceMethods(this);
			StaticMethods = new JniStaticMethods(this);
			StaticFields = new JniStaticFields(this);
		}

		public string JniPeerTypeName { get; }
		public Type ManagedPeerType { get; }
		public JniType JniPeerType { get; }
		public JniInstanceMethods InstanceMethods { get; }
		public JniStaticMethods StaticMethods { get; }
		public JniStaticFields StaticFields { get; }

		internal unsafe object? Call(string id, Java.Lang.Object? self, JniArgumentValue* args)
		{
			if (!JNIEnv.Classes.TryGetValue(JniPeerTypeName, out var javaClass))
				throw new InvalidOperationException("No Java class " + JniPeerTypeName);
			var types = JNIEnv.ParameterTypes(id);
			var values = new object?[types.Count];
			for (int i = 0; i < values.Length; i++)
				values[i] = types[i] switch {
					'Z' => args[i].Value != 0,
					'I' => (int)args[i].Value,
					_ => JNIEnv.Deref((IntPtr)args[i].Value),
				};
			return javaClass(id, self == null ? null : JNIEnv.Deref(self.Handle), values);
		}

		// A new local reference to a Java call's result, which the caller takes over.
		internal static JniObjectReference Ref(object? value) => new(JNIEnv.NewRef(value));
	}

	// The Java class itself; its Java-side object is its JNI name.
	public sealed class JniType(string name)
	{
		public JniObjectReference PeerReference { get; } = new(JNIEnv.NewRef(name));
	}

	public sealed class JniInstanceMethods(JniPeerMembers members)
	{
		// The Java side makes the object and runs its constructor in one go, so
		// FinishCreateInstance has nothing left to do.
		public unsafe JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters)
			=> JniPeerMembers.Ref(members.Call(constructorSignature, null, parameters));

		public unsafe void FinishCreateInstance(string constructorSignature, Java.Lang.Object self, JniArgumentValue* parameters) { }

		public unsafe JniObjectReference InvokeVirtualObjectMethod(string encodedMember, Java.Lang.Object self, JniArgumentValue* parameters)
			=> JniPeerMembers.Ref(members.Call(encodedMember, self, parameters));

		public unsafe void InvokeVirtualVoidMethod(string encodedMember, Java.Lang.Object self, JniArgumentValue* parameters)
			=> members.Call(encodedMember, self, parameters);

		public unsafe bool InvokeVirtualBooleanMethod(string encodedMember, Java.Lang.Object self, JniArgumentValue* parameters)
			=> (bool)members.Call(encodedMember, self, parameters)!;
	}

	public sealed class JniStaticMethods(JniPeerMembers members)
	{
		public unsafe void InvokeVoidMethod(string encodedMember, JniArgumentValue* parameters)
			=> members.Call(encodedMember, null, parameters);

		public unsafe JniObjectReference InvokeObjectMethod(string encodedMember, JniArgumentValue* parameters)
			=> JniPeerMembers.Ref(members.Call(encodedMember, null, parameters));
	}

	public sealed class JniStaticFields(JniPeerMembers members)
	{
		public unsafe JniObjectReference GetObjectValue(string encodedMember)
			=> JniPeerMembers.Ref(members.Call(encodedMember, null, null));
	}

	// One JNI argument: a handle, a boolean or an int, read by the callee from the signature.
	public readonly struct JniArgumentValue
	{
		internal readonly long Value;
		public JniArgumentValue(IntPtr value) => Value = value;
		public JniArgumentValue(bool value) => Value = value ? 1 : 0;
		public JniArgumentValue(int value) => Value = value;
	}

	public readonly struct JniObjectReference(IntPtr handle)
	{
		public IntPtr Handle => handle;
	}
}
