/*
 * Binds the Java interface com.pgyersdk.update.UpdateManagerListener so that a managed class can
 * receive the results of an update check. Each interface method's Register attribute gives the
 * Java method name, its JNI signature and a connector naming a static getter in
 * IUpdateManagerListenerInvoker. The runtime calls that getter to get a delegate, and a Java call
 * on the listener then reaches the matching n_ method. Each n_ method turns the raw JNI handles
 * back into managed objects (the listener peer, the message string, the AppBean wrapper) and calls
 * the interface method on the listener. Every handle is read with DoNotTransfer, so the Java
 * caller keeps its references.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Pgyersdk.Update {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.pgyersdk.update']/interface[@name='UpdateManagerListener']"
	[Register ("com/pgyersdk/update/UpdateManagerListener", DoNotGenerateAcw=true)]
	public partial interface IUpdateManagerListener {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pgyersdk.update']/interface[@name='UpdateManagerListener']/method[@name='checkUpdateFailed' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("checkUpdateFailed", "(Ljava/lang/String;)V", "GetCheckUpdateFailed_Ljava_lang_String_Handler:Com.Pgyersdk.Update.IUpdateManagerListenerInvoker, ComPgyersdk")]
		void CheckUpdateFailed (string message);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pgyersdk.update']/interface[@name='UpdateManagerListener']/method[@name='onNoUpdateAvailable' and count(parameter)=0]"
		[Register ("onNoUpdateAvailable", "()V", "GetOnNoUpdateAvailableHandler:Com.Pgyersdk.Update.IUpdateManagerListenerInvoker, ComPgyersdk")]
		void OnNoUpdateAvailable ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pgyersdk.update']/interface[@name='UpdateManagerListener']/method[@name='onUpdateAvailable' and count(parameter)=1 and parameter[1][@type='com.pgyersdk.update.javabean.AppBean']]"
		[Register ("onUpdateAvailable", "(Lcom/pgyersdk/update/javabean/AppBean;)V", "GetOnUpdateAvailable_Lcom_pgyersdk_update_javabean_AppBean_Handler:Com.Pgyersdk.Update.IUpdateManagerListenerInvoker, ComPgyersdk")]
		void OnUpdateAvailable (global::Com.Pgyersdk.Update.Javabean.AppBean appBean);
	}

	/// <summary>
	/// Holds the callbacks through which Java reaches a managed listener; the connectors on the
	/// interface's methods name them. Only Java-to-managed calls are kept: no Java-made listener
	/// is ever handed to managed code here.
	/// </summary>
	internal static class IUpdateManagerListenerInvoker {

		static Delegate cb_checkUpdateFailed_Ljava_lang_String_;
		/// <summary>
		/// Builds the delegate on first use and caches it in the field above, so later requests get
		/// the same instance. The three IntPtr parameters of the Action match the JNI environment,
		/// the Java object and the single string argument of the (Ljava/lang/String;)V signature.
		/// </summary>
		static Delegate GetCheckUpdateFailed_Ljava_lang_String_Handler ()
		{
			if (cb_checkUpdateFailed_Ljava_lang_String_ == null)
				cb_checkUpdateFailed_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_CheckUpdateFailed_Ljava_lang_String_);
			return cb_checkUpdateFailed_Ljava_lang_String_;
		}

		static void n_CheckUpdateFailed_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_message)
		{
			// Resolves the Java object to its existing managed peer, the app's listener, rather
			// than making a new wrapper.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Pgyersdk.Update.IUpdateManagerListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the Java string into a managed string and leaves the caller's reference for
			// the caller to release.
			string message = JNIEnv.GetString (native_message, JniHandleOwnership.DoNotTransfer);
			__this.CheckUpdateFailed (message);
		}

		static Delegate cb_onNoUpdateAvailable;
		/// <summary>
		/// Uses the same lazy caching as above, but with a two-IntPtr delegate, because the ()V
		/// method carries nothing beyond the environment and the object.
		/// </summary>
		static Delegate GetOnNoUpdateAvailableHandler ()
		{
			if (cb_onNoUpdateAvailable == null)
				cb_onNoUpdateAvailable = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnNoUpdateAvailable);
			return cb_onNoUpdateAvailable;
		}

		static void n_OnNoUpdateAvailable (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Pgyersdk.Update.IUpdateManagerListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnNoUpdateAvailable ();
		}

		static Delegate cb_onUpdateAvailable_Lcom_pgyersdk_update_javabean_AppBean_;
		static Delegate GetOnUpdateAvailable_Lcom_pgyersdk_update_javabean_AppBean_Handler ()
		{
			if (cb_onUpdateAvailable_Lcom_pgyersdk_update_javabean_AppBean_ == null)
				cb_onUpdateAvailable_Lcom_pgyersdk_update_javabean_AppBean_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnUpdateAvailable_Lcom_pgyersdk_update_javabean_AppBean_);
			return cb_onUpdateAvailable_Lcom_pgyersdk_update_javabean_AppBean_;
		}

		static void n_OnUpdateAvailable_Lcom_pgyersdk_update_javabean_AppBean_ (IntPtr jnienv, IntPtr native__this, IntPtr native_appBean)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Pgyersdk.Update.IUpdateManagerListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The bean's reference stays with the Java caller, so the wrapper makes its own.
			var appBean = global::Java.Lang.Object.GetObject<global::Com.Pgyersdk.Update.Javabean.AppBean> (native_appBean, JniHandleOwnership.DoNotTransfer);
			__this.OnUpdateAvailable (appBean);
		}
	}
}
