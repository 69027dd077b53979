/*
 * Keeps the alarm table as a list of stSetting values and saves it as XML in Setting.xml beside
 * the executable. LoadSettings reads that file when it exists and otherwise builds a default
 * hourly table; SaveSettings writes the list back.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace HomePC;

public class clsSettings
{
	public struct stSetting
	{
		/// <summary>
		/// Set to the hour when the default table is built.
		/// </summary>
		public long lIndex;

		public string strTimeText;

		public string strWeekdayMusicPath;

		public string strWeekendMusicPath;
	}

	public List<stSetting> objSetting;

	private string strSettingFilePath => My.MyProject.Application.Info.DirectoryPath + "\\Setting.xml";

	public void SaveSettings()
	{
		// A list that failed to load is not written, so the file is kept as it was.
		if (objSetting != null)
		{
			SaveXML();
		}
	}

	public void LoadSettings()
	{
		if (File.Exists(strSettingFilePath))
		{
			LoadXML();
		}
		else
		{
			MakeEmptySettings();
		}
	}

	public void MakeEmptySettings()
	{
		// Builds 25 entries for hours 0 through 24 inclusive; lHour 7 gives lIndex 7 and
		// "07:00:00", and the last entry is "24:00:00". Music paths are left null.
		objSetting = new List<stSetting>();
		long lHour = 0L;
		do
		{
			stSetting item = default(stSetting);
			item.lIndex = lHour;
			item.strTimeText = lHour.ToString("00") + ":00:00";
			objSetting.Add(item);
			lHour++;
		}
		while (lHour <= 24);
	}

	private void SaveXML()
	{
		XmlSerializer xmlSerializer = new XmlSerializer(typeof(List<stSetting>));
		// Overwrites the file, since append is false, and writes UTF-8 without a byte-order mark,
		// the encoding LoadXML reads with.
		StreamWriter streamWriter = new StreamWriter(strSettingFilePath, append: false, new UTF8Encoding(encoderShouldEmitUTF8Identifier: false));
		xmlSerializer.Serialize(streamWriter, objSetting);
		streamWriter.Close();
	}

	private void LoadXML()
	{
		XmlSerializer xmlSerializer = new XmlSerializer(typeof(List<stSetting>));
		StreamReader streamReader = new StreamReader(strSettingFilePath, new UTF8Encoding(encoderShouldEmitUTF8Identifier: false));
		// The reader is closed even when deserialization throws; the exception still reaches the
		// caller, and objSetting keeps its earlier value.
		try
		{
			objSetting = (List<stSetting>)xmlSerializer.Deserialize(streamReader);
		}
		finally
		{
			streamReader.Close();
		}
	}
}
