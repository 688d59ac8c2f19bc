/*
 * Tests the XML helpers. Serializer round trips of a plain object go through a string and a file,
 * and file errors yield null or throw depending on a flag. A Version setting is read from and
 * reset in a plugin's .config file. appSettings keys are read, and a missing key is written back
 * with its default.
 */
using System.IO;
using System.Xml;
using Com.MelsaTo.FrameworkCommon.src.Utility;
using Com.MelsaTo.FrameworkCommon.Utility;
using Dorvinex;
using Xunit;

namespace Com.MelsaTo.Tests.Common
{
	/// <summary>
	/// Public fields, which the XML serializer writes as child elements such as &lt;PluginId&gt;.
	/// </summary>
	public class Release
	{
		public string PluginId;
		public string Version;
		public bool Suppress;
	}

	public class XmlTests
	{
		[Fact]
		public void XmlUtilRoundTripsThroughStringAndFile()
		{
			Release r = new Release { PluginId = "FÖÖ", Version = "1.2.3.4", Suppress = true };
			string xml = XmlUtil.SerializeToXmlString(r);
			// The non-ASCII value appears literally, not as character references.
			Assert.Contains("<PluginId>FÖÖ</PluginId>", xml);
			Assert.Equal("FÖÖ", ((Release)XmlUtil.DeserializeFromXmlString(xml, typeof(Release))).PluginId);

			string file = Path.Combine(TestUtil.NewFolder(), "r.xml");
			XmlUtil.SerializeToXmlFile(file, r);
			Release back = (Release)XmlUtil.DeserializeFromXmlFile(file, typeof(Release));
			// Comparing arrays checks all three fields in one assert.
			Assert.Equal(new object[] { "FÖÖ", "1.2.3.4", true }, new object[] { back.PluginId, back.Version, back.Suppress });
		}

		[Fact]
		public void XmlUtilFileErrorsGiveNullUnlessAskedToThrow()
		{
			string dir = TestUtil.NewFolder(), missing = Path.Combine(dir, "none.xml"), empty = Path.Combine(dir, "empty.xml");
			File.WriteAllText(empty, "");
			// By default a missing file gives null.
			Assert.Null(XmlUtil.DeserializeFromXmlFile(missing, typeof(Release)));
			// With the throw flag an empty file still gives null, while a missing file throws
			// FileNotFoundException.
			Assert.Null(XmlUtil.DeserializeFromXmlFile(empty, typeof(Release), true));
			Assert.Throws<FileNotFoundException>(() => XmlUtil.DeserializeFromXmlFile(missing, typeof(Release), true));
			XmlUtil.SerializeToXmlFile(Path.Combine(dir, "no", "dir.xml"), new Release()); // swallowed
			// With the flag, the missing folder surfaces as DirectoryNotFoundException.
			Assert.Throws<DirectoryNotFoundException>(() => XmlUtil.SerializeToXmlFile(Path.Combine(dir, "no", "dir.xml"), new Release(), true));
		}

		[Fact]
		public void AssemblyUtilReadsAndResetsVersionInConfig()
		{
			string dir = TestUtil.NewFolder();
			Directory.CreateDirectory(Path.Combine(dir, "plugin"));
			string asm = Path.Combine(dir, "plugin", "P.dll");
			File.WriteAllText(asm + ".config", "<configuration><applicationSettings><P.Properties.Settings>"
				+ "<setting name=\"Other\" serializeAs=\"String\"><value>9.9</value></setting>"
				+ "<setting name=\"Version\" serializeAs=\"String\"><value>3.2.1.0</value></setting>"
				+ "</P.Properties.Settings></applicationSettings></configuration>");

			// The folder may be given with or without a leading backslash; the value comes from
			// the setting named Version, not from Other.
			Assert.Equal("3.2.1.0", AssemblyUtil.GetVersionFromAppConfig("\\plugin", "P.dll", dir));
			AssemblyUtil.ResetVersionInAppConfig(asm);
			Assert.Equal("0.0.0.0", AssemblyUtil.GetVersionFromAppConfig("plugin", "P.dll", dir));
			Assert.Contains("<value>9.9</value>", File.ReadAllText(asm + ".config"));
		}

		[Fact]
		public void AssemblyUtilGivesZeroForMissingOrBrokenConfig()
		{
			string dir = TestUtil.NewFolder();
			Assert.Equal("0", AssemblyUtil.GetVersionFromAppConfig("", "none.dll", dir));
			File.WriteAllText(Path.Combine(dir, "b.dll.config"), "<configuration><applicationSettings>");
			Assert.Equal("0", AssemblyUtil.GetVersionFromAppConfig("", "b.dll", dir));
		}

		[Fact]
		public void CiXMLutilReadsKeysAndAddsMissingOnesWithTheDefault()
		{
			string file = Path.Combine(TestUtil.NewFolder(), "app.config");
			File.WriteAllText(file, "<configuration><appSettings><add key=\"Level\" value=\"3\"/></appSettings></configuration>");
			string level = "1", fresh = "dflt";
			// By ref: a key that is found overwrites the variable, and a missing key keeps the
			// caller's default and is added to the file with it.
			CiXMLutil.ReadKeyValueString(file, "Level", ref level);
			CiXMLutil.ReadKeyValueString(file, "Fresh", ref fresh);
			Assert.Equal("3", level);
			Assert.Equal("dflt", fresh);
			Assert.Contains("<add key=\"Fresh\" value=\"dflt\" />", File.ReadAllText(file));

			XmlDocument doc = new XmlDocument();
			doc.Load(file);
			int n = 7, m = 5;
			doc.SelectSingleNode("/configuration/appSettings/add[@key='Level']").Attributes["value"].Value = "x";
			// The document overload: a value that is not a number leaves the variable unchanged,
			// and the missing Count is added to the document as "5".
			CiXMLutil.ReadKeyValueInt32(doc, "Level", ref n);
			CiXMLutil.ReadKeyValueInt32(doc, "Count", ref m);
			Assert.Equal(7, n); // not a number: left as it was
			Assert.Equal("5", doc.SelectSingleNode("/configuration/appSettings/add[@key='Count']/@value").Value);
		}

		[Fact]
		public void CiXMLutilBuildsTheWholePathInAnEmptyFile()
		{
			string file = Path.Combine(TestUtil.NewFolder(), "new.config");
			string v = "on";
			// With no file present, the whole configuration/appSettings/add path is created
			// holding the default.
			CiXMLutil.ReadKeyValueString(file, "Flag", ref v);
			XmlDocument doc = new XmlDocument();
			doc.Load(file);
			Assert.Equal("on", doc.SelectSingleNode("/configuration/appSettings/add[@key='Flag']/@value").Value);
		}
	}
}
