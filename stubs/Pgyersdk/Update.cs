// Stand-in for the update/feedback SDK's Java classes in com.pgyersdk.update (PgyUpdateManager,
// its Builder, AppBean). No server: the latest build is described by a local JSON file that the
// PGYER_RELEASE_FILE environment variable names, e.g.
// {"versionCode": "3", "versionName": "1.2", "releaseNote": "...", "downloadURL": "app-1.2.apk"},
// where downloadURL is a local path, relative to the JSON file's folder. Downloads go to pgyersdk/ in the temp folder.
using System.Runtime.CompilerServices;
using System.Text.Json;
using Android.Content.PM;
using Android.Runtime;

namespace Pgyersdk
{
	sealed class AppBean
	{
		public string? DownloadURL, ReleaseNote, VersionCode, VersionName;
		public bool ShouldForceToUpdate;
	}

	sealed class UpdateBuilder
	{
		public bool DeleteHistroyApk, Forced, UserCanRetry;
		public CallableWrapper? UpdateListener, DownloadListener;
	}

	// A PgyUpdateManager object, as Builder.register() returns it.
	sealed class UpdateManager;

	static class Update
	{
		const string Manager = "com/pgyersdk/update/PgyUpdateManager", Builder = "com/pgyersdk/update/PgyUpdateManager$Builder";
		static readonly string downloads = Path.Combine(Path.GetTempPath(), "pgyersdk");
		static UpdateBuilder? registered;

		[ModuleInitializer]
		internal static void Load()
		{
			JNIEnv.Classes[Manager] = CallManager;
			JNIEnv.Classes[Builder] = CallBuilder;
			JNIEnv.Classes["com/pgyersdk/update/javabean/AppBean"] = CallAppBean;
		}

		static object? CallManager(string id, object? self, object?[] a)
		{
			switch (id) {
			case "downLoadApk.(Ljava/lang/String;)V": Download((string)a[0]!); break;
			// Installing opens the APK with the package installer.
			case "installApk.(Landroid/net/Uri;)V": Console.WriteLine($"Package installer opens {a[0]}"); break;
			case "register.()V": Check(new UpdateBuilder()); break;
			case "register.(Lcom/pgyersdk/update/UpdateManagerListener;)V": Check(new UpdateBuilder { UpdateListener = (CallableWrapper?)a[0] }); break;
			case "unRegister.()V": registered = null; break;
			default: throw new MissingMethodException(Manager, id);
			}
			return null;
		}

		static object? CallBuilder(string id, object? self, object?[] a)
		{
			const string B = ")L" + Builder + ";";
			if (id == "()V")
				return new UpdateBuilder();
			var b = (UpdateBuilder)self!;
			switch (id) {
			case "register.()L" + Manager + ";": Check(b); return new UpdateManager();
			case "setDeleteHistroyApk.(Z" + B: b.DeleteHistroyApk = (bool)a[0]!; break;
			case "setForced.(Z" + B: b.Forced = (bool)a[0]!; break;
			case "setUserCanRetry.(Z" + B: b.UserCanRetry = (bool)a[0]!; break;
			case "setUpdateManagerListener.(Lcom/pgyersdk/update/UpdateManagerListener;" + B: b.UpdateListener = (CallableWrapper?)a[0]; break;
			case "setDownloadFileListener.(Lcom/pgyersdk/update/DownloadFileListener;" + B: b.DownloadListener = (CallableWrapper?)a[0]; break;
			default: throw new MissingMethodException(Builder, id);
			}
			return b;
		}

		static object? CallAppBean(string id, object? self, object?[] a)
		{
			if (id == "()V")
				return new AppBean();
			var bean = (AppBean)self!;
			switch (id) {
			case "getDownloadURL.()Ljava/lang/String;": return bean.DownloadURL;
			case "getReleaseNote.()Ljava/lang/String;": return bean.ReleaseNote;
			case "getVersionCode.()Ljava/lang/String;": return bean.VersionCode;
			case "getVersionName.()Ljava/lang/String;": return bean.VersionName;
			case "isShouldForceToUpdate.()Z": return bean.ShouldForceToUpdate;
			case "setDownloadURL.(Ljava/lang/String;)V": bean.DownloadURL = (string?)a[0]; break;
			case "setReleaseNote.(Ljava/lang/String;)V": bean.ReleaseNote = (string?)a[0]; break;
			case "setVersionCode.(Ljava/lang/String;)V": bean.VersionCode = (string?)a[0]; break;
			case "setVersionName.(Ljava/lang/String;)V": bean.VersionName = (string?)a[0]; break;
			case "setShouldForceToUpdate.(Z)V": bean.ShouldForceToUpdate = (bool)a[0]!; break;
			default: throw new MissingMethodException("com/pgyersdk/update/javabean/AppBean", id);
			}
			return null;
		}

		// Reads the latest build and tells the listener whether it is newer than the running app;
		// with no listener, the SDK's own dialog offers the update.
		static void Check(UpdateBuilder b)
		{
			registered = b;
			AppBean bean;
			bool newer;
			try {
				string file = Environment.GetEnvironmentVariable("PGYER_RELEASE_FILE") ?? throw new InvalidOperationException("PGYER_RELEASE_FILE is not set");
				bean = JsonSerializer.Deserialize<AppBean>(File.ReadAllText(file), new JsonSerializerOptions { IncludeFields = true, PropertyNameCaseInsensitive = true })!;
				bean.DownloadURL = Path.GetFullPath(bean.DownloadURL!, Path.GetDirectoryName(Path.GetFullPath(file))!);
				bean.ShouldForceToUpdate |= b.Forced;
				newer = int.Parse(bean.VersionCode!) > PackageInfo.VersionCode;
			} catch (Exception e) {
				b.UpdateListener?.Call("checkUpdateFailed.(Ljava/lang/String;)V", e.Message);
				return;
			}
			if (!newer)
				b.UpdateListener?.Call("onNoUpdateAvailable.()V");
			else if (b.UpdateListener != null)
				b.UpdateListener.Call("onUpdateAvailable.(Lcom/pgyersdk/update/javabean/AppBean;)V", bean);
			else
				Console.WriteLine($"New version {bean.VersionName}: {bean.ReleaseNote} [Update]" + (bean.ShouldForceToUpdate ? "" : " [Later]"));
		}

		// Copies the file at the URL into the download folder, reporting progress and the file to
		// the registered download listener; with none, the SDK's own dialog tells of a failure.
		static void Download(string url)
		{
			var b = registered ?? new UpdateBuilder();
			Directory.CreateDirectory(downloads);
			if (b.DeleteHistroyApk)
				foreach (var old in Directory.GetFiles(downloads, "*.apk"))
					File.Delete(old);
			string target = Path.Combine(downloads, Path.GetFileName(url));
			try {
				using var from = File.OpenRead(url);
				using var to = File.Create(target);
				var buffer = new byte[4096];
				for (int n; (n = from.Read(buffer)) > 0;) {
					to.Write(buffer, 0, n);
					b.DownloadListener?.Call("onProgressUpdate.(I)V", (int)(to.Length * 100 / from.Length));
				}
			} catch (Exception e) when (e is IOException or UnauthorizedAccessException) {
				if (b.DownloadListener != null)
					b.DownloadListener.Call("downloadFailed.()V");
				else
					Console.WriteLine("Download failed " + (b.UserCanRetry ? "[Retry] [Cancel]" : "[OK]"));
				return;
			}
			b.DownloadListener?.Call("downloadSuccessful.(Landroid/net/Uri;)V", new Uri(target));
		}
	}
}
