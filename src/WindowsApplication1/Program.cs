using System;
using System.Windows.Forms;
namespace WindowsApplication1
{
	public class Program
	{
		/// <summary>
		/// The main entry point: a Form1 listing the drives named on the command line.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			Application.Run(new Form1(args));
		}
	}
}
