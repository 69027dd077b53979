/*
 * Plays one MP3 at a time by sending MCI string commands to winmm, always under the single alias
 * music1. Because every command names that alias, runMP3 closes it before opening a new file.
 * Return codes and return strings are ignored.
 */
using System;
using System.Runtime.InteropServices;

namespace HomePC;

public class clsMusicCtrl
{
	private const string LS_Alias1 = "music1";

	[DllImport("winmm.dll", EntryPoint = "mciSendStringA", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
	private static extern int mciSendString([MarshalAs(UnmanagedType.VBByRefStr)] ref string lpstrCommand, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpstrReturnString, int uReturnLength, IntPtr hwndCallback);

	public void runMP3(ref string strPath)
	{
		stopMusic();
		// Quoting the path keeps a path that contains spaces as a single MCI argument.
		string strCommand = "open \"" + strPath + "\" alias " + LS_Alias1;
		string lpstrReturnString = "";
		mciSendString(ref strCommand, ref lpstrReturnString, 0, IntPtr.Zero);
		strCommand = "play " + LS_Alias1;
		lpstrReturnString = "";
		mciSendString(ref strCommand, ref lpstrReturnString, 0, IntPtr.Zero);
	}

	public void stopMusic()
	{
		string strCommand = "close " + LS_Alias1;
		string lpstrReturnString = "";
		mciSendString(ref strCommand, ref lpstrReturnString, 0, IntPtr.Zero);
	}
}
