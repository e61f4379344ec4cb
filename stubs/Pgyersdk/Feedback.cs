// Stand-in for the update/feedback SDK's Java classes in com.pgyersdk.feedback
// (PgyerFeedbackManager, its PgyerFeedbackBuilder and TYPE, FeedbackActivity). The settings are
// kept, and invoke() opens the feedback screen of the chosen type: here it prints that screen.
using System.Runtime.CompilerServices;
using Android.Runtime;

namespace Pgyersdk
{
	// A constant of PgyerFeedbackManager$TYPE; toString() is its name.
	sealed class FeedbackType(string name)
	{
		public override string ToString() => name;
	}

	sealed class FeedbackBuilder
	{
		public string? BarBackgroundColor, BarButtonPressedColor, ColorDialogTitle, ColorPickerBackgroundColor, ColorTitleBg;
		public bool? BarImmersive;
		public bool ShakeInvoke;
		public int ShakingThreshold;
		public FeedbackType? DisplayType;
		public readonly Dictionary<string, string?> MoreParams = new();
	}

	sealed class FeedbackManager(FeedbackBuilder settings)
	{
		public FeedbackBuilder Settings => settings;
	}

	static class Feedback
	{
		const string Manager = "com/pgyersdk/feedback/PgyerFeedbackManager", Builder = Manager + "$PgyerFeedbackBuilder",
			Type = Manager + "$TYPE", Activity = "com/pgyersdk/feedback/FeedbackActivity";
		static readonly FeedbackType activityType = new("ACTIVITY_TYPE"), dialogType = new("DIALOG_TYPE");
		static FeedbackManager? instance;
		// FeedbackActivity's static settings, used where the builder sets none.
		static string? barBackgroundColor, barButtonPressedColor, colorPickerBackgroundColor;
		static bool? barImmersive;

		[ModuleInitializer]
		internal static void Load()
		{
			JNIEnv.Classes[Manager] = CallManager;
			JNIEnv.Classes[Builder] = CallBuilder;
			JNIEnv.Classes[Type] = CallType;
			JNIEnv.Classes[Activity] = CallActivity;
		}

		static object? CallManager(string id, object? self, object?[] a)
		{
			switch (id) {
			case "getInstance.()L" + Manager + ";": return instance;
			case "invoke.()V": Show(((FeedbackManager)self!).Settings); break;
			case "register.()V":
				var s = ((FeedbackManager)self!).Settings;
				if (s.ShakeInvoke)
					Console.WriteLine($"Shaking (threshold {s.ShakingThreshold}) opens the feedback {Kind(s)}");
				break;
			default: throw new MissingMethodException(Manager, id);
			}
			return null;
		}

		static object? CallBuilder(string id, object? self, object?[] a)
		{
			const string S = "(Ljava/lang/String;)L" + Builder + ";", B = ")L" + Builder + ";";
			if (id == "()V")
				return new FeedbackBuilder();
			var b = (FeedbackBuilder)self!;
			switch (id) {
			case "builder.()L" + Manager + ";": return instance = new FeedbackManager(b);
			case "setBarBackgroundColor." + S: b.BarBackgroundColor = (string?)a[0]; break;
			case "setBarButtonPressedColor." + S: b.BarButtonPressedColor = (string?)a[0]; break;
			case "setColorDialogTitle." + S: b.ColorDialogTitle = (string?)a[0]; break;
			case "setColorPickerBackgroundColor." + S: b.ColorPickerBackgroundColor = (string?)a[0]; break;
			case "setColorTitleBg." + S: b.ColorTitleBg = (string?)a[0]; break;
			case "setBarImmersive.(Z" + B: b.BarImmersive = (bool)a[0]!; break;
			case "setDisplayType.(L" + Type + ";" + B: b.DisplayType = (FeedbackType?)a[0]; break;
			case "setMoreParam.(Ljava/lang/String;Ljava/lang/String;" + B: b.MoreParams[(string)a[0]!] = (string?)a[1]; break;
			case "setShakeInvoke.(Z" + B: b.ShakeInvoke = (bool)a[0]!; break;
			case "setShakingThreshold.(I" + B: b.ShakingThreshold = (int)a[0]!; break;
			default: throw new MissingMethodException(Builder, id);
			}
			return b;
		}

		/// <summary>
		/// An unknown name passed to valueOf throws a managed ArgumentException here. A Java enum's
		/// valueOf throws IllegalArgumentException instead, which the Android runtime surfaces to
		/// managed code as Java.Lang.IllegalArgumentException.
		/// </summary>
		static object? CallType(string id, object? self, object?[] a) => id switch {
			"ACTIVITY_TYPE.L" + Type + ";" => activityType,
			"DIALOG_TYPE.L" + Type + ";" => dialogType,
			"valueOf.(Ljava/lang/String;)L" + Type + ";" => new[] { activityType, dialogType }.FirstOrDefault(t => t.ToString() == (string?)a[0])
				?? throw new ArgumentException("No enum constant TYPE." + a[0]),
			"values.()[L" + Type + ";" => new object?[] { activityType, dialogType },
			_ => throw new MissingMethodException(Type, id),
		};

		static object? CallActivity(string id, object? self, object?[] a)
		{
			switch (id) {
			// A new activity: it shows nothing until it is started.
			case "()V": return new object();
			case "setBarBackgroundColor.(Ljava/lang/String;)V": barBackgroundColor = (string?)a[0]; break;
			case "setBarButtonPressedColor.(Ljava/lang/String;)V": barButtonPressedColor = (string?)a[0]; break;
			case "setColorPickerBackgroundColor.(Ljava/lang/String;)V": colorPickerBackgroundColor = (string?)a[0]; break;
			case "setBarImmersive.(Ljava/lang/Boolean;)V": barImmersive = (bool?)a[0]; break;
			default: throw new MissingMethodException(Activity, id);
			}
			return null;
		}

		static string Kind(FeedbackBuilder s) => s.DisplayType == dialogType ? "dialog" : "activity";

		static void Show(FeedbackBuilder s)
		{
			Console.WriteLine($"Feedback {Kind(s)}" + (s.DisplayType == dialogType ? $": title colour {s.ColorDialogTitle} on {s.ColorTitleBg}" : ""));
			Console.WriteLine($"  bar {s.BarBackgroundColor ?? barBackgroundColor}, pressed {s.BarButtonPressedColor ?? barButtonPressedColor}, "
				+ $"immersive {s.BarImmersive ?? barImmersive ?? false}, colour picker {s.ColorPickerBackgroundColor ?? colorPickerBackgroundColor}");
			foreach (var p in s.MoreParams)
				Console.WriteLine($"  {p.Key} = {p.Value}");
		}
	}
}
