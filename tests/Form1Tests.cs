/*
 * Runs Form1 end to end through its real controls, the files in its folder and the winmm MCI alias
 * music1. The constructor removes Setting.xml, every track and any open music1, so each test
 * starts blank. Each test then writes settings and empty track files, shows a form through
 * ShowForm, acts on it and reads playback through Mode. Timer-driven behaviour is reached by
 * pumping messages with PumpUntil, and Dispose stops and disposes every form ShowForm made.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Serialization;
using Xunit;

namespace HomePC.Tests;

/// <summary>
/// Drives Form1 as the program creates it, in the folder HomePC.exe runs from, where it keeps
/// Setting.xml and finds its tracks. Playing is seen through the winmm stand-in's status.
/// </summary>
public class Form1Tests : IDisposable
{
	/// <summary>
	/// Folder that every file written, read or deleted by these tests lives in.
	/// </summary>
	private static readonly string strFolder = Path.GetDirectoryName(typeof(Form1).Assembly.Location);

	private static readonly string strSettingFile = Path.Combine(strFolder, "Setting.xml");

	private readonly List<Form1> objForms = new List<Form1>();

	[DllImport("winmm.dll", EntryPoint = "mciSendStringA", CharSet = CharSet.Ansi)]
	private static extern int mciSendString(string lpstrCommand, StringBuilder lpstrReturnString, int uReturnLength, IntPtr hwndCallback);

	public Form1Tests()
	{
		File.Delete(strSettingFile);
		// Matches ".mp3" anywhere in the lowercased name, so "B.MP3" and "c.mp3.txt" left by an
		// earlier test are removed too.
		foreach (string strFile in Directory.GetFiles(strFolder).Where(f => f.ToLowerInvariant().Contains(".mp3")))
		{
			File.Delete(strFile);
		}
		// Closing the alias keeps playback left by an earlier test from making Mode report
		// "playing"; the result code is ignored.
		mciSendString("close music1", null, 0, IntPtr.Zero);
	}

	public void Dispose()
	{
		// The form's timer is not one of its components, so it is stopped here to keep a closed
		// form from playing during a later test.
		FieldInfo objTimerField = typeof(Form1).GetField("_objTimer", BindingFlags.NonPublic | BindingFlags.Instance);
		foreach (Form1 objForm in objForms)
		{
			((Timer)objTimerField.GetValue(objForm)).Stop();
			objForm.Dispose();
		}
	}

	private Form1 ShowForm()
	{
		Form1 objForm = new Form1();
		// Registered before Show, so Dispose still stops and disposes the form if Show throws.
		objForms.Add(objForm);
		objForm.Show();
		return objForm;
	}

	private static void WriteSettings(params string[] strRows)
	{
		// Each row is split at spaces into time and path, so "06:00:00 " gives time "06:00:00" and
		// an empty path; a row with no space throws.
		List<clsSettings.stSetting> objSetting = strRows.Select(r => new clsSettings.stSetting { strTimeText = r.Split(' ')[0], strWeekdayMusicPath = r.Split(' ')[1] }).ToList();
		using (StreamWriter objWriter = new StreamWriter(strSettingFile))
		{
			new XmlSerializer(typeof(List<clsSettings.stSetting>)).Serialize(objWriter, objSetting);
		}
	}

	private static void AddTracks(params string[] strNames)
	{
		foreach (string strName in strNames)
		{
			// Only a file existing under the name is needed, so the content is left empty.
			File.WriteAllText(Path.Combine(strFolder, strName), "");
		}
	}

	private static string[] Rows(ListBox lst) => lst.Items.Cast<object>().Select(o => o.ToString()).ToArray();

	/// <summary>
	/// Calls the protected OnDoubleClick through reflection, which raises the list's DoubleClick
	/// handlers without any mouse input.
	/// </summary>
	private static void DoubleClick(ListBox lst) => typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(lst, new object[] { EventArgs.Empty });

	private static void PumpUntil(Func<bool> objDone, double dSeconds)
	{
		DateTime dtEnd = DateTime.Now.AddSeconds(dSeconds);
		// Processing window messages lets the form's timer ticks run on this thread; on timeout it
		// returns quietly and the caller's assertion reports the failure.
		while (!objDone() && DateTime.Now < dtEnd)
		{
			Application.DoEvents();
		}
	}

	private static string Mode()
	{
		StringBuilder strReturn = new StringBuilder(32);
		// The return code is ignored; when the query fills nothing, as when music1 is not open,
		// the builder stays empty and tests read "" as nothing playing.
		mciSendString("status music1 mode", strReturn, strReturn.Capacity, IntPtr.Zero);
		return strReturn.ToString();
	}

	[Fact]
	public void Start_ShowsTitleAndClockUpdatedByTimer()
	{
		Form1 objForm = ShowForm();
		Assert.Equal("HomePC_v1.02", objForm.Text);
		// The label reads "00:00:00" until a tick sets it, so a change within 2 s shows the timer
		// running.
		PumpUntil(() => objForm.lblNow.Text != "00:00:00", 2);
		string strFirst = objForm.lblNow.Text;
		Assert.Matches(new Regex("^[0-2][0-9]:[0-5][0-9]:[0-5][0-9]$"), strFirst);
		// A second change within 2 s shows the clock keeps updating rather than being set once.
		PumpUntil(() => objForm.lblNow.Text != strFirst, 2);
		Assert.NotEqual(strFirst, objForm.lblNow.Text);
	}

	[Fact]
	public void TimeTable_Has25EmptyHoursWithoutSettingFile_AndRowsAsGivenWithOne()
	{
		// Without Setting.xml the table holds hours 00 to 24, 25 rows, each with a trailing space
		// and no track.
		string[] strRows = Rows(ShowForm().lstTimeTable);
		Assert.Equal(25, strRows.Length);
		Assert.Equal("00:00:00 ", strRows[0]);
		Assert.Equal("24:00:00 ", strRows[24]);

		WriteSettings("07:30:00 b.mp3", "06:00:00 ");
		// Rows come back in file order, 07:30 before 06:00, so the form neither sorts them nor
		// fills in missing hours.
		Assert.Equal(new[] { "07:30:00 b.mp3", "06:00:00 " }, Rows(ShowForm().lstTimeTable));
	}

	[Fact]
	public void TrackList_ListsNoneThenLowercaseMp3FilesOnly()
	{
		AddTracks("a.mp3", "B.MP3", "c.mp3.txt");
		// B.MP3 and c.mp3.txt are dropped, so the match is case-sensitive and is not a plain
		// substring test.
		Assert.Equal(new[] { "<なし>", "a.mp3" }, Rows(ShowForm().lstMusicTable));
	}

	[Fact]
	public void Assign_DoubleClickSetsSelectedHourAndNoneClearsIt()
	{
		AddTracks("a.mp3");
		Form1 objForm = ShowForm();
		objForm.lstMusicTable.SelectedIndex = 1;
		// No hour is selected yet, so the double-click must change no row.
		DoubleClick(objForm.lstMusicTable);
		Assert.DoesNotContain("a.mp3", string.Join("|", Rows(objForm.lstTimeTable)));

		objForm.lstTimeTable.SelectedIndex = 3;
		DoubleClick(objForm.lstMusicTable);
		// The row becomes time, space and file name, and the selection stays on it.
		Assert.Equal("03:00:00 a.mp3", objForm.lstTimeTable.Items[3]);
		Assert.Equal(3, objForm.lstTimeTable.SelectedIndex);

		// Row 0 is "<なし>", which clears the track but keeps the time and its trailing space.
		objForm.lstMusicTable.SelectedIndex = 0;
		DoubleClick(objForm.lstMusicTable);
		Assert.Equal("03:00:00 ", objForm.lstTimeTable.Items[3]);
		Assert.Equal(3, objForm.lstTimeTable.SelectedIndex);
	}

	[Fact]
	public void TestPlay_PlaysSelectedHoursTrack()
	{
		AddTracks("a.mp3");
		WriteSettings("01:00:00 ", "02:00:00 a.mp3");
		Form1 objForm = ShowForm();
		objForm.cmdTestRun1.PerformClick();
		// With no hour selected the button plays nothing.
		Assert.Equal("", Mode());
		objForm.lstTimeTable.SelectedIndex = 1;
		objForm.cmdTestRun1.PerformClick();
		Assert.Equal("playing", Mode());
	}

	[Fact]
	public void TestPlay_OfHourWithNoTrackOrMissingFile_PlaysNothing()
	{
		AddTracks("a.mp3");
		WriteSettings("01:00:00 ", "02:00:00 gone.mp3", "03:00:00 a.mp3");
		Form1 objForm = ShowForm();
		// Each pass starts a.mp3 from row 2, then test-plays row 0 (no track) or row 1 (missing
		// file); an empty Mode afterwards shows such a play ends what was playing.
		foreach (int iIndex in new[] { 0, 1 })
		{
			objForm.lstTimeTable.SelectedIndex = 2;
			objForm.cmdTestRun1.PerformClick();
			objForm.lstTimeTable.SelectedIndex = iIndex;
			objForm.cmdTestRun1.PerformClick();
			Assert.Equal("", Mode());
		}
	}

	[Fact]
	public void Stop_EndsWhatPlays()
	{
		AddTracks("a.mp3");
		WriteSettings("01:00:00 a.mp3");
		Form1 objForm = ShowForm();
		objForm.lstTimeTable.SelectedIndex = 0;
		objForm.cmdTestRun1.PerformClick();
		objForm.cmdStop.PerformClick();
		// An empty Mode rather than "stopped" shows Stop releases music1 instead of only halting
		// it.
		Assert.Equal("", Mode());
	}

	[Fact]
	public void ScheduledPlay_TimerPlaysEntryWhenClockReachesIt()
	{
		AddTracks("a.mp3");
		// The entry is two seconds ahead in HH:mm:ss form; close to midnight it wraps to 00.
		WriteSettings(DateTime.Now.AddSeconds(2).ToString("HH:mm:ss") + " a.mp3");
		ShowForm();
		Assert.Equal("", Mode());
		// Allowing 5 s covers the 2 s offset plus the spacing of timer ticks.
		PumpUntil(() => Mode() == "playing", 5);
		Assert.Equal("playing", Mode());
	}

	[Fact]
	public void Save_ClosingWritesSettingXmlWithoutBom_AndNextStartLoadsIt()
	{
		// Truncated XML that cannot load; closing the form must leave it unchanged.
		File.WriteAllText(strSettingFile, "<ArrayOfStSetting>");
		ShowForm().Close();
		Assert.Equal("<ArrayOfStSetting>", File.ReadAllText(strSettingFile));
		File.Delete(strSettingFile);

		AddTracks("a.mp3");
		Form1 objForm = ShowForm();
		objForm.lstTimeTable.SelectedIndex = 5;
		objForm.lstMusicTable.SelectedIndex = 1;
		DoubleClick(objForm.lstMusicTable);
		objForm.Close();

		// A first byte of '<' means no UTF-8 byte order mark precedes the XML.
		Assert.Equal((byte)'<', File.ReadAllBytes(strSettingFile)[0]);
		// A fresh form reads the saved file back with all 25 hours and the hour 5 track.
		string[] strRows = Rows(ShowForm().lstTimeTable);
		Assert.Equal(25, strRows.Length);
		Assert.Equal("05:00:00 a.mp3", strRows[5]);
	}
}
