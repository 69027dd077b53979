/*
 * Holds the single shared MyApplication that Main runs, and gives access to the default MySettings
 * instance.
 */
using Microsoft.VisualBasic.CompilerServices;

namespace HomePC.My;

[StandardModule]
internal sealed class MyProject
{
	internal static readonly MyApplication Application = new MyApplication();
}

[StandardModule]
internal sealed class MySettingsProperty
{
	internal static MySettings Settings => MySettings.Default;
}
