/*
 * Runs the message loop with the main window, using the program folder.
 */
using System;
using System.Windows.Forms;

namespace denden3
{
	/// <summary>
	/// プログラムの開始点です。
	/// </summary>
	static class Program
	{
		[STAThread]
		static void Main() {
			Application.Run(new MainForm());
		}
	}
}
