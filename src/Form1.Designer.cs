using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;

namespace HomePC;

[DesignerGenerated]
public partial class Form1 : Form
{
	[DebuggerNonUserCode]
	protected override void Dispose(bool disposing)
	{
		try
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
		}
		finally
		{
			base.Dispose(disposing);
		}
	}

	[DebuggerStepThrough]
	private void InitializeComponent()
	{
		cmdTestRun1 = new Button();
		cmdStop = new Button();
		lstMusicTable = new ListBox();
		lblNow = new Label();
		lstTimeTable = new ListBox();
		SuspendLayout();
		cmdTestRun1.Location = new Point(275, 432);
		cmdTestRun1.Name = "cmdTestRun1";
		cmdTestRun1.Size = new Size(75, 23);
		cmdTestRun1.TabIndex = 0;
		cmdTestRun1.Text = "試験再生";
		cmdTestRun1.UseVisualStyleBackColor = true;
		cmdStop.Location = new Point(214, 22);
		cmdStop.Name = "cmdStop";
		cmdStop.Size = new Size(200, 49);
		cmdStop.TabIndex = 3;
		cmdStop.Text = "停止";
		cmdStop.UseVisualStyleBackColor = true;
		lstMusicTable.FormattingEnabled = true;
		lstMusicTable.ItemHeight = 15;
		lstMusicTable.Location = new Point(275, 77);
		lstMusicTable.Name = "lstMusicTable";
		lstMusicTable.Size = new Size(139, 349);
		lstMusicTable.TabIndex = 9;
		lblNow.AutoSize = true;
		lblNow.Font = new Font("Yu Gothic UI", 36f, FontStyle.Regular, GraphicsUnit.Point);
		lblNow.Location = new Point(8, 9);
		lblNow.Name = "lblNow";
		lblNow.Size = new Size(204, 65);
		lblNow.TabIndex = 7;
		lblNow.Text = "00:00:00";
		lstTimeTable.FormattingEnabled = true;
		lstTimeTable.ItemHeight = 15;
		lstTimeTable.Location = new Point(8, 77);
		lstTimeTable.Name = "lstTimeTable";
		lstTimeTable.Size = new Size(261, 349);
		lstTimeTable.TabIndex = 8;
		AutoScaleDimensions = new SizeF(7f, 15f);
		AutoScaleMode = AutoScaleMode.Font;
		ClientSize = new Size(418, 459);
		Controls.Add(cmdTestRun1);
		Controls.Add(lstMusicTable);
		Controls.Add(lstTimeTable);
		Controls.Add(lblNow);
		Controls.Add(cmdStop);
		Name = "Form1";
		Text = "Form1";
		ResumeLayout(false);
		PerformLayout();
	}
}
