/*
 * Starts the program with visual styles on and settings saved on exit, and makes a new Form1 its
 * main form.
 */
using System;
using Microsoft.VisualBasic.ApplicationServices;

namespace HomePC.My;

internal class MyApplication : WindowsFormsApplicationBase
{
	public MyApplication()
	{
		EnableVisualStyles = true;
		SaveMySettingsOnExit = true;
	}

	[STAThread]
	internal static void Main(string[] Args)
	{
		MyProject.Application.Run(Args);
	}

	protected override void OnCreateMainForm()
	{
		MainForm = new Form1();
	}
}
