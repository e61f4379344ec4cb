/*
 * Wraps a Java feedback manager class, its nested builder class and its nested enum so that
 * managed code can call them through JNI. Each type resolves its Java class once through a static
 * peer-members table. Managed-to-Java calls pack their arguments into a stack-allocated
 * JniArgumentValue array, invoke the Java method by its "name.signature" key and wrap the returned
 * local reference as a managed peer. Java-to-managed calls go the other way: a connector named in
 * a Register attribute lazily builds and caches a delegate around an n_ method, which finds the
 * managed peer for the Java "this", converts the arguments and calls the virtual member. Every
 * builder setter returns a builder so calls can be chained, and Builder() finally yields the
 * manager.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Pgyersdk.Feedback
{
	[Register("com/pgyersdk/feedback/PgyerFeedbackManager", DoNotGenerateAcw = true)]
	public class PgyerFeedbackManager : global::Java.Lang.Object
	{
		/// <summary>
		/// Peer-members table keyed by the JNI class name. Every property and call below looks up
		/// its Java class and method IDs through it, so the string must match the Java class name
		/// exactly.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers("com/pgyersdk/feedback/PgyerFeedbackManager", typeof(PgyerFeedbackManager));

		/// <summary>
		/// Cached Java-to-managed delegates. Each stays null until its Get...Handler connector
		/// first runs, and is then reused.
		/// </summary>
		static Delegate cb_invoke;
		static Delegate cb_register;

		/// <summary>
		/// Raw JNI handle of the Java class, read from the peer table rather than looked up again.
		/// </summary>
		internal static IntPtr class_ref
		{
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override JniPeerMembers JniPeerMembers
		{
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType report to the Java.Lang.Object base which Java class
		/// and managed type this wrapper stands for.
		/// </summary>
		protected override IntPtr ThresholdClass
		{
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override Type ThresholdType
		{
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object. The transfer value says whether the new wrapper takes
		/// over the given JNI reference; GetObject uses this constructor when a Java reference
		/// comes back from a call.
		/// </summary>
		protected PgyerFeedbackManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		/// <summary>
		/// Calls the static Java getInstance() on every read, with no arguments. TransferLocalRef
		/// lets the wrapper take over the returned local reference so it is not left dangling, and
		/// a null Java result becomes null.
		/// </summary>
		public static unsafe PgyerFeedbackManager Instance
		{
			[Register("getInstance", "()Lcom/pgyersdk/feedback/PgyerFeedbackManager;", "GetGetInstanceHandler")]
			get
			{
				JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("getInstance.()Lcom/pgyersdk/feedback/PgyerFeedbackManager;", null);
				return global::Java.Lang.Object.GetObject<PgyerFeedbackManager>(result.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Connector named by the Register attribute on Invoke. It creates the JNI-callable
		/// delegate around n_Invoke once and caches it. There is no lock, so two threads racing
		/// here can each build a delegate, and the last one stored is the one kept.
		/// </summary>
		static Delegate GetInvokeHandler()
		{
			if (cb_invoke == null)
				cb_invoke = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr>)n_Invoke);
			return cb_invoke;
		}

		/// <summary>
		/// Runs when Java calls invoke() on an object whose managed type overrides Invoke.
		/// DoNotTransfer is used because native__this belongs to the Java caller. The call then
		/// dispatches virtually to the override.
		/// </summary>
		static void n_Invoke(IntPtr jnienv, IntPtr native__this)
		{
			PgyerFeedbackManager manager = global::Java.Lang.Object.GetObject<PgyerFeedbackManager>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			manager.Invoke();
		}

		/// <summary>
		/// Invokes the Java invoke() through virtual lookup. The null argument pointer matches the
		/// empty "()V" parameter list.
		/// </summary>
		[Register("invoke", "()V", "GetInvokeHandler")]
		public virtual unsafe void Invoke()
		{
			_members.InstanceMethods.InvokeVirtualVoidMethod("invoke.()V", this, null);
		}

		/// <summary>
		/// Same lazy caching as GetInvokeHandler, but for register().
		/// </summary>
		static Delegate GetRegisterHandler()
		{
			if (cb_register == null)
				cb_register = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr>)n_Register);
			return cb_register;
		}

		/// <summary>
		/// Java-to-managed entry for register(). It finds the peer without taking over Java's
		/// reference, then dispatches to the virtual Register.
		/// </summary>
		static void n_Register(IntPtr jnienv, IntPtr native__this)
		{
			PgyerFeedbackManager manager = global::Java.Lang.Object.GetObject<PgyerFeedbackManager>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			manager.Register();
		}

		/// <summary>
		/// Invokes the Java register() with no arguments through virtual lookup.
		/// </summary>
		[Register("register", "()V", "GetRegisterHandler")]
		public virtual unsafe void Register()
		{
			_members.InstanceMethods.InvokeVirtualVoidMethod("register.()V", this, null);
		}

		/// <summary>
		/// Wraps the Java builder class nested in the manager; "$" is JNI's separator for nested
		/// class names.
		/// </summary>
		[Register("com/pgyersdk/feedback/PgyerFeedbackManager$PgyerFeedbackBuilder", DoNotGenerateAcw = true)]
		public class PgyerFeedbackBuilder : global::Java.Lang.Object
		{
			/// <summary>
			/// A separate peer table for the nested Java class. It hides the outer _members, so
			/// builder calls resolve against the builder class.
			/// </summary>
			internal static readonly JniPeerMembers _members = new XAPeerMembers("com/pgyersdk/feedback/PgyerFeedbackManager$PgyerFeedbackBuilder", typeof(PgyerFeedbackBuilder));

			/// <summary>
			/// JNI return-type descriptor that every setter appends to its "name.(args)" key. For
			/// example, "setShakeInvoke.(Z)" plus this string rebuilds the full signature given in
			/// that method's Register attribute.
			/// </summary>
			const string BuilderSignature = "Lcom/pgyersdk/feedback/PgyerFeedbackManager$PgyerFeedbackBuilder;";

			/// <summary>
			/// One cached delegate per Java-callable builder method, each filled on first use by
			/// its connector.
			/// </summary>
			static Delegate cb_builder;
			static Delegate cb_setBarBackgroundColor_Ljava_lang_String_;
			static Delegate cb_setBarButtonPressedColor_Ljava_lang_String_;
			static Delegate cb_setBarImmersive_Z;
			static Delegate cb_setColorDialogTitle_Ljava_lang_String_;
			static Delegate cb_setColorPickerBackgroundColor_Ljava_lang_String_;
			static Delegate cb_setColorTitleBg_Ljava_lang_String_;
			static Delegate cb_setDisplayType_Lcom_pgyersdk_feedback_PgyerFeedbackManager_TYPE_;
			static Delegate cb_setMoreParam_Ljava_lang_String_Ljava_lang_String_;
			static Delegate cb_setShakeInvoke_Z;
			static Delegate cb_setShakingThreshold_I;

			internal static IntPtr class_ref
			{
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			public override JniPeerMembers JniPeerMembers
			{
				get { return _members; }
			}

			protected override IntPtr ThresholdClass
			{
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override Type ThresholdType
			{
				get { return _members.ManagedPeerType; }
			}

			protected PgyerFeedbackBuilder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
			{
			}

			/// <summary>
			/// Default constructor. It first hands the base a zero handle, then creates the Java
			/// object in two steps around SetHandle. The wrapper thus owns the new local reference
			/// before FinishCreateInstance completes construction against it.
			/// </summary>
			[Register(".ctor", "()V", "")]
			public unsafe PgyerFeedbackBuilder() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// A non-zero handle means this wrapper is already bound to a Java object, so no
				// second Java object is created.
				if (Handle != IntPtr.Zero)
					return;

				JniObjectReference instance = _members.InstanceMethods.StartCreateInstance("()V", GetType(), null);
				SetHandle(instance.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance("()V", this, null);
			}

			/// <summary>
			/// Lazily creates and caches the delegate that Java uses to reach an overridden
			/// Builder.
			/// </summary>
			static Delegate GetBuilderHandler()
			{
				if (cb_builder == null)
					cb_builder = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_Builder);
				return cb_builder;
			}

			/// <summary>
			/// Java-to-managed entry for builder(). ToLocalJniHandle hands Java a new local
			/// reference to the returned manager, or zero when the result is null.
			/// </summary>
			static IntPtr n_Builder(IntPtr jnienv, IntPtr native__this)
			{
				PgyerFeedbackBuilder builder = global::Java.Lang.Object.GetObject<PgyerFeedbackBuilder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle(builder.Builder());
			}

			/// <summary>
			/// Ends the setter chain: unlike the setters, it returns the manager object built from
			/// the configured options.
			/// </summary>
			[Register("builder", "()Lcom/pgyersdk/feedback/PgyerFeedbackManager;", "GetBuilderHandler")]
			public virtual unsafe PgyerFeedbackManager Builder()
			{
				JniObjectReference result = _members.InstanceMethods.InvokeVirtualObjectMethod("builder.()Lcom/pgyersdk/feedback/PgyerFeedbackManager;", this, null);
				return global::Java.Lang.Object.GetObject<PgyerFeedbackManager>(result.Handle, JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Shared body for the single-String setters. It converts the argument into a Java
			/// string local reference, passes it as the only argument and deletes that reference in
			/// finally, so it is released even when the Java call throws. For example,
			/// "setColorTitleBg" produces the key "setColorTitleBg.(Ljava/lang/String;)" followed
			/// by BuilderSignature.
			/// </summary>
			unsafe PgyerFeedbackBuilder InvokeWithString(string method, string argument)
			{
				IntPtr native_argument = JNIEnv.NewString(argument);
				try
				{
					JniArgumentValue* args = stackalloc JniArgumentValue[1];
					args[0] = new JniArgumentValue(native_argument);
					JniObjectReference result = _members.InstanceMethods.InvokeVirtualObjectMethod(method + ".(Ljava/lang/String;)" + BuilderSignature, this, args);
					return global::Java.Lang.Object.GetObject<PgyerFeedbackBuilder>(result.Handle, JniHandleOwnership.TransferLocalRef);
				}
				finally
				{
					JNIEnv.DeleteLocalRef(native_argument);
				}
			}

			/// <summary>
			/// Shared body for the Java-to-managed String callbacks. It resolves the managed
			/// builder and copies the Java string into a managed string, both without taking over
			/// Java's references. It then runs the lambda, which dispatches to the virtual setter,
			/// and returns a fresh local reference to the resulting builder.
			/// </summary>
			static IntPtr InvokeNativeWithString(IntPtr jnienv, IntPtr native__this, IntPtr native_argument, Func<PgyerFeedbackBuilder, string, PgyerFeedbackBuilder> call)
			{
				PgyerFeedbackBuilder builder = global::Java.Lang.Object.GetObject<PgyerFeedbackBuilder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				string argument = JNIEnv.GetString(native_argument, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle(call(builder, argument));
			}

			/// <summary>
			/// Each connector below follows the same lazy create-and-cache pattern, differing only
			/// in the delegate's parameter types.
			/// </summary>
			static Delegate GetSetBarBackgroundColor_Ljava_lang_String_Handler()
			{
				if (cb_setBarBackgroundColor_Ljava_lang_String_ == null)
					cb_setBarBackgroundColor_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, IntPtr>)n_SetBarBackgroundColor_Ljava_lang_String_);
				return cb_setBarBackgroundColor_Ljava_lang_String_;
			}

			/// <summary>
			/// Forwards to the shared String callback with a lambda that calls the possibly
			/// overridden SetBarBackgroundColor.
			/// </summary>
			static IntPtr n_SetBarBackgroundColor_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_strColor)
			{
				return InvokeNativeWithString(jnienv, native__this, native_strColor, (builder, strColor) => builder.SetBarBackgroundColor(strColor));
			}

			/// <summary>
			/// Delegates to InvokeWithString; the Java method name passed in must match the
			/// Register attribute above.
			/// </summary>
			[Register("setBarBackgroundColor", "(Ljava/lang/String;)Lcom/pgyersdk/feedback/PgyerFeedbackManager$PgyerFeedbackBuilder;", "GetSetBarBackgroundColor_Ljava_lang_String_Handler")]
			public virtual unsafe PgyerFeedbackBuilder SetBarBackgroundColor(string strColor)
			{
				return InvokeWithString("setBarBackgroundColor", strColor);
			}

			static Delegate GetSetBarButtonPressedColor_Ljava_lang_String_Handler()
			{
				if (cb_setBarButtonPressedColor_Ljava_lang_String_ == null)
					cb_setBarButtonPressedColor_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, IntPtr>)n_SetBarButtonPressedColor_Ljava_lang_String_);
				return cb_setBarButtonPressedColor_Ljava_lang_String_;
			}

			static IntPtr n_SetBarButtonPressedColor_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_strColor)
			{
				return InvokeNativeWithString(jnienv, native__this, native_strColor, (builder, strColor) => builder.SetBarButtonPressedColor(strColor));
			}

			[Register("setBarButtonPressedColor", "(Ljava/lang/String;)Lcom/pgyersdk/feedback/PgyerFeedbackManager$PgyerFeedbackBuilder;", "GetSetBarButtonPressedColor_Ljava_lang_String_Handler")]
			public virtual unsafe PgyerFeedbackBuilder SetBarButtonPressedColor(string strColor)
			{
				return InvokeWithString("setBarButtonPressedColor", strColor);
			}

			/// <summary>
			/// The delegate takes a bool directly, because JNI passes primitives by value and no
			/// conversion or cleanup is needed.
			/// </summary>
			static Delegate GetSetBarImmersive_ZHandler()
			{
				if (cb_setBarImmersive_Z == null)
					cb_setBarImmersive_Z = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, bool, IntPtr>)n_SetBarImmersive_Z);
				return cb_setBarImmersive_Z;
			}

			/// <summary>
			/// Unlike the String callbacks, this passes the bool straight to the virtual setter.
			/// </summary>
			static IntPtr n_SetBarImmersive_Z(IntPtr jnienv, IntPtr native__this, bool isImmersive)
			{
				PgyerFeedbackBuilder builder = global::Java.Lang.Object.GetObject<PgyerFeedbackBuilder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle(builder.SetBarImmersive(isImmersive));
			}

			[Register("setBarImmersive", "(Z)Lcom/pgyersdk/feedback/PgyerFeedbackManager$PgyerFeedbackBuilder;", "GetSetBarImmersive_ZHandler")]
			public virtual unsafe PgyerFeedbackBuilder SetBarImmersive(bool isImmersive)
			{
				// A boolean argument creates no JNI reference, so unlike the String setters no
				// try/finally is needed.
				JniArgumentValue* args = stackalloc JniArgumentValue[1];
				args[0] = new JniArgumentValue(isImmersive);
				JniObjectReference result = _members.InstanceMethods.InvokeVirtualObjectMethod("setBarImmersive.(Z)" + BuilderSignature, this, args);
				return global::Java.Lang.Object.GetObject<PgyerFeedbackBuilder>(result.Handle, JniHandleOwnership.TransferLocalRef);
			}

			static Delegate GetSetColorDialogTitle_Ljava_lang_String_Handler()
			{
				if (cb_setColorDialogTitle_Ljava_lang_String_ == null)
					cb_setColorDialogTitle_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, IntPtr>)n_SetColorDialogTitle_Ljava_lang_String_);
				return cb_setColorDialogTitle_Ljava_lang_String_;
			}

			static IntPtr n_SetColorDialogTitle_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_colorDialogTitle)
			{
				return InvokeNativeWithString(jnienv, native__this, native_colorDialogTitle, (builder, colorDialogTitle) => builder.SetColorDialogTitle(colorDialogTitle));
			}

			[Register("setColorDialogTitle", "(Ljava/lang/String;)Lcom/pgyersdk/feedback/PgyerFeedbackManager$PgyerFeedbackBuilder;", "GetSetColorDialogTitle_Ljava_lang_String_Handler")]
			public virtual unsafe PgyerFeedbackBuilder SetColorDialogTitle(string colorDialogTitle)
			{
				return InvokeWithString("setColorDialogTitle", colorDialogTitle);
			}

			static Delegate GetSetColorPickerBackgroundColor_Ljava_lang_String_Handler()
			{
				if (cb_setColorPickerBackgroundColor_Ljava_lang_String_ == null)
					cb_setColorPickerBackgroundColor_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, IntPtr>)n_SetColorPickerBackgroundColor_Ljava_lang_String_);
				return cb_setColorPickerBackgroundColor_Ljava_lang_String_;
			}

			static IntPtr n_SetColorPickerBackgroundColor_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_strColor)
			{
				return InvokeNativeWithString(jnienv, native__this, native_strColor, (builder, strColor) => builder.SetColorPickerBackgroundColor(strColor));
			}

			[Register("setColorPickerBackgroundColor", "(Ljava/lang/String;)Lcom/pgyersdk/feedback/PgyerFeedbackManager$PgyerFeedbackBuilder;", "GetSetColorPickerBackgroundColor_Ljava_lang_String_Handler")]
			public virtual unsafe PgyerFeedbackBuilder SetColorPickerBackgroundColor(string strColor)
			{
				return InvokeWithString("setColorPickerBackgroundColor", strColor);
			}

			static Delegate GetSetColorTitleBg_Ljava_lang_String_Handler()
			{
				if (cb_setColorTitleBg_Ljava_lang_String_ == null)
					cb_setColorTitleBg_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, IntPtr>)n_SetColorTitleBg_Ljava_lang_String_);
				return cb_setColorTitleBg_Ljava_lang_String_;
			}

			static IntPtr n_SetColorTitleBg_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_colorTitleBg)
			{
				return InvokeNativeWithString(jnienv, native__this, native_colorTitleBg, (builder, colorTitleBg) => builder.SetColorTitleBg(colorTitleBg));
			}

			[Register("setColorTitleBg", "(Ljava/lang/String;)Lcom/pgyersdk/feedback/PgyerFeedbackManager$PgyerFeedbackBuilder;", "GetSetColorTitleBg_Ljava_lang_String_Handler")]
			public virtual unsafe PgyerFeedbackBuilder SetColorTitleBg(string colorTitleBg)
			{
				return InvokeWithString("setColorTitleBg", colorTitleBg);
			}

			/// <summary>
			/// The enum argument arrives as a Java object reference, so this delegate has the same
			/// IntPtr shape as the String ones.
			/// </summary>
			static Delegate GetSetDisplayType_Lcom_pgyersdk_feedback_PgyerFeedbackManager_TYPE_Handler()
			{
				if (cb_setDisplayType_Lcom_pgyersdk_feedback_PgyerFeedbackManager_TYPE_ == null)
					cb_setDisplayType_Lcom_pgyersdk_feedback_PgyerFeedbackManager_TYPE_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, IntPtr>)n_SetDisplayType_Lcom_pgyersdk_feedback_PgyerFeedbackManager_TYPE_);
				return cb_setDisplayType_Lcom_pgyersdk_feedback_PgyerFeedbackManager_TYPE_;
			}

			/// <summary>
			/// Both the builder and the enum value are resolved through GetObject without taking
			/// over Java's references.
			/// </summary>
			static IntPtr n_SetDisplayType_Lcom_pgyersdk_feedback_PgyerFeedbackManager_TYPE_(IntPtr jnienv, IntPtr native__this, IntPtr native_displayType)
			{
				PgyerFeedbackBuilder builder = global::Java.Lang.Object.GetObject<PgyerFeedbackBuilder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				TYPE displayType = global::Java.Lang.Object.GetObject<TYPE>(native_displayType, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle(builder.SetDisplayType(displayType));
			}

			[Register("setDisplayType", "(Lcom/pgyersdk/feedback/PgyerFeedbackManager$TYPE;)Lcom/pgyersdk/feedback/PgyerFeedbackManager$PgyerFeedbackBuilder;", "GetSetDisplayType_Lcom_pgyersdk_feedback_PgyerFeedbackManager_TYPE_Handler")]
			public virtual unsafe PgyerFeedbackBuilder SetDisplayType(TYPE displayType)
			{
				JniArgumentValue* args = stackalloc JniArgumentValue[1];
				// A null displayType is sent to Java as a null reference instead of reading Handle
				// from a null object.
				args[0] = new JniArgumentValue(displayType == null ? IntPtr.Zero : displayType.Handle);
				JniObjectReference result = _members.InstanceMethods.InvokeVirtualObjectMethod("setDisplayType.(Lcom/pgyersdk/feedback/PgyerFeedbackManager$TYPE;)" + BuilderSignature, this, args);
				return global::Java.Lang.Object.GetObject<PgyerFeedbackBuilder>(result.Handle, JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Connector for the only two-argument setter; its delegate takes two IntPtr string
			/// references.
			/// </summary>
			static Delegate GetSetMoreParam_Ljava_lang_String_Ljava_lang_String_Handler()
			{
				if (cb_setMoreParam_Ljava_lang_String_Ljava_lang_String_ == null)
					cb_setMoreParam_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>)n_SetMoreParam_Ljava_lang_String_Ljava_lang_String_);
				return cb_setMoreParam_Ljava_lang_String_Ljava_lang_String_;
			}

			/// <summary>
			/// Converts both Java strings separately before calling the virtual SetMoreParam with
			/// name first and value second.
			/// </summary>
			static IntPtr n_SetMoreParam_Ljava_lang_String_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_name, IntPtr native_value)
			{
				PgyerFeedbackBuilder builder = global::Java.Lang.Object.GetObject<PgyerFeedbackBuilder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				string name = JNIEnv.GetString(native_name, JniHandleOwnership.DoNotTransfer);
				string value = JNIEnv.GetString(native_value, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle(builder.SetMoreParam(name, value));
			}

			[Register("setMoreParam", "(Ljava/lang/String;Ljava/lang/String;)Lcom/pgyersdk/feedback/PgyerFeedbackManager$PgyerFeedbackBuilder;", "GetSetMoreParam_Ljava_lang_String_Ljava_lang_String_Handler")]
			public virtual unsafe PgyerFeedbackBuilder SetMoreParam(string name, string value)
			{
				// Both arguments become Java string local references. The finally block deletes
				// both once the call returns or throws.
				IntPtr native_name = JNIEnv.NewString(name);
				IntPtr native_value = JNIEnv.NewString(value);
				try
				{
					// The argument order here, name then value, must match the
					// "(Ljava/lang/String;Ljava/lang/String;)" part of the key.
					JniArgumentValue* args = stackalloc JniArgumentValue[2];
					args[0] = new JniArgumentValue(native_name);
					args[1] = new JniArgumentValue(native_value);
					JniObjectReference result = _members.InstanceMethods.InvokeVirtualObjectMethod("setMoreParam.(Ljava/lang/String;Ljava/lang/String;)" + BuilderSignature, this, args);
					return global::Java.Lang.Object.GetObject<PgyerFeedbackBuilder>(result.Handle, JniHandleOwnership.TransferLocalRef);
				}
				finally
				{
					JNIEnv.DeleteLocalRef(native_name);
					JNIEnv.DeleteLocalRef(native_value);
				}
			}

			static Delegate GetSetShakeInvoke_ZHandler()
			{
				if (cb_setShakeInvoke_Z == null)
					cb_setShakeInvoke_Z = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, bool, IntPtr>)n_SetShakeInvoke_Z);
				return cb_setShakeInvoke_Z;
			}

			/// <summary>
			/// Passes the bool straight through to the virtual SetShakeInvoke.
			/// </summary>
			static IntPtr n_SetShakeInvoke_Z(IntPtr jnienv, IntPtr native__this, bool shakeInvoke)
			{
				PgyerFeedbackBuilder builder = global::Java.Lang.Object.GetObject<PgyerFeedbackBuilder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle(builder.SetShakeInvoke(shakeInvoke));
			}

			[Register("setShakeInvoke", "(Z)Lcom/pgyersdk/feedback/PgyerFeedbackManager$PgyerFeedbackBuilder;", "GetSetShakeInvoke_ZHandler")]
			public virtual unsafe PgyerFeedbackBuilder SetShakeInvoke(bool shakeInvoke)
			{
				// Packs the bool as the single JNI argument; there is no reference to release
				// afterwards.
				JniArgumentValue* args = stackalloc JniArgumentValue[1];
				args[0] = new JniArgumentValue(shakeInvoke);
				JniObjectReference result = _members.InstanceMethods.InvokeVirtualObjectMethod("setShakeInvoke.(Z)" + BuilderSignature, this, args);
				return global::Java.Lang.Object.GetObject<PgyerFeedbackBuilder>(result.Handle, JniHandleOwnership.TransferLocalRef);
			}

			static Delegate GetSetShakingThreshold_IHandler()
			{
				if (cb_setShakingThreshold_I == null)
					cb_setShakingThreshold_I = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, int, IntPtr>)n_SetShakingThreshold_I);
				return cb_setShakingThreshold_I;
			}

			/// <summary>
			/// Passes the int straight through to the virtual SetShakingThreshold and returns a
			/// local reference to the result.
			/// </summary>
			static IntPtr n_SetShakingThreshold_I(IntPtr jnienv, IntPtr native__this, int shakingThreshold)
			{
				PgyerFeedbackBuilder builder = global::Java.Lang.Object.GetObject<PgyerFeedbackBuilder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle(builder.SetShakingThreshold(shakingThreshold));
			}

			[Register("setShakingThreshold", "(I)Lcom/pgyersdk/feedback/PgyerFeedbackManager$PgyerFeedbackBuilder;", "GetSetShakingThreshold_IHandler")]
			public virtual unsafe PgyerFeedbackBuilder SetShakingThreshold(int shakingThreshold)
			{
				// The int is passed by value as the one JNI argument, and the "(I)" descriptor in
				// the key matches it.
				JniArgumentValue* args = stackalloc JniArgumentValue[1];
				args[0] = new JniArgumentValue(shakingThreshold);
				JniObjectReference result = _members.InstanceMethods.InvokeVirtualObjectMethod("setShakingThreshold.(I)" + BuilderSignature, this, args);
				return global::Java.Lang.Object.GetObject<PgyerFeedbackBuilder>(result.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Wraps the Java enum nested in the manager, which the builder's SetDisplayType accepts.
		/// It is sealed, and its constructor is internal, so instances come only from Java through
		/// GetObject.
		/// </summary>
		[Register("com/pgyersdk/feedback/PgyerFeedbackManager$TYPE", DoNotGenerateAcw = true)]
		public sealed class TYPE : global::Java.Lang.Enum
		{
			/// <summary>
			/// Peer table for the nested enum class, shared by the constant properties, ValueOf and
			/// Values.
			/// </summary>
			internal static readonly JniPeerMembers _members = new XAPeerMembers("com/pgyersdk/feedback/PgyerFeedbackManager$TYPE", typeof(TYPE));

			/// <summary>
			/// Each read fetches the static ACTIVITY_TYPE field from Java again and wraps the
			/// returned local reference; nothing is cached on the managed side.
			/// </summary>
			[Register("ACTIVITY_TYPE")]
			public static TYPE ActivityType
			{
				get
				{
					JniObjectReference value = _members.StaticFields.GetObjectValue("ACTIVITY_TYPE.Lcom/pgyersdk/feedback/PgyerFeedbackManager$TYPE;");
					return global::Java.Lang.Object.GetObject<TYPE>(value.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Same as ActivityType, but reads the DIALOG_TYPE static field.
			/// </summary>
			[Register("DIALOG_TYPE")]
			public static TYPE DialogType
			{
				get
				{
					JniObjectReference value = _members.StaticFields.GetObjectValue("DIALOG_TYPE.Lcom/pgyersdk/feedback/PgyerFeedbackManager$TYPE;");
					return global::Java.Lang.Object.GetObject<TYPE>(value.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			internal static IntPtr class_ref
			{
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			public override JniPeerMembers JniPeerMembers
			{
				get { return _members; }
			}

			protected override IntPtr ThresholdClass
			{
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override Type ThresholdType
			{
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Internal, so only this assembly, through GetObject, wraps Java enum references.
			/// </summary>
			internal TYPE(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
			{
			}

			/// <summary>
			/// Calls the Java enum's static valueOf. Following standard Java enum rules, the name
			/// must match a constant exactly, for example "DIALOG_TYPE"; an unknown name makes Java
			/// throw, and that surfaces as an exception here. The string reference is deleted in
			/// finally either way.
			/// </summary>
			[Register("valueOf", "(Ljava/lang/String;)Lcom/pgyersdk/feedback/PgyerFeedbackManager$TYPE;", "")]
			public static unsafe TYPE ValueOf(string name)
			{
				IntPtr native_name = JNIEnv.NewString(name);
				try
				{
					JniArgumentValue* args = stackalloc JniArgumentValue[1];
					args[0] = new JniArgumentValue(native_name);
					JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("valueOf.(Ljava/lang/String;)Lcom/pgyersdk/feedback/PgyerFeedbackManager$TYPE;", args);
					return global::Java.Lang.Object.GetObject<TYPE>(result.Handle, JniHandleOwnership.TransferLocalRef);
				}
				finally
				{
					JNIEnv.DeleteLocalRef(native_name);
				}
			}

			/// <summary>
			/// Calls the static Java values() on each use. JNIEnv.GetArray converts the returned
			/// Java array into a managed TYPE[] and takes over its local reference.
			/// </summary>
			[Register("values", "()[Lcom/pgyersdk/feedback/PgyerFeedbackManager$TYPE;", "")]
			public static unsafe TYPE[] Values()
			{
				JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("values.()[Lcom/pgyersdk/feedback/PgyerFeedbackManager$TYPE;", null);
				return (TYPE[])JNIEnv.GetArray(result.Handle, JniHandleOwnership.TransferLocalRef, typeof(TYPE));
			}
		}
	}
}
