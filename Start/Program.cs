/*
 * Sets up the static ResourceManager and FrameworkApplicationContext settings the framework reads,
 * turns the command line into ApplicationArguments, and only then runs the message loop on a new
 * context.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Com.MelsaTo.FormsFramework.AppContext;
using Com.MelsaTo.FormsFramework.GuiConfig;
using Com.MelsaTo.FormsFramework.Utility;
using Com.MelsaTo.FrameworkCommon.Constants;

namespace Com.MelsaTo.Client
{
	/// <summary>
	/// Starts the client: sets up the branding and configuration files the framework reads, turns
	/// the command line (/host:NAME /mandant:NUMBER /autologin) into ApplicationArguments and runs
	/// the framework.
	/// </summary>
	internal static class Program
	{
		[STAThread]
		private static void Main(string[] args)
		{
			// Does nothing when the folder already exists.
			Directory.CreateDirectory(ApplicationConstants.m_ApplicationPath);

			// The XML files are looked up beside the executable, not in the working directory.
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			ResourceManager.ApplicationIcon = SystemIcons.Application;
			ResourceManager.Logo = Blank(160, 48);
			ResourceManager.LoginImage = Blank(160, 300);
			ResourceManager.SplashImage = Blank(400, 250);
			ResourceManager.MenuBackGroundImage = Blank(200, 400);
			ResourceManager.ProductConfig = new FileInfo(Path.Combine(dir, "ProductConfig.xml"));
			ResourceManager.GuiConfig = new FileInfo(Path.Combine(dir, "GuiConfig.xml"));

			ApplicationArguments arguments = new ApplicationArguments();
			// Unknown arguments are ignored and a repeated one overwrites the earlier value.
			foreach (string arg in args)
			{
				if (arg.StartsWith("/host:", StringComparison.OrdinalIgnoreCase))
				{
					// Six characters is the length of "/host:"; the argument "/host:" alone gives
					// an empty host.
					arguments.Host = arg.Substring(6);
				}
				else if (arg.StartsWith("/mandant:", StringComparison.OrdinalIgnoreCase))
				{
					// Nine characters is the length of "/mandant:"; the value stays a string and
					// is not checked.
					arguments.Mandant = arg.Substring(9);
				}
				else if (arg.Equals("/autologin", StringComparison.OrdinalIgnoreCase))
				{
					arguments.AutoLogin = true;
				}
			}

			FrameworkApplicationContext.ProductName = "MelsaTo Client";
			FrameworkApplicationContext.AutoUpdate = true;
			Application.EnableVisualStyles();
			Application.Run(new FrameworkApplicationContext(arguments));
		}

		/// <summary>
		/// A plain placeholder image.
		/// </summary>
		private static Image Blank(int width, int height)
		{
			// The bitmap is not disposed here, since ResourceManager keeps it for the
			// application's lifetime.
			Bitmap image = new Bitmap(width, height);
			using (Graphics g = Graphics.FromImage(image))
			{
				g.Clear(Color.FromArgb(0, 70, 140));
			}
			return image;
		}
	}
}
