/*
 * Once per timer tick, the current time is formatted as HH:mm:ss and compared with each time-table
 * entry, and any entry whose time text matches plays its MP3. Settings are loaded in Load and
 * saved on Closing. The time list shows each entry with its assigned file, and double-clicking a
 * file in the music list assigns it to the selected time row. The test button sends the selected
 * row's time text through the same matching method, and playback and stopping go through
 * clsMusicCtrl.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using HomePC.My;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace HomePC
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		private IContainer components;

		private Button _cmdTestRun1;

		private Button _cmdStop;

		private ListBox _lstMusicTable;

		private Label _lblNow;

		private ListBox _lstTimeTable;

		private Timer _objTimer;

		private clsMusicCtrl objMusicCtrl;

		private clsSettings objSettings;

		private DateTime[] dtRunTime;

		private const string LL_ProgramName = "HomePC_v1.02";

		/// <summary>
		/// First item of the music list; choosing it clears the row's file instead of storing this
		/// text as a path.
		/// </summary>
		private const string LS_NoMusic = "<なし>";

		/// <summary>
		/// Each event-bearing control property unhooks its handler from the old control and hooks
		/// it to the new one, so the assignments in InitializeComponent are what attach the Click,
		/// DoubleClick and Tick handlers.
		/// </summary>
		internal virtual Button cmdTestRun1
		{
			get
			{
				return _cmdTestRun1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler value2 = cmdTestRun1_Click;
				Button cmdTestRun = _cmdTestRun1;
				if (cmdTestRun != null)
				{
					cmdTestRun.Click -= value2;
				}
				_cmdTestRun1 = value;
				cmdTestRun = _cmdTestRun1;
				if (cmdTestRun != null)
				{
					cmdTestRun.Click += value2;
				}
			}
		}

		internal virtual Button cmdStop
		{
			get
			{
				return _cmdStop;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler value2 = cmdStop_Click;
				Button cmdStop = _cmdStop;
				if (cmdStop != null)
				{
					cmdStop.Click -= value2;
				}
				_cmdStop = value;
				cmdStop = _cmdStop;
				if (cmdStop != null)
				{
					cmdStop.Click += value2;
				}
			}
		}

		internal virtual ListBox lstMusicTable
		{
			get
			{
				return _lstMusicTable;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler value2 = lstMusicTable_DoubleClick;
				ListBox lstMusicTable = _lstMusicTable;
				if (lstMusicTable != null)
				{
					lstMusicTable.DoubleClick -= value2;
				}
				_lstMusicTable = value;
				lstMusicTable = _lstMusicTable;
				if (lstMusicTable != null)
				{
					lstMusicTable.DoubleClick += value2;
				}
			}
		}

		internal virtual Label lblNow
		{
			get
			{
				return _lblNow;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_lblNow = value;
			}
		}

		internal virtual ListBox lstTimeTable
		{
			get
			{
				return _lstTimeTable;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler value2 = lstTimeTable_Click;
				ListBox lstTimeTable = _lstTimeTable;
				if (lstTimeTable != null)
				{
					lstTimeTable.Click -= value2;
				}
				_lstTimeTable = value;
				lstTimeTable = _lstTimeTable;
				if (lstTimeTable != null)
				{
					lstTimeTable.Click += value2;
				}
			}
		}

		private Timer objTimer
		{
			get
			{
				return _objTimer;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler value2 = objTimer_Tick;
				Timer objTimer = _objTimer;
				if (objTimer != null)
				{
					objTimer.Tick -= value2;
				}
				_objTimer = value;
				objTimer = _objTimer;
				if (objTimer != null)
				{
					objTimer.Tick += value2;
				}
			}
		}

		/// <summary>
		/// The executable's folder; MP3 files are listed from it and played from it, and settings
		/// store only the bare file names.
		/// </summary>
		private string strMusicFolderPath => MyProject.Application.Info.DirectoryPath;

		public Form1()
		{
			Load += Form1_Load;
			Closing += Form1_Closing;
			objMusicCtrl = new clsMusicCtrl();
			objSettings = new clsSettings();
			objTimer = new Timer();
			dtRunTime = new DateTime[4];
			// The timer and helper objects are created first; the control assignments inside
			// InitializeComponent then pass through the properties above, which attach their
			// handlers.
			InitializeComponent();
		}

		private void Form1_Load(object sender, EventArgs e)
		{
			Text = LL_ProgramName;
			objTimer.Interval = 1;
			objTimer.Enabled = true;
			objTimer.Start();
			// Settings must be loaded before the two refreshes below, which read objSetting; the
			// timer is a Windows Forms timer, so no Tick is handled until Load returns to the
			// message loop.
			objSettings.LoadSettings();
			lstTimeTableRefresh();
			lstMusicTableRefresh();
		}

		private void cmdTestRun1_Click(object sender, EventArgs e)
		{
			int selectedIndex = lstTimeTable.SelectedIndex;
			if (selectedIndex != -1)
			{
				// A list row index is also a settings index, because lstTimeTableRefresh adds one
				// row per setting in the same order.
				string strTimeText = objSettings.objSetting[selectedIndex].strTimeText;
				runMusicAt(ref strTimeText);
			}
		}

		private void cmdStop_Click(object sender, EventArgs e)
		{
			objMusicCtrl.stopMusic();
		}

		private void objTimer_Tick(object sender, EventArgs e)
		{
			// The 24-hour format matches the stored time texts; 7 a.m. gives "07:00:00".
			string strTimeText = DateAndTime.Now.ToString("HH:mm:ss");
			lblNow.Text = strTimeText;
			runMusicAt(ref strTimeText);
		}

		private void Form1_Closing(object sender, CancelEventArgs e)
		{
			objSettings.SaveSettings();
		}

		private void lstTimeTable_Click(object sender, EventArgs e)
		{
			int selectedIndex = lstTimeTable.SelectedIndex;
			if (selectedIndex != -1)
			{
				_ = objSettings.objSetting[selectedIndex];
			}
		}

		private void lstMusicTable_DoubleClick(object sender, EventArgs e)
		{
			// The index comes from the time table, so the double-clicked file is assigned to
			// whichever time row is selected.
			int selectedIndex = lstTimeTable.SelectedIndex;
			if (selectedIndex != -1)
			{
				// stSetting is a struct, so item is a copy and has to be written back at the same
				// index for the change to be kept.
				clsSettings.stSetting item = objSettings.objSetting[selectedIndex];
				if (Operators.ConditionalCompareObjectNotEqual(lstMusicTable.SelectedItem, LS_NoMusic, false))
				{
					item.strWeekdayMusicPath = Conversions.ToString(lstMusicTable.SelectedItem);
				}
				else
				{
					item.strWeekdayMusicPath = "";
				}
				objSettings.objSetting[selectedIndex] = item;
				// Rebuilding the list clears its selection, so the edited row is selected again
				// afterwards.
				lstTimeTableRefresh();
				lstTimeTable.SetSelected(selectedIndex, true);
			}
		}

		private void lstTimeTableRefresh()
		{
			lstTimeTable.Items.Clear();
			foreach (clsSettings.stSetting item in objSettings.objSetting)
			{
				lstTimeTable.Items.Add(item.strTimeText + " " + item.strWeekdayMusicPath);
			}
		}

		private void lstMusicTableRefresh()
		{
			lstMusicTable.Items.Clear();
			lstMusicTable.Items.Add(LS_NoMusic);
			string[] files = Directory.GetFiles(strMusicFolderPath);
			for (int i = 0; i < files.Length; i++)
			{
				string strFilePath = files[i];
				// A binary comparison makes the match case-sensitive, so only names ending in
				// lowercase .mp3 are listed.
				if (LikeOperator.LikeString(strFilePath, "*.mp3", CompareMethod.Binary))
				{
					lstMusicTable.Items.Add(Path.GetFileName(strFilePath));
				}
			}
		}

		private void runMusicAt(ref string strTimeString)
		{
			// Every entry whose time text equals the given string is played in turn; since runMP3
			// closes the previous track first, when several entries match, only the last one keeps
			// playing.
			foreach (clsSettings.stSetting item in objSettings.objSetting)
			{
				if (Operators.CompareString(item.strTimeText, strTimeString, false) == 0)
				{
					string strPath = strMusicFolderPath + "\\" + item.strWeekdayMusicPath;
					objMusicCtrl.runMP3(ref strPath);
				}
			}
		}
	}
}
