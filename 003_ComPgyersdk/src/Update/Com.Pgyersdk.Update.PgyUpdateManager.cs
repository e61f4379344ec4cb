/*
 * Exposes a Java update-manager class and its nested builder to C# by forwarding each call over
 * JNI. The outer class's static methods pack their arguments into stack-allocated JniArgumentValue
 * arrays and call the Java static method named by the `__id` name-plus-signature string. Builder
 * creates its own Java instance, forwards each setter to the matching Java virtual method, and
 * wraps the returned Java reference back into a managed peer so calls can be chained. Each Builder
 * method also has a lazily cached delegate and a static `n_` callback, which let Java call back
 * into a managed override. The two classes each resolve every call through their own static
 * `_members`.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Pgyersdk.Update {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.pgyersdk.update']/class[@name='PgyUpdateManager']"
	[global::Android.Runtime.Register("com/pgyersdk/update/PgyUpdateManager", DoNotGenerateAcw=true)]
	public class PgyUpdateManager : global::Java.Lang.Object {

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the base Java.Lang.Object this class's members, so instance calls and lookups
		/// resolve against this Java class rather than a base class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType report the Java class handle and managed type this
		/// binding corresponds to. The base class compares them with the runtime type when it
		/// handles subclasses.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when the runtime wraps a Java reference it already has. `transfer` tells the
		/// wrapper whether it now owns that handle or must leave it to the caller.
		/// </summary>
		protected PgyUpdateManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Pairs the JNI class name with the managed type. Every static method below finds its Java
		/// method through this object, using the `__id` string as the key.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/pgyersdk/update/PgyUpdateManager", typeof (PgyUpdateManager));

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pgyersdk.update']/class[@name='PgyUpdateManager']/method[@name='downLoadApk' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("downLoadApk", "(Ljava/lang/String;)V", "")]
		public static unsafe void DownLoadApk (string downloadURL)
		{
			IntPtr native_downloadURL = JNIEnv.NewString (downloadURL);

			// Java method name followed by its JNI signature: one java.lang.String parameter and a
			// void return (V).
			const string __id = "downLoadApk.(Ljava/lang/String;)V";
			try {
				// A one-slot argument array on the stack, matching the single parameter in the
				// signature. It is valid only for the duration of this call.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args[0] = new JniArgumentValue (native_downloadURL);
				_members.StaticMethods.InvokeVoidMethod  (__id, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_downloadURL);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pgyersdk.update']/class[@name='PgyUpdateManager']/method[@name='installApk' and count(parameter)=1 and parameter[1][@type='android.net.Uri']]"
		[Register ("installApk", "(Landroid/net/Uri;)V", "")]
		public static unsafe void InstallApk (global::Android.Net.Uri apkUril)
		{

			const string __id = "installApk.(Landroid/net/Uri;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null Uri is passed as a null Java reference. Otherwise the Uri's existing
				// handle is passed as it is, and no new reference is created, so the finally block
				// has nothing to release.
				__args[0] = new JniArgumentValue (apkUril == null ? IntPtr.Zero : ((global::Java.Lang.Object) apkUril).Handle);
				_members.StaticMethods.InvokeVoidMethod  (__id, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pgyersdk.update']/class[@name='PgyUpdateManager']/method[@name='register' and count(parameter)=0]"
		[global::System.Obsolete ("deprecated")]
		[Register ("register", "()V", "")]
		public static unsafe void Register ()
		{

			// No parameters in the signature `()V`, so a null argument pointer is passed instead
			// of an array.
			const string __id = "register.()V";
			try {
				_members.StaticMethods.InvokeVoidMethod  (__id, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pgyersdk.update']/class[@name='PgyUpdateManager']/method[@name='register' and count(parameter)=1 and parameter[1][@type='com.pgyersdk.update.UpdateManagerListener']]"
		[global::System.Obsolete ("deprecated")]
		[Register ("register", "(Lcom/pgyersdk/update/UpdateManagerListener;)V", "")]
		public static unsafe void Register (global::Com.Pgyersdk.Update.IUpdateManagerListener listener)
		{

			const string __id = "register.(Lcom/pgyersdk/update/UpdateManagerListener;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A non-null listener must derive from Java.Lang.Object. Otherwise this cast
				// throws InvalidCastException before any Java call is made.
				__args[0] = new JniArgumentValue (listener == null ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				_members.StaticMethods.InvokeVoidMethod  (__id, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pgyersdk.update']/class[@name='PgyUpdateManager']/method[@name='unRegister' and count(parameter)=0]"
		[Register ("unRegister", "()V", "")]
		public static unsafe void UnRegister ()
		{

			// Static call with no arguments. Like Register, it runs the Java method on the class
			// itself, not on any PgyUpdateManager instance.
			const string __id = "unRegister.()V";
			try {
				_members.StaticMethods.InvokeVoidMethod  (__id, null);
			} finally {
			}
		}
		// Metadata.xml XPath class reference: path="/api/package[@name='com.pgyersdk.update']/class[@name='PgyUpdateManager$Builder']"
		[global::Android.Runtime.Register("com/pgyersdk/update/PgyUpdateManager$Builder", DoNotGenerateAcw=true)]
		public class Builder : global::Java.Lang.Object {

			/// <summary>
			/// Same lookup as the outer class_ref, but uses Builder's own `_members`. Those members
			/// are bound to the nested Java class name, which contains `$`.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			protected Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Builder's own peer members, separate from the outer class's. The constructor and
			/// every instance call below resolve through this object.
			/// </summary>
			internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/pgyersdk/update/PgyUpdateManager$Builder", typeof (PgyUpdateManager.Builder));
			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.pgyersdk.update']/class[@name='PgyUpdateManager$Builder']/constructor[@name='PgyUpdateManager.Builder' and count(parameter)=0]"
			[Register (".ctor", "()V", "")]
			public unsafe Builder () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Handle is already non-zero when the runtime attached this managed object to an
				// existing Java instance. Returning here avoids creating a second Java builder.
				if (Handle != IntPtr.Zero)
					return;

				const string __id = "()V";
				try {
					// Passing the runtime type lets a managed subclass get its own Java
					// counterpart instead of the plain builder. SetHandle must adopt the new
					// reference before FinishCreateInstance runs the Java constructor on it, and
					// TransferLocalRef hands ownership of that local reference to this wrapper.
					var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, null);
				} finally {
				}
			}

			/// <summary>
			/// Cached delegate for the Java-to-managed path of Register, built on the first request
			/// and reused after that.
			/// </summary>
			static Delegate cb_register;
			static Delegate GetRegisterHandler ()
			{
				if (cb_register == null)
					cb_register = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Register);
				return cb_register;
			}

			/// <summary>
			/// Entry point when Java invokes register on a managed subclass. The Java `this` is
			/// wrapped with DoNotTransfer because the reference belongs to the caller. The managed
			/// result is then returned to Java as a new local JNI handle.
			/// </summary>
			static IntPtr n_Register (IntPtr jnienv, IntPtr native__this)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Com.Pgyersdk.Update.PgyUpdateManager.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.Register ());
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.pgyersdk.update']/class[@name='PgyUpdateManager$Builder']/method[@name='register' and count(parameter)=0]"
			[Register ("register", "()Lcom/pgyersdk/update/PgyUpdateManager;", "GetRegisterHandler")]
			public virtual unsafe global::Com.Pgyersdk.Update.PgyUpdateManager Register ()
			{

				const string __id = "register.()Lcom/pgyersdk/update/PgyUpdateManager;";
				try {
					// Calls the Java method virtually on this instance. TransferLocalRef lets
					// GetObject take over the returned local reference, and a null handle from
					// Java gives null here.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Pgyersdk.Update.PgyUpdateManager> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			/// <summary>
			/// Lazily cached delegate for the setDeleteHistroyApk callback, created the same way as
			/// cb_register.
			/// </summary>
			static Delegate cb_setDeleteHistroyApk_Z;
			static Delegate GetSetDeleteHistroyApk_ZHandler ()
			{
				if (cb_setDeleteHistroyApk_Z == null)
					cb_setDeleteHistroyApk_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_SetDeleteHistroyApk_Z);
				return cb_setDeleteHistroyApk_Z;
			}

			/// <summary>
			/// The JNI boolean arrives already marshalled to a C# bool. It is handed straight to
			/// the managed override, and the returned builder goes back to Java as a fresh local
			/// handle.
			/// </summary>
			static IntPtr n_SetDeleteHistroyApk_Z (IntPtr jnienv, IntPtr native__this, bool deleteHistroyApk)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Com.Pgyersdk.Update.PgyUpdateManager.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.SetDeleteHistroyApk (deleteHistroyApk));
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.pgyersdk.update']/class[@name='PgyUpdateManager$Builder']/method[@name='setDeleteHistroyApk' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setDeleteHistroyApk", "(Z)Lcom/pgyersdk/update/PgyUpdateManager$Builder;", "GetSetDeleteHistroyApk_ZHandler")]
			public virtual unsafe global::Com.Pgyersdk.Update.PgyUpdateManager.Builder SetDeleteHistroyApk (bool deleteHistroyApk)
			{

				const string __id = "setDeleteHistroyApk.(Z)Lcom/pgyersdk/update/PgyUpdateManager$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Stores the bool as a JNI boolean, matching the `Z` in the signature.
					__args [0] = new JniArgumentValue (deleteHistroyApk);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// If Java returns this same builder, GetObject finds the managed peer already
					// registered for that handle rather than making a new wrapper, so chained
					// calls keep working on one object.
					return global::Java.Lang.Object.GetObject<global::Com.Pgyersdk.Update.PgyUpdateManager.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			/// <summary>
			/// Delegate cache for the download-listener callback path, filled on first request.
			/// </summary>
			static Delegate cb_setDownloadFileListener_Lcom_pgyersdk_update_DownloadFileListener_;
			static Delegate GetSetDownloadFileListener_Lcom_pgyersdk_update_DownloadFileListener_Handler ()
			{
				if (cb_setDownloadFileListener_Lcom_pgyersdk_update_DownloadFileListener_ == null)
					cb_setDownloadFileListener_Lcom_pgyersdk_update_DownloadFileListener_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetDownloadFileListener_Lcom_pgyersdk_update_DownloadFileListener_);
				return cb_setDownloadFileListener_Lcom_pgyersdk_update_DownloadFileListener_;
			}

			/// <summary>
			/// Wraps both incoming references without taking ownership. A null listener reference
			/// from Java becomes a null managed listener, which is passed on to the override.
			/// </summary>
			static IntPtr n_SetDownloadFileListener_Lcom_pgyersdk_update_DownloadFileListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_downloadFileListener)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Com.Pgyersdk.Update.PgyUpdateManager.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				var downloadFileListener = (global::Com.Pgyersdk.Update.IDownloadFileListener) global::Java.Lang.Object.GetObject<global::Com.Pgyersdk.Update.IDownloadFileListener> (native_downloadFileListener, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetDownloadFileListener (downloadFileListener));
				return __ret;
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.pgyersdk.update']/class[@name='PgyUpdateManager$Builder']/method[@name='setDownloadFileListener' and count(parameter)=1 and parameter[1][@type='com.pgyersdk.update.DownloadFileListener']]"
			[Register ("setDownloadFileListener", "(Lcom/pgyersdk/update/DownloadFileListener;)Lcom/pgyersdk/update/PgyUpdateManager$Builder;", "GetSetDownloadFileListener_Lcom_pgyersdk_update_DownloadFileListener_Handler")]
			public virtual unsafe global::Com.Pgyersdk.Update.PgyUpdateManager.Builder SetDownloadFileListener (global::Com.Pgyersdk.Update.IDownloadFileListener downloadFileListener)
			{

				const string __id = "setDownloadFileListener.(Lcom/pgyersdk/update/DownloadFileListener;)Lcom/pgyersdk/update/PgyUpdateManager$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null listener becomes a null Java reference. A non-null listener must
					// derive from Java.Lang.Object or the cast throws before the call.
					__args [0] = new JniArgumentValue (downloadFileListener == null ? IntPtr.Zero : ((global::Java.Lang.Object) downloadFileListener).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Pgyersdk.Update.PgyUpdateManager.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			/// <summary>
			/// Delegate cache for the setForced callback path.
			/// </summary>
			static Delegate cb_setForced_Z;
			static Delegate GetSetForced_ZHandler ()
			{
				if (cb_setForced_Z == null)
					cb_setForced_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_SetForced_Z);
				return cb_setForced_Z;
			}

			/// <summary>
			/// Java-to-managed bridge for setForced. The flag is passed through unchanged to the
			/// virtual SetForced.
			/// </summary>
			static IntPtr n_SetForced_Z (IntPtr jnienv, IntPtr native__this, bool forced)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Com.Pgyersdk.Update.PgyUpdateManager.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.SetForced (forced));
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.pgyersdk.update']/class[@name='PgyUpdateManager$Builder']/method[@name='setForced' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setForced", "(Z)Lcom/pgyersdk/update/PgyUpdateManager$Builder;", "GetSetForced_ZHandler")]
			public virtual unsafe global::Com.Pgyersdk.Update.PgyUpdateManager.Builder SetForced (bool forced)
			{

				const string __id = "setForced.(Z)Lcom/pgyersdk/update/PgyUpdateManager$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// One JNI boolean argument, matching the `(Z)` signature in `__id`.
					__args [0] = new JniArgumentValue (forced);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Pgyersdk.Update.PgyUpdateManager.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			/// <summary>
			/// Delegate cache for the update-listener callback path, built with the same
			/// pointer-in, pointer-out shape as the download-listener one.
			/// </summary>
			static Delegate cb_setUpdateManagerListener_Lcom_pgyersdk_update_UpdateManagerListener_;
			static Delegate GetSetUpdateManagerListener_Lcom_pgyersdk_update_UpdateManagerListener_Handler ()
			{
				if (cb_setUpdateManagerListener_Lcom_pgyersdk_update_UpdateManagerListener_ == null)
					cb_setUpdateManagerListener_Lcom_pgyersdk_update_UpdateManagerListener_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetUpdateManagerListener_Lcom_pgyersdk_update_UpdateManagerListener_);
				return cb_setUpdateManagerListener_Lcom_pgyersdk_update_UpdateManagerListener_;
			}

			/// <summary>
			/// Wraps the Java builder and listener references without taking ownership, then
			/// returns the managed result as a new local handle.
			/// </summary>
			static IntPtr n_SetUpdateManagerListener_Lcom_pgyersdk_update_UpdateManagerListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_updateManagerListener)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Com.Pgyersdk.Update.PgyUpdateManager.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				var updateManagerListener = (global::Com.Pgyersdk.Update.IUpdateManagerListener) global::Java.Lang.Object.GetObject<global::Com.Pgyersdk.Update.IUpdateManagerListener> (native_updateManagerListener, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetUpdateManagerListener (updateManagerListener));
				return __ret;
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.pgyersdk.update']/class[@name='PgyUpdateManager$Builder']/method[@name='setUpdateManagerListener' and count(parameter)=1 and parameter[1][@type='com.pgyersdk.update.UpdateManagerListener']]"
			[Register ("setUpdateManagerListener", "(Lcom/pgyersdk/update/UpdateManagerListener;)Lcom/pgyersdk/update/PgyUpdateManager$Builder;", "GetSetUpdateManagerListener_Lcom_pgyersdk_update_UpdateManagerListener_Handler")]
			public virtual unsafe global::Com.Pgyersdk.Update.PgyUpdateManager.Builder SetUpdateManagerListener (global::Com.Pgyersdk.Update.IUpdateManagerListener updateManagerListener)
			{

				const string __id = "setUpdateManagerListener.(Lcom/pgyersdk/update/UpdateManagerListener;)Lcom/pgyersdk/update/PgyUpdateManager$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Same null and cast handling as SetDownloadFileListener. The listener's
					// existing handle is passed without creating a new reference.
					__args [0] = new JniArgumentValue (updateManagerListener == null ? IntPtr.Zero : ((global::Java.Lang.Object) updateManagerListener).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Pgyersdk.Update.PgyUpdateManager.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			/// <summary>
			/// Delegate cache for the setUserCanRetry callback path.
			/// </summary>
			static Delegate cb_setUserCanRetry_Z;
			static Delegate GetSetUserCanRetry_ZHandler ()
			{
				if (cb_setUserCanRetry_Z == null)
					cb_setUserCanRetry_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_SetUserCanRetry_Z);
				return cb_setUserCanRetry_Z;
			}

			/// <summary>
			/// Java-to-managed bridge for setUserCanRetry, with the same bool pass-through as
			/// n_SetForced_Z.
			/// </summary>
			static IntPtr n_SetUserCanRetry_Z (IntPtr jnienv, IntPtr native__this, bool userCanRetry)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Com.Pgyersdk.Update.PgyUpdateManager.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.SetUserCanRetry (userCanRetry));
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.pgyersdk.update']/class[@name='PgyUpdateManager$Builder']/method[@name='setUserCanRetry' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setUserCanRetry", "(Z)Lcom/pgyersdk/update/PgyUpdateManager$Builder;", "GetSetUserCanRetry_ZHandler")]
			public virtual unsafe global::Com.Pgyersdk.Update.PgyUpdateManager.Builder SetUserCanRetry (bool userCanRetry)
			{

				const string __id = "setUserCanRetry.(Z)Lcom/pgyersdk/update/PgyUpdateManager$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Packs the flag as a JNI boolean. The Java method returns a builder, so this
					// setter can be chained with the others before Register.
					__args [0] = new JniArgumentValue (userCanRetry);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Pgyersdk.Update.PgyUpdateManager.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

		}
	}
}
