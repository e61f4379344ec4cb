/*
 * Drives the update-check and feedback types through a local release file and through console
 * output. App records every listener callback in order, so the tests can compare exact call
 * sequences, and Output captures console writes made during an action. The update test compares
 * the release file's version code 10 with the running version 9. It then checks the download
 * callbacks and that the install output contains the downloaded file's path. The feedback test
 * sets values both on FeedbackActivity's statics and on the builder, and checks where each appears
 * in the printed screen. The environment variable, PackageInfo.VersionCode and the feedback
 * statics are process-wide and are not reset afterwards.
 */
using Android.Content.PM;
using Com.Pgyersdk.Feedback;
using Com.Pgyersdk.Update;
using Com.Pgyersdk.Update.Javabean;
using Xunit;

namespace Tests;

public class PgyersdkTests
{
    /// <summary>
    /// Implements both listener interfaces so one object can be registered for update checks and
    /// downloads and record them in one list.
    /// </summary>
    class App : Java.Lang.Object, IUpdateManagerListener, IDownloadFileListener
    {
        public readonly List<string> Calls = new();
        public AppBean? Bean;
        public Android.Net.Uri? File;
        public void OnUpdateAvailable(AppBean appBean) { Bean = appBean; Calls.Add("update"); }
        public void OnNoUpdateAvailable() => Calls.Add("none");
        public void CheckUpdateFailed(string message) => Calls.Add("failed: " + message);
        public void OnProgressUpdate(int percent) => Calls.Add(percent + "%");
        public void DownloadSuccessful(Android.Net.Uri uri) { File = uri; Calls.Add("downloaded"); }
        public void DownloadFailed() => Calls.Add("download failed");
    }

    /// <summary>
    /// Console.Out is restored in finally, so a throwing action still leaves the console as it was.
    /// </summary>
    static string Output(Action action)
    {
        var old = Console.Out;
        var text = new StringWriter();
        Console.SetOut(text);
        try { action(); } finally { Console.SetOut(old); }
        return text.ToString();
    }

    [Fact]
    public void NewerBuildIsReportedDownloadedAndInstalled()
    {
        // The release file, in its own folder with the APK it names, is newer than the running app.
        var dir = Directory.CreateTempSubdirectory().FullName;
        File.WriteAllText(Path.Combine(dir, "new.apk"), "apk bytes");
        File.WriteAllText(Path.Combine(dir, "release.json"), """{"versionCode": "10", "versionName": "2.0", "releaseNote": "Fixes", "downloadURL": "new.apk"}""");
        Environment.SetEnvironmentVariable("PGYER_RELEASE_FILE", Path.Combine(dir, "release.json"));
        // One below the release file's versionCode, so an update is available.
        PackageInfo.VersionCode = 9;
        var app = new App();
        // The test asserts right after Register, so the check's callback is expected before
        // Register returns.
        new PgyUpdateManager.Builder().SetForced(true).SetDeleteHistroyApk(true)
            .SetUpdateManagerListener(app).SetDownloadFileListener(app).Register();
        Assert.Equal(["update"], app.Calls);
        Assert.Equal(("10", "2.0", "Fixes", true), (app.Bean!.VersionCode, app.Bean.VersionName, app.Bean.ReleaseNote, app.Bean.ShouldForceToUpdate));

        PgyUpdateManager.DownLoadApk(app.Bean.DownloadURL);
        Assert.Equal(["update", "100%", "downloaded"], app.Calls);
        // LocalPath turns the downloaded file URI into a plain path, which the install output must
        // contain.
        Assert.Contains(new Uri(app.File!.ToString()!).LocalPath, Output(() => PgyUpdateManager.InstallApk(app.File)));
    }

    [Fact]
    public void FeedbackScreenShowsItsTypeAndSettings()
    {
        FeedbackActivity.SetBarButtonPressedColor("#555555");
        FeedbackActivity.SetColorPickerBackgroundColor("#222222");
        FeedbackActivity.SetBarImmersive(Java.Lang.Boolean.True);
        var manager = new PgyerFeedbackManager.PgyerFeedbackBuilder()
            .SetDisplayType(PgyerFeedbackManager.TYPE.ValueOf("DIALOG_TYPE"))
            .SetColorDialogTitle("#FFFFFF").SetColorTitleBg("#333333")
            .SetBarBackgroundColor("#444444").SetMoreParam("user", "u1").Builder();
        // Builder() also makes the new manager the shared Instance.
        Assert.Same(manager, PgyerFeedbackManager.Instance);
        var screen = Output(manager.Invoke);
        // The bar colour comes from the builder; the rest come from the activity.
        Assert.Contains("Feedback dialog: title colour #FFFFFF on #333333", screen);
        Assert.Contains("bar #444444, pressed #555555, immersive True, colour picker #222222", screen);
        Assert.Contains("user = u1", screen);

        // Values() is ordered, with DIALOG_TYPE second, which is why index 1 is DialogType.
        Assert.Equal(["ACTIVITY_TYPE", "DIALOG_TYPE"], PgyerFeedbackManager.TYPE.Values().Select(t => t.ToString()));
        Assert.Same(PgyerFeedbackManager.TYPE.DialogType, PgyerFeedbackManager.TYPE.Values()[1]);
    }
}
