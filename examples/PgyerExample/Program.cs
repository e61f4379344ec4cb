// An app's part with the 003 binding: it sets the feedback options and invokes feedback, then
// checks for an update with both listeners, downloads the new APK and installs it. The release
// file that stands for the server's answer is named by PGYER_RELEASE_FILE (see release-*.json).
using System;
using Android.Content.PM;
using Com.Pgyersdk.Feedback;
using Com.Pgyersdk.Update;
using Com.Pgyersdk.Update.Javabean;

// What the app's manifest declares.
PackageInfo.VersionCode = 2;
PackageInfo.VersionName = "1.1";

FeedbackActivity.SetBarBackgroundColor("#2196F3");
FeedbackActivity.SetBarButtonPressedColor("#1976D2");
FeedbackActivity.SetColorPickerBackgroundColor("#FAFAFA");
FeedbackActivity.SetBarImmersive(Java.Lang.Boolean.True);
new PgyerFeedbackManager.PgyerFeedbackBuilder()
	.SetDisplayType(PgyerFeedbackManager.TYPE.ValueOf("DIALOG_TYPE"))
	.SetColorDialogTitle("#FFFFFF")
	.SetColorTitleBg("#3F51B5")
	.SetMoreParam("user", "demo")
	.Builder();
PgyerFeedbackManager.Instance.Invoke();

var app = new App();
new PgyUpdateManager.Builder()
	.SetDeleteHistroyApk(true)
	.SetUpdateManagerListener(app)
	.SetDownloadFileListener(app)
	.Register();

class App : Java.Lang.Object, IUpdateManagerListener, IDownloadFileListener
{
	public void OnUpdateAvailable(AppBean appBean)
	{
		Console.WriteLine($"New version {appBean.VersionName} ({appBean.VersionCode}, running {PackageInfo.VersionName})"
			+ (appBean.ShouldForceToUpdate ? ", required" : "") + $": {appBean.ReleaseNote}");
		PgyUpdateManager.DownLoadApk(appBean.DownloadURL);
	}

	public void OnNoUpdateAvailable() => Console.WriteLine($"No update: {PackageInfo.VersionName} is the latest");

	public void CheckUpdateFailed(string message) => Console.WriteLine("Update check failed: " + message);

	public void OnProgressUpdate(int percent) => Console.WriteLine($"Downloading {percent}%");

	public void DownloadSuccessful(Android.Net.Uri uri)
	{
		Console.WriteLine($"Downloaded {uri}");
		PgyUpdateManager.InstallApk(uri);
	}

	public void DownloadFailed() => Console.WriteLine("Download failed");
}
