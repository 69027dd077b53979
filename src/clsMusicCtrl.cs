using System.Runtime.InteropServices;

namespace HomePC;

public class clsMusicCtrl
{
	private const string LS_Alias1 = "music1";

	[DllImport("winmm.dll", EntryPoint = "mciSendStringA", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
	private static extern long mciSendString([MarshalAs(UnmanagedType.VBByRefStr)] ref string lpstrCommand, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpstrReturnString, long uReturnLength, long hwndCallback);

	public void runMP3(ref string strPath)
	{
		// The alias is closed first because only one "music1" can be open; this also ends any
		// track still playing.
		stopMusic();
		string text = "open \"" + strPath + "\" alias music1";
		string lpstrReturnString = "";
		// Return values are ignored, so a missing or unplayable file fails without notice.
		mciSendString(ref text, ref lpstrReturnString, 0L, 0L);
		text = "play music1";
		lpstrReturnString = "";
		mciSendString(ref text, ref lpstrReturnString, 0L, 0L);
	}

	public void stopMusic()
	{
		string text = "close music1";
		string lpstrReturnString = "";
		mciSendString(ref text, ref lpstrReturnString, 0L, 0L);
	}
}
