/*
 * Lets Java code call a managed download listener. The interface declares three callbacks, each
 * registered with its Java method name and JNI signature, and each attribute names a handler
 * getter in the invoker class. Each getter creates, on its first call, a delegate wrapping a
 * static thunk, keeps it in a static field and returns it. Each thunk turns the raw Java object
 * handle into the managed listener, without taking ownership of the handle, and forwards the call
 * to it.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Pgyersdk.Update {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.pgyersdk.update']/interface[@name='DownloadFileListener']"
	[Register ("com/pgyersdk/update/DownloadFileListener", DoNotGenerateAcw=true)]
	public partial interface IDownloadFileListener {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pgyersdk.update']/interface[@name='DownloadFileListener']/method[@name='downloadFailed' and count(parameter)=0]"
		[Register ("downloadFailed", "()V", "GetDownloadFailedHandler:Com.Pgyersdk.Update.IDownloadFileListenerInvoker, ComPgyersdk")]
		void DownloadFailed ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pgyersdk.update']/interface[@name='DownloadFileListener']/method[@name='downloadSuccessful' and count(parameter)=1 and parameter[1][@type='android.net.Uri']]"
		[Register ("downloadSuccessful", "(Landroid/net/Uri;)V", "GetDownloadSuccessful_Landroid_net_Uri_Handler:Com.Pgyersdk.Update.IDownloadFileListenerInvoker, ComPgyersdk")]
		void DownloadSuccessful (global::Android.Net.Uri uri);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pgyersdk.update']/interface[@name='DownloadFileListener']/method[@name='onProgressUpdate' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("onProgressUpdate", "(I)V", "GetOnProgressUpdate_IHandler:Com.Pgyersdk.Update.IDownloadFileListenerInvoker, ComPgyersdk")]
		void OnProgressUpdate (int percent);
	}

	/// <summary>
	/// Holds the callbacks through which Java reaches a managed listener, as
	/// IUpdateManagerListenerInvoker does.
	/// </summary>
	internal static class IDownloadFileListenerInvoker {

		/// <summary>
		/// Cached delegate for downloadFailed; null until its getter first runs.
		/// </summary>
		static Delegate cb_downloadFailed;
		static Delegate GetDownloadFailedHandler ()
		{
			// Built only on the first call; later calls return the same stored delegate.
			if (cb_downloadFailed == null)
				cb_downloadFailed = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_DownloadFailed);
			return cb_downloadFailed;
		}

		/// <summary>
		/// Matches the "()V" signature: only the JNI environment and the listener's handle arrive,
		/// with no arguments.
		/// </summary>
		static void n_DownloadFailed (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer leaves ownership of the handle with the Java caller.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Pgyersdk.Update.IDownloadFileListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.DownloadFailed ();
		}

		static Delegate cb_downloadSuccessful_Landroid_net_Uri_;
		static Delegate GetDownloadSuccessful_Landroid_net_Uri_Handler ()
		{
			if (cb_downloadSuccessful_Landroid_net_Uri_ == null)
				cb_downloadSuccessful_Landroid_net_Uri_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_DownloadSuccessful_Landroid_net_Uri_);
			return cb_downloadSuccessful_Landroid_net_Uri_;
		}

		/// <summary>
		/// Matches "(Landroid/net/Uri;)V": the third pointer is the handle of the Java Uri.
		/// </summary>
		static void n_DownloadSuccessful_Landroid_net_Uri_ (IntPtr jnienv, IntPtr native__this, IntPtr native_uri)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Pgyersdk.Update.IDownloadFileListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Uri handle is wrapped the same way, also without taking ownership.
			var uri = global::Java.Lang.Object.GetObject<global::Android.Net.Uri> (native_uri, JniHandleOwnership.DoNotTransfer);
			__this.DownloadSuccessful (uri);
		}

		static Delegate cb_onProgressUpdate_I;
		static Delegate GetOnProgressUpdate_IHandler ()
		{
			if (cb_onProgressUpdate_I == null)
				cb_onProgressUpdate_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_OnProgressUpdate_I);
			return cb_onProgressUpdate_I;
		}

		/// <summary>
		/// Matches "(I)V": the percent arrives as a plain int, so it is passed on without
		/// conversion.
		/// </summary>
		static void n_OnProgressUpdate_I (IntPtr jnienv, IntPtr native__this, int percent)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Pgyersdk.Update.IDownloadFileListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnProgressUpdate (percent);
		}
	}
}
