using Android.Content.PM;
using Com.Pgyersdk.Feedback;
using Com.Pgyersdk.Update;
using Com.Pgyersdk.Update.Javabean;
using Xunit;

namespace Tests;

public class PgyersdkTests
{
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

    // Writes the release file (in its own folder, with the APK it names) and checks it as an app
    // of the given versionCode.
    static (App, string) Check(string versionCode, bool forced = false, string? release = null)
    {
        var dir = Directory.CreateTempSubdirectory().FullName;
        File.WriteAllText(Path.Combine(dir, "new.apk"), "apk bytes");
        File.WriteAllText(Path.Combine(dir, "release.json"), release
            ?? $$"""{"versionCode": "{{versionCode}}", "versionName": "2.0", "releaseNote": "Fixes", "downloadURL": "new.apk"}""");
        Environment.SetEnvironmentVariable("PGYER_RELEASE_FILE", Path.Combine(dir, "release.json"));
        PackageInfo.VersionCode = 9;
        var app = new App();
        new PgyUpdateManager.Builder().SetForced(forced).SetDeleteHistroyApk(true)
            .SetUpdateManagerListener(app).SetDownloadFileListener(app).Register();
        return (app, dir);
    }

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
        // "10" is newer than 9 only when compared as numbers.
        var (app, dir) = Check("10", forced: true);
        Assert.Equal(["update"], app.Calls);
        Assert.Equal(("10", "2.0", "Fixes", true), (app.Bean!.VersionCode, app.Bean.VersionName, app.Bean.ReleaseNote, app.Bean.ShouldForceToUpdate));
        Assert.Equal(Path.Combine(dir, "new.apk"), app.Bean.DownloadURL);

        var old = Path.Combine(Path.GetTempPath(), "pgyersdk", "old.apk");
        Directory.CreateDirectory(Path.GetDirectoryName(old)!);
        File.WriteAllText(old, "old");
        PgyUpdateManager.DownLoadApk(app.Bean.DownloadURL);
        Assert.Equal(["update", "100%", "downloaded"], app.Calls);
        Assert.False(File.Exists(old));
        var file = new Uri(app.File!.ToString()!).LocalPath;
        Assert.Equal("apk bytes", File.ReadAllText(file));
        Assert.Contains(file, Output(() => PgyUpdateManager.InstallApk(app.File)));
    }

    [Fact]
    public void SameVersionIsNoUpdate()
    {
        var (app, _) = Check("9");
        Assert.Equal(["none"], app.Calls);
    }

    [Fact]
    public void BadOrMissingReleaseIsReportedAsFailure()
    {
        Assert.StartsWith("failed: ", Assert.Single(Check("x").Item1.Calls));
        Assert.StartsWith("failed: ", Assert.Single(Check("3", release: "{}").Item1.Calls));
        Environment.SetEnvironmentVariable("PGYER_RELEASE_FILE", "/nonexistent/release.json");
        var app = new App();
        new PgyUpdateManager.Builder().SetUpdateManagerListener(app).Register();
        Assert.Contains("release.json", Assert.Single(app.Calls));
    }

    [Fact]
    public void MissingApkIsReportedAsDownloadFailure()
    {
        var (app, dir) = Check("10");
        PgyUpdateManager.DownLoadApk(Path.Combine(dir, "gone.apk"));
        Assert.Equal(["update", "download failed"], app.Calls);
    }

    [Fact]
    public void FeedbackScreenShowsItsTypeAndSettings()
    {
        FeedbackActivity.SetBarBackgroundColor("#111111");
        FeedbackActivity.SetBarButtonPressedColor("#555555");
        FeedbackActivity.SetColorPickerBackgroundColor("#222222");
        FeedbackActivity.SetBarImmersive(Java.Lang.Boolean.True);
        var manager = new PgyerFeedbackManager.PgyerFeedbackBuilder()
            .SetDisplayType(PgyerFeedbackManager.TYPE.ValueOf("DIALOG_TYPE"))
            .SetColorDialogTitle("#FFFFFF").SetColorTitleBg("#333333")
            .SetBarBackgroundColor("#444444").SetMoreParam("user", "u1").Builder();
        Assert.Same(manager, PgyerFeedbackManager.Instance);
        var screen = Output(manager.Invoke);
        // The builder's bar colour wins over the activity's; the rest come from the activity.
        Assert.Contains("Feedback dialog: title colour #FFFFFF on #333333", screen);
        Assert.Contains("bar #444444, pressed #555555, immersive True, colour picker #222222", screen);
        Assert.Contains("user = u1", screen);

        Assert.Equal(["ACTIVITY_TYPE", "DIALOG_TYPE"], PgyerFeedbackManager.TYPE.Values().Select(t => t.ToString()));
        Assert.Same(PgyerFeedbackManager.TYPE.DialogType, PgyerFeedbackManager.TYPE.Values()[1]);
        Assert.ThrowsAny<Exception>(() => PgyerFeedbackManager.TYPE.ValueOf("dialog"));
    }
}
