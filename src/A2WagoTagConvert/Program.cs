/*
 * Enables visual styles and runs MainForm on an STA thread until it closes.
 */
using System;
using System.Windows.Forms;

namespace A2WagoTagConvert
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new MainForm());
		}
	}
}
