/*
 * Tests the configuration store through a user file in a fresh temporary folder. Values set and
 * saved are read back by a second instance. Settings under a section that is not registered are
 * dropped on the next load. Settings missing from a file are filled from defaults. Load failures
 * carry a localized message that names the file. A Config built with the constructor gets
 * loadDefaultConfig before Load, while GetConfiguration creates the file itself when it is absent.
 */
using System.Collections.Generic;
using System.IO;
using System.Resources;
using System.Xml;
using Com.MelsaTo.Configuration;
using Xunit;

namespace Com.MelsaTo.Tests.Common
{
	public class ConfigTests
	{
		/// <summary>
		/// The enum member's name, "ConnectionSettings", is the section name; the partial-file test
		/// writes that same element by hand.
		/// </summary>
		static readonly string Conn = ConnectionEnumerations.Sections.ConnectionSettings.ToString();
		/// <summary>
		/// Host gets a real URL because the service paths are built from it; every other setting
		/// gets "v-" plus its name, so each stored value is distinct and a mix-up would show.
		/// </summary>
		static readonly string[] Saved = { "Host", "PasswordSalt", "PassPhrase", "SaltValue", "ProxyActivated", "Proxy", "ProxyPort", "ProxyDomain", "ProxyUser", "ProxyPassword" };

		/// <summary>
		/// Reads the localized text stored under "_" + id in the MultiLang resources of Config's
		/// assembly; FileTests uses it too, so both test files depend on those resource keys.
		/// </summary>
		internal static string Ml(int id)
		{
			return new ResourceManager("Com.MelsaTo.FrameworkCommon.MultiLang", typeof(Config).Assembly).GetString("_" + id);
		}

		[Fact]
		public void ConnectionSettingsSavedAreReadBackAfterRestart()
		{
			string file = Path.Combine(TestUtil.NewFolder(), "user.xml");
			// The folder is new, so the file does not exist yet; GetConfiguration writes it, as
			// the next assert checks.
			Config cfg = Config.GetConfiguration(file);
			Assert.True(File.Exists(file));
			foreach (string name in Saved)
				cfg.SetSettingValue(Conn, name, name == "Host" ? "http://localhost:8080" : "v-" + name);
			cfg.Save();

			// A second instance built from the same path stands for a restart: everything it
			// returns must come from the saved file.
			Config fresh = new Config(file);
			fresh.loadDefaultConfig();
			// Load returns true only because every setting is in the file; the partial-file test
			// below gets false.
			Assert.True(fresh.Load());
			foreach (string name in Saved)
				Assert.Equal(name == "Host" ? "http://localhost:8080" : "v-" + name, fresh.GetSettingValue(Conn, name));
			Assert.Equal("http://localhost:8080/mars/xfire/", fresh.GetServicePath());
			Assert.Equal("http://localhost:8080/mars/cxf/", Config.GetConfiguration(file).GetServicePathCxf());
		}

		[Fact]
		public void OnlyRegisteredSettingsAreReadAndKept()
		{
			string file = Path.Combine(TestUtil.NewFolder(), "user.xml");
			Config cfg = Config.GetConfiguration(file);
			// Before anything is registered, the OrDefault form throws KeyNotFoundException for
			// the unknown section while the plain form returns null.
			Assert.Throws<KeyNotFoundException>(() => cfg.GetSettingValueOrDefault("Connection", "ProxyPort"));
			Assert.Null(cfg.GetSettingValue("Connection", "ProxyPort"));

			cfg.SetSettingValue("Connection", "ProxyPort", "8080"); // unknown: registered on the fly and saved
			cfg.SetSettingValue(Conn, "Proxy", "");
			cfg.Save();
			// The unregistered section was written as its own element.
			Assert.Contains("<Connection>", File.ReadAllText(file));

			// Loading again drops that section: its value reads null and the rewritten file no
			// longer holds the element.
			Config after = Config.GetConfiguration(file);
			Assert.Null(after.GetSettingValue("Connection", "ProxyPort"));
			Assert.DoesNotContain("<Connection>", File.ReadAllText(file));
			// An empty string is kept as the stored value and is not replaced by a default.
			Assert.Equal("", after.GetSettingValue(Conn, "Proxy"));
			Assert.Equal("false", after.GetSettingValueOrDefault(Conn, "ProxyActivated")); // empty value falls back to the default
		}

		[Fact]
		public void LoadFillsDefaultsForMissingSettingsAndReportsBrokenFiles()
		{
			string dir = TestUtil.NewFolder();
			string partial = Path.Combine(dir, "partial.xml");
			File.WriteAllText(partial, "<config><ConnectionSettings><Host>h</Host></ConnectionSettings></config>");
			Config part = new Config(partial);
			part.loadDefaultConfig();
			// False reports that some settings were missing and were taken from defaults, while
			// the Host the file did hold is kept.
			Assert.False(part.Load());
			Assert.Equal("h", part.GetSettingValue(Conn, "Host"));
			Assert.Equal("/mars/xfire/", part.GetSettingValue(Conn, "ContextPath"));

			string broken = Path.Combine(dir, "broken.xml");
			// The XML is cut off after the opening tags, so parsing fails.
			File.WriteAllText(broken, "<config><ConnectionSettings>");
			Config cfg = new Config(broken);
			cfg.loadDefaultConfig();
			XmlException xe = Assert.Throws<XmlException>(() => cfg.Load());
			// Message layout: resource text 3, a space, the path in single quotes, a colon and a
			// space, then the parser's own text.
			Assert.StartsWith(Ml(3) + " '" + broken + "': ", xe.Message);
			// Pins resource 3 itself, so a changed translation fails here and not in the prefix
			// check above.
			Assert.Equal("Fehler beim Laden der Konfigurationsdatei", Ml(3));

			string missing = Path.Combine(dir, "missing.xml");
			// Even without defaults loaded, a missing file fails with IOException and the same
			// message prefix.
			IOException ioe = Assert.Throws<IOException>(() => new Config(missing).Load());
			Assert.StartsWith(Ml(3) + " '" + missing + "': ", ioe.Message);
		}
	}
}
