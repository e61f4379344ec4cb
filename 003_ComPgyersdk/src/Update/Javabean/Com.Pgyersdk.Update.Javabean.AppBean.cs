/*
 * Wraps a Java object that carries an app update's download URL, release note, forced-update flag,
 * version code and version name. Control runs both ways. Each managed property calls the matching
 * Java getter or setter through the shared _members table, while the static n_ methods let Java
 * call back into a managed subclass that overrides those properties. The Register attribute on
 * each accessor names a Get...Handler method, which builds the callback delegate on first use and
 * caches it in a static field. Strings cross the boundary as JNI local references, created with
 * NewString and read with GetString.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;
using Java.Lang;

namespace Com.Pgyersdk.Update.Javabean
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.pgyersdk.update.javabean']/class[@name='AppBean']"
    [global::Android.Runtime.Register("com/pgyersdk/update/javabean/AppBean", DoNotGenerateAcw=true)]
    public class AppBean : global::Java.Lang.Object
    {
        /// <summary>
        /// Cached callback delegate for getDownloadURL; it stays null until
        /// GetGetDownloadURLHandler is first called and is then reused for every later request.
        /// </summary>
        static Delegate cb_getDownloadURL;
#pragma warning disable 0169
        /// <summary>
        /// Named in the Register attribute on the DownloadURL getter; it wraps n_GetDownloadURL in
        /// a delegate only once.
        /// </summary>
        static Delegate GetGetDownloadURLHandler ()
        {
            if (cb_getDownloadURL == null)
                cb_getDownloadURL = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetDownloadURL);
            return cb_getDownloadURL;
        }
#pragma warning restore 0169
        /// <summary>
        /// Entry point when Java calls getDownloadURL on an object whose managed type overrides
        /// DownloadURL. GetObject maps native__this back to its managed wrapper without taking
        /// ownership, because the reference belongs to the Java caller. The managed property is
        /// then read and returned as a new Java string reference.
        /// </summary>
        static IntPtr n_GetDownloadURL (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Pgyersdk.Update.Javabean.AppBean __this = global::Java.Lang.Object.GetObject<global::Com.Pgyersdk.Update.Javabean.AppBean> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return Android.Runtime.JNIEnv.NewString (__this.DownloadURL);
        }

        static Delegate cb_setDownloadURL_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetSetDownloadURL_Ljava_lang_String_Handler ()
        {
            if (cb_setDownloadURL_Ljava_lang_String_ == null)
                cb_setDownloadURL_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetDownloadURL_Ljava_lang_String_);
            return cb_setDownloadURL_Ljava_lang_String_;
        }
#pragma warning restore 0169
        /// <summary>
        /// Reverse of the getter callback. The incoming Java string is copied to a managed string
        /// without taking its reference, then assigned through the property so that an overriding
        /// setter runs.
        /// </summary>
        static void n_SetDownloadURL_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_downloadURL)
        {
            global::Com.Pgyersdk.Update.Javabean.AppBean __this = global::Java.Lang.Object.GetObject<global::Com.Pgyersdk.Update.Javabean.AppBean> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string downloadURL = Android.Runtime.JNIEnv.GetString (native_downloadURL, JniHandleOwnership.DoNotTransfer);
            __this.DownloadURL = downloadURL;
        }

        /// <summary>
        /// Same lazy caching as cb_getDownloadURL, for getReleaseNote.
        /// </summary>
        static Delegate cb_getReleaseNote;
#pragma warning disable 0169
        static Delegate GetGetReleaseNoteHandler ()
        {
            if (cb_getReleaseNote == null)
                cb_getReleaseNote = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetReleaseNote);
            return cb_getReleaseNote;
        }
#pragma warning restore 0169
        /// <summary>
        /// Java-to-managed getter for ReleaseNote; it works the same way as n_GetDownloadURL.
        /// </summary>
        static IntPtr n_GetReleaseNote (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Pgyersdk.Update.Javabean.AppBean __this = global::Java.Lang.Object.GetObject<global::Com.Pgyersdk.Update.Javabean.AppBean> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return Android.Runtime.JNIEnv.NewString (__this.ReleaseNote);
        }

        static Delegate cb_setReleaseNote_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetSetReleaseNote_Ljava_lang_String_Handler ()
        {
            if (cb_setReleaseNote_Ljava_lang_String_ == null)
                cb_setReleaseNote_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetReleaseNote_Ljava_lang_String_);
            return cb_setReleaseNote_Ljava_lang_String_;
        }
#pragma warning restore 0169
        /// <summary>
        /// Copies the Java string without owning its reference and stores it through the
        /// ReleaseNote property.
        /// </summary>
        static void n_SetReleaseNote_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_releaseNote)
        {
            global::Com.Pgyersdk.Update.Javabean.AppBean __this = global::Java.Lang.Object.GetObject<global::Com.Pgyersdk.Update.Javabean.AppBean> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string releaseNote = Android.Runtime.JNIEnv.GetString (native_releaseNote, JniHandleOwnership.DoNotTransfer);
            __this.ReleaseNote = releaseNote;
        }

        static Delegate cb_isShouldForceToUpdate;
#pragma warning disable 0169
        static Delegate GetIsShouldForceToUpdateHandler ()
        {
            // The delegate returns bool because the Java method returns a primitive boolean, which
            // needs no reference conversion.
            if (cb_isShouldForceToUpdate == null)
                cb_isShouldForceToUpdate = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsShouldForceToUpdate);
            return cb_isShouldForceToUpdate;
        }
#pragma warning restore 0169
        /// <summary>
        /// Returns the managed flag directly, since a JNI boolean maps straight to a C# bool.
        /// </summary>
        static bool n_IsShouldForceToUpdate (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Pgyersdk.Update.Javabean.AppBean __this = global::Java.Lang.Object.GetObject<global::Com.Pgyersdk.Update.Javabean.AppBean> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.ShouldForceToUpdate;
        }

        /// <summary>
        /// The _Z suffix matches the JNI signature letter Z used below, a primitive boolean
        /// parameter.
        /// </summary>
        static Delegate cb_setShouldForceToUpdate_Z;
#pragma warning disable 0169
        static Delegate GetSetShouldForceToUpdate_ZHandler ()
        {
            if (cb_setShouldForceToUpdate_Z == null)
                cb_setShouldForceToUpdate_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetShouldForceToUpdate_Z);
            return cb_setShouldForceToUpdate_Z;
        }
#pragma warning restore 0169
        /// <summary>
        /// No string conversion is needed here: shouldForceToUpdate arrives as a bool and is
        /// assigned as is.
        /// </summary>
        static void n_SetShouldForceToUpdate_Z (IntPtr jnienv, IntPtr native__this, bool shouldForceToUpdate)
        {
            global::Com.Pgyersdk.Update.Javabean.AppBean __this = global::Java.Lang.Object.GetObject<global::Com.Pgyersdk.Update.Javabean.AppBean> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.ShouldForceToUpdate = shouldForceToUpdate;
        }

        static Delegate cb_getVersionCode;
#pragma warning disable 0169
        static Delegate GetGetVersionCodeHandler ()
        {
            if (cb_getVersionCode == null)
                cb_getVersionCode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetVersionCode);
            return cb_getVersionCode;
        }
#pragma warning restore 0169
        /// <summary>
        /// VersionCode is a string on the Java side as well, so it is returned as a new Java string
        /// reference, not as a number.
        /// </summary>
        static IntPtr n_GetVersionCode (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Pgyersdk.Update.Javabean.AppBean __this = global::Java.Lang.Object.GetObject<global::Com.Pgyersdk.Update.Javabean.AppBean> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return Android.Runtime.JNIEnv.NewString (__this.VersionCode);
        }

        static Delegate cb_setVersionCode_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetSetVersionCode_Ljava_lang_String_Handler ()
        {
            if (cb_setVersionCode_Ljava_lang_String_ == null)
                cb_setVersionCode_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetVersionCode_Ljava_lang_String_);
            return cb_setVersionCode_Ljava_lang_String_;
        }
#pragma warning restore 0169
        /// <summary>
        /// Copies the Java version code string and stores it through the managed property.
        /// </summary>
        static void n_SetVersionCode_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_versionCode)
        {
            global::Com.Pgyersdk.Update.Javabean.AppBean __this = global::Java.Lang.Object.GetObject<global::Com.Pgyersdk.Update.Javabean.AppBean> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string versionCode = Android.Runtime.JNIEnv.GetString (native_versionCode, JniHandleOwnership.DoNotTransfer);
            __this.VersionCode = versionCode;
        }

        static Delegate cb_getVersionName;
#pragma warning disable 0169
        static Delegate GetGetVersionNameHandler ()
        {
            if (cb_getVersionName == null)
                cb_getVersionName = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetVersionName);
            return cb_getVersionName;
        }
#pragma warning restore 0169
        /// <summary>
        /// Getter callback for VersionName; it follows the same pattern as n_GetDownloadURL.
        /// </summary>
        static IntPtr n_GetVersionName (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Pgyersdk.Update.Javabean.AppBean __this = global::Java.Lang.Object.GetObject<global::Com.Pgyersdk.Update.Javabean.AppBean> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return Android.Runtime.JNIEnv.NewString (__this.VersionName);
        }

        static Delegate cb_setVersionName_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetSetVersionName_Ljava_lang_String_Handler ()
        {
            if (cb_setVersionName_Ljava_lang_String_ == null)
                cb_setVersionName_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetVersionName_Ljava_lang_String_);
            return cb_setVersionName_Ljava_lang_String_;
        }
#pragma warning restore 0169
        /// <summary>
        /// Setter callback for VersionName; the Java string is copied and its reference is left
        /// with the caller.
        /// </summary>
        static void n_SetVersionName_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_versionName)
        {
            global::Com.Pgyersdk.Update.Javabean.AppBean __this = global::Java.Lang.Object.GetObject<global::Com.Pgyersdk.Update.Javabean.AppBean> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string versionName = Android.Runtime.JNIEnv.GetString (native_versionName, JniHandleOwnership.DoNotTransfer);
            __this.VersionName = versionName;
        }

        /// <summary>
        /// Per-type JNI lookup table, keyed by the Java class name. Every property accessor and the
        /// constructor resolve their Java methods through it. The new modifier hides the base class
        /// table.
        /// </summary>
        internal static new readonly Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/pgyersdk/update/javabean/AppBean", typeof (AppBean));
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
        /// ThresholdClass and ThresholdType give the base class this wrapper's own Java class and
        /// managed type.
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
        /// Used when a Java object already exists and only needs a managed wrapper; transfer
        /// decides who owns javaReference.
        /// </summary>
        protected AppBean (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.pgyersdk.update.javabean']/class[@name='AppBean']/constructor[@name='AppBean' and count(parameter)=0]"
        [Register (".ctor", "()V", "")]
        public unsafe AppBean () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            const string __id = "()V";
            // Returns early when a Java object is already bound, so the wrapper never creates a
            // second peer.
            if (Handle != IntPtr.Zero)
                return;
            try {
                // Creates the Java object for the runtime type, which may be a managed subclass.
                // It binds the handle before FinishCreateInstance runs the Java constructor, and
                // it takes ownership of the local reference.
                var __o = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
                SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance (__id, this, null);
            } finally {
            }
        }

        public virtual unsafe string DownloadURL {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.pgyersdk.update.javabean']/class[@name='AppBean']/method[@name='getDownloadURL' and count(parameter)=0]"
            [Register ("getDownloadURL", "()Ljava/lang/String;", "GetGetDownloadURLHandler")]
            get {
                // Lookup key made of the Java method name plus its JNI signature: no arguments and
                // a String result.
                const string __id = "getDownloadURL.()Ljava/lang/String;";
                try {
                    // The call is virtual, so a Java subclass override of getDownloadURL runs.
                    var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                    // TransferLocalRef lets GetString take the returned local reference and
                    // release it after copying the text into a managed string.
                    return Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                }
            }
            // The third Register argument names the handler that supplies the callback used when a
            // managed subclass overrides this setter.
            [Register ("setDownloadURL", "(Ljava/lang/String;)V", "GetSetDownloadURL_Ljava_lang_String_Handler")]
            set {
                const string __id = "setDownloadURL.(Ljava/lang/String;)V";
                // This creates a new local reference, which the finally block below deletes
                // whether or not the Java call throws.
                IntPtr native_value = Android.Runtime.JNIEnv.NewString (value);
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    __args [0] = new JniArgumentValue (native_value);
                    _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
                } finally {
                    Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        public virtual unsafe string ReleaseNote {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.pgyersdk.update.javabean']/class[@name='AppBean']/method[@name='getReleaseNote' and count(parameter)=0]"
            [Register ("getReleaseNote", "()Ljava/lang/String;", "GetGetReleaseNoteHandler")]
            get {
                const string __id = "getReleaseNote.()Ljava/lang/String;";
                try {
                    // Same flow as the DownloadURL getter: a virtual Java call, then GetString
                    // consumes the result's local reference.
                    var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                    return Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                }
            }
            [Register ("setReleaseNote", "(Ljava/lang/String;)V", "GetSetReleaseNote_Ljava_lang_String_Handler")]
            set {
                const string __id = "setReleaseNote.(Ljava/lang/String;)V";
                IntPtr native_value = Android.Runtime.JNIEnv.NewString (value);
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    __args [0] = new JniArgumentValue (native_value);
                    _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
                } finally {
                    Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        public virtual unsafe bool ShouldForceToUpdate {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.pgyersdk.update.javabean']/class[@name='AppBean']/method[@name='isShouldForceToUpdate' and count(parameter)=0]"
            [Register ("isShouldForceToUpdate", "()Z", "GetIsShouldForceToUpdateHandler")]
            get {
                const string __id = "isShouldForceToUpdate.()Z";
                try {
                    // A boolean result is a primitive, so there is no reference to convert or
                    // release.
                    var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
                    return __rm;
                } finally {
                }
            }
            [Register ("setShouldForceToUpdate", "(Z)V", "GetSetShouldForceToUpdate_ZHandler")]
            set {
                const string __id = "setShouldForceToUpdate.(Z)V";
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    // The bool is packed directly into the argument slot. No local reference is
                    // created, so the finally block has nothing to clean up.
                    __args [0] = new JniArgumentValue (value);
                    _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
                } finally {
                }
            }
        }

        public virtual unsafe string VersionCode {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.pgyersdk.update.javabean']/class[@name='AppBean']/method[@name='getVersionCode' and count(parameter)=0]"
            [Register ("getVersionCode", "()Ljava/lang/String;", "GetGetVersionCodeHandler")]
            get {
                const string __id = "getVersionCode.()Ljava/lang/String;";
                try {
                    // VersionCode comes back from Java as a string and is returned as one, so
                    // callers that need a number must parse it.
                    var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                    return Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                }
            }
            [Register ("setVersionCode", "(Ljava/lang/String;)V", "GetSetVersionCode_Ljava_lang_String_Handler")]
            set {
                const string __id = "setVersionCode.(Ljava/lang/String;)V";
                IntPtr native_value = Android.Runtime.JNIEnv.NewString (value);
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    __args [0] = new JniArgumentValue (native_value);
                    _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
                } finally {
                    Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        public virtual unsafe string VersionName {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.pgyersdk.update.javabean']/class[@name='AppBean']/method[@name='getVersionName' and count(parameter)=0]"
            [Register ("getVersionName", "()Ljava/lang/String;", "GetGetVersionNameHandler")]
            get {
                const string __id = "getVersionName.()Ljava/lang/String;";
                try {
                    var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                    return Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                }
            }
            [Register ("setVersionName", "(Ljava/lang/String;)V", "GetSetVersionName_Ljava_lang_String_Handler")]
            set {
                const string __id = "setVersionName.(Ljava/lang/String;)V";
                // Same create, pass and delete sequence as the other string setters.
                IntPtr native_value = Android.Runtime.JNIEnv.NewString (value);
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    __args [0] = new JniArgumentValue (native_value);
                    _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
                } finally {
                    Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

    }
}
