/*
 * Binds a Java activity class to managed code over JNI. The static _members table is keyed by the
 * Java class name, and it resolves the constructor and each static method by name and signature.
 * The parameterless constructor creates and binds a Java instance. The remaining methods each
 * forward one argument to a static Java method: three take a string and one takes a Boolean. Each
 * string is copied into a JNI local reference, which is deleted in a finally block once the call
 * returns or throws.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Java.Lang;

namespace Com.Pgyersdk.Feedback
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.pgyersdk.feedback']/class[@name='FeedbackActivity']"
    [global::Android.Runtime.Register("com/pgyersdk/feedback/FeedbackActivity", DoNotGenerateAcw=true)]
    public class FeedbackActivity : global::Android.App.Activity
    {
        /// <summary>
        /// Every call in this class resolves through this table, so the string must name the Java
        /// class that owns those methods. The new modifier hides the base class's own table.
        /// </summary>
        internal static new readonly Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/pgyersdk/feedback/FeedbackActivity", typeof (FeedbackActivity));
        internal static IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get {
                return _members;
            }
        }

        /// <summary>
        /// ThresholdClass and ThresholdType report this wrapper's own Java class and managed type
        /// to the base class.
        /// </summary>
        protected override IntPtr ThresholdClass {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        protected override global::System.Type ThresholdType {
            get {
                return _members.ManagedPeerType;
            }
        }

        /// <summary>
        /// Wraps an existing Java object instead of creating one; transfer states whether this
        /// wrapper takes ownership of javaReference.
        /// </summary>
        protected FeedbackActivity (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.pgyersdk.feedback']/class[@name='FeedbackActivity']/constructor[@name='FeedbackActivity' and count(parameter)=0]"
        [Register (".ctor", "()V", "")]
        public unsafe FeedbackActivity () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // JNI signature of a constructor with no parameters and a void return.
            const string __id = "()V";
            // A nonzero Handle means a Java object is already bound to this wrapper, so it returns
            // early rather than creating a second one.
            if (Handle != IntPtr.Zero)
                return;
            try {
                // Using GetType() rather than the declared type lets a managed subclass get its
                // own Java peer. The handle must be set before FinishCreateInstance runs the Java
                // constructor, and TransferLocalRef gives ownership of the local reference to this
                // wrapper.
                var __o = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
                SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance (__id, this, null);
            } finally {
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.pgyersdk.feedback']/class[@name='FeedbackActivity']/method[@name='setBarBackgroundColor' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register ("setBarBackgroundColor", "(Ljava/lang/String;)V", "")]
        public static unsafe void SetBarBackgroundColor (string strColor)
        {
            // The key is the Java method name followed by its JNI signature: one java.lang.String
            // argument and a void return.
            const string __id = "setBarBackgroundColor.(Ljava/lang/String;)V";
            IntPtr native_strColor = Android.Runtime.JNIEnv.NewString (strColor);
            try {
                // One stack slot for the single argument; it lives only until this method returns.
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_strColor);
                _members.StaticMethods.InvokeVoidMethod (__id, __args);
            } finally {
                // Runs even if the Java method throws, so the local string reference is always
                // released.
                Android.Runtime.JNIEnv.DeleteLocalRef (native_strColor);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.pgyersdk.feedback']/class[@name='FeedbackActivity']/method[@name='setBarButtonPressedColor' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register ("setBarButtonPressedColor", "(Ljava/lang/String;)V", "")]
        public static unsafe void SetBarButtonPressedColor (string strColor)
        {
            const string __id = "setBarButtonPressedColor.(Ljava/lang/String;)V";
            IntPtr native_strColor = Android.Runtime.JNIEnv.NewString (strColor);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_strColor);
                _members.StaticMethods.InvokeVoidMethod (__id, __args);
            } finally {
                Android.Runtime.JNIEnv.DeleteLocalRef (native_strColor);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.pgyersdk.feedback']/class[@name='FeedbackActivity']/method[@name='setBarImmersive' and count(parameter)=1 and parameter[1][@type='java.lang.Boolean']]"
        [Register ("setBarImmersive", "(Ljava/lang/Boolean;)V", "")]
        public static unsafe void SetBarImmersive (global::Java.Lang.Boolean immersive)
        {
            const string __id = "setBarImmersive.(Ljava/lang/Boolean;)V";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // A null Boolean goes to Java as a null reference. Otherwise the object's existing
                // handle is passed, so no new reference is created and there is nothing to delete
                // afterwards.
                __args [0] = new JniArgumentValue ((immersive == null) ? IntPtr.Zero : ((global::Java.Lang.Object) immersive).Handle);
                _members.StaticMethods.InvokeVoidMethod (__id, __args);
            } finally {
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.pgyersdk.feedback']/class[@name='FeedbackActivity']/method[@name='setColorPickerBackgroundColor' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register ("setColorPickerBackgroundColor", "(Ljava/lang/String;)V", "")]
        public static unsafe void SetColorPickerBackgroundColor (string strColor)
        {
            const string __id = "setColorPickerBackgroundColor.(Ljava/lang/String;)V";
            IntPtr native_strColor = Android.Runtime.JNIEnv.NewString (strColor);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_strColor);
                _members.StaticMethods.InvokeVoidMethod (__id, __args);
            } finally {
                Android.Runtime.JNIEnv.DeleteLocalRef (native_strColor);
            }
        }

    }
}
