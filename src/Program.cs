/*
 * Starts the program: CreateMainForm stores the user ID from the settings in GlobalObject and
 * builds the main window, which Main then runs; Tests may call CreateMainForm without a message
 * loop.
 */
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]

namespace Torvoza.Brineren.CommissionGoods
{
	using System;
	using System.Configuration;
	using System.Windows.Forms;
	using Torvoza.Common;

	internal static class Program
	{
		[STAThread]
		private static void Main()
		{
			Application.EnableVisualStyles();
			Application.Run(CreateMainForm());
		}

		/// <summary>Reads the user from the settings and makes the program's window.</summary>
		internal static Form CreateMainForm()
		{
			GlobalObject.UserID = ConfigurationManager.AppSettings["UserID"];
			return new frmGoodsPercentage();
		}
	}
}
