/*
 * Reads string and integer settings from the add elements under configuration/appSettings,
 * matching on the key attribute. When a key is absent, the caller's current value becomes the
 * default: a new add element with that key and value is built, and CreateNode supplies any missing
 * parent elements. The file-name overload loads and then saves the file itself. The XmlDocument
 * overloads change only the document in memory. Failures go to Trace and leave the caller's value
 * unchanged.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Xml;


namespace Dorvinex
{
  public sealed class CiXMLutil
  {
    /// <summary>
    /// The private constructor keeps this holder of static helpers from being instantiated.
    /// </summary>
    private CiXMLutil()
    {
    }

    /// <summary>
    /// Callers append a key predicate to this path to select one setting, and CreateNode uses the
    /// bare path to build a new one.
    /// </summary>
    private static readonly string m_r_sAddPath = "/configuration/appSettings/add";
    /// <summary>
    /// Appends a new element named by the last path segment under the element the rest of the path
    /// selects. A missing parent is built first by a recursive call, so with only configuration
    /// present, appSettings and then add are created. A new element is added even when a same-named
    /// sibling exists.
    /// </summary>
    public static System.Xml.XmlNode CreateNode(XmlDocument xmlDoc, string sxpath)
    {
      //Replace all backslashes with forward slashes
      sxpath = sxpath.Replace( @"\", @"/" );
      string sName, sPath;
      int iIndex = sxpath.LastIndexOf( "/" );

      // A slash at index 0, or no slash at all, leaves no parent segment, so the element is
      // appended to the document itself.
      if ( iIndex < 1 )
      {
        if ( iIndex < 0 )
        {
          iIndex = 0;
        }
        sName = sxpath.Substring( iIndex ).TrimStart( '/' );
        XmlNode nodeToBeInserted = xmlDoc.CreateElement( sName );
        // Append node to document
        xmlDoc.AppendChild( nodeToBeInserted );
        return nodeToBeInserted;
      }

      // For "/configuration/appSettings", sPath becomes "/configuration" and sName becomes
      // "appSettings".
      sPath = sxpath.Substring( 0, iIndex );
      sName = sxpath.Substring(iIndex + 1);

      // Use the SelectSingleNode method to now point to the last node in the path above.
      XmlNode node = xmlDoc.SelectSingleNode( sPath );
      if ( node == null )
      {
        node = CiXMLutil.CreateNode( xmlDoc, sPath );
      }
      if ( node != null )
      {
        XmlNode nodeToBeInserted = xmlDoc.CreateElement( sName );
        // Append node to file
        node.AppendChild( nodeToBeInserted );
        return nodeToBeInserted;
      }

      return null;
    }

    /// <summary>
    /// The current number is passed as the default text, so a missing key gets that number added to
    /// the document. Text that Convert cannot parse leaves iValue as it was.
    /// </summary>
    public static void ReadKeyValueInt32( XmlDocument xmlDoc, string sKeyName, ref Int32 iValue )
    {
      string sValue = iValue.ToString();
      CiXMLutil.ReadKeyValueString( xmlDoc, sKeyName, ref sValue );
      try
      {
        iValue = Convert.ToInt32( sValue );
      }
      catch
      {
      }
    }

    public static void ReadKeyValueString( string sFileName, string sKeyName, ref string sValue )
    {
      XmlDocument xmlDoc = new XmlDocument();
      // With no resolver, loading does not fetch external DTDs or entities.
      xmlDoc.XmlResolver = null;
      // A missing or unloadable file leaves the document empty, and that empty document is
      // searched instead.
      if (File.Exists(sFileName))
      {
        try
        {
          xmlDoc.Load( sFileName );
        }
        catch
        {
          Trace.WriteLine( "Fehler beim einlesen der Konfigdatei. Pfad = " + sFileName );
        }
      }

      try
      {
        XmlNode xmlNode = xmlDoc.SelectSingleNode( m_r_sAddPath + "[attribute::key='" + sKeyName + "']" );

        if ( xmlNode == null )
        {
          xmlNode = CreateNode( xmlDoc, m_r_sAddPath );

          if ( xmlNode != null )
          {
            XmlAttribute xmlAttribute = xmlDoc.CreateAttribute( "key" );
            xmlAttribute.Value = sKeyName;
            xmlNode.Attributes.Append( xmlAttribute );

            xmlAttribute = xmlDoc.CreateAttribute( "value" );
            xmlAttribute.Value = sValue;
            xmlNode.Attributes.Append( xmlAttribute );
          }
          
          Trace.WriteLine( String.Format( "Folgender Node muss in der Datei {0} angelegt werden !", sFileName ) );
          Trace.WriteLine( m_r_sAddPath + xmlNode.OuterXml );

          try
          {
            // Saving writes the whole document back, so the newly added default persists in the
            // file.
            xmlDoc.Save( sFileName );
            Trace.WriteLine( String.Format( "Folgender Node wurde in Datei {0} gespeichert !", sFileName ) );
          }
          catch
          {
            Trace.WriteLine( "Fehler beim speichern der Konfigdatei. Pfad = " + sFileName );
          }
        }
        else
        {
          // A matching element with no value attribute leaves sValue unchanged.
          XmlAttribute xmlAttrbute = xmlNode.Attributes[ "value" ];
          if ( xmlAttrbute != null ) // bei leerem node ist attr = null
          {
            sValue = xmlAttrbute.InnerText.ToString();
          }
        }
      }
      catch
      ( Exception exp )
      {
        Trace.WriteLine( "Fehler beim Lesen eines KeyValue Eintrages. Err = " + exp.Message );
      }
    }

    /// <summary>
    /// The caller owns this document and must save it to keep a newly added key.
    /// </summary>
    public static void ReadKeyValueString(XmlDocument xmlDoc, string sKeyName, ref string sValue)
    {
      try
      {
        XmlNode xmlNode = xmlDoc.SelectSingleNode(m_r_sAddPath + "[attribute::key='" + sKeyName + "']");

        if (xmlNode == null)
        {
          xmlNode = CreateNode(xmlDoc, m_r_sAddPath);

          if (xmlNode != null)
          {
            XmlAttribute xmlAttribute = xmlDoc.CreateAttribute("key");
            xmlAttribute.Value = sKeyName;
            xmlNode.Attributes.Append(xmlAttribute);

            xmlAttribute = xmlDoc.CreateAttribute("value");
            xmlAttribute.Value = sValue;
            xmlNode.Attributes.Append(xmlAttribute);
          }

          Trace.WriteLine(String.Format("Folgender Node muss in der Datei {0} angelegt werden !", xmlDoc.Name));
          Trace.WriteLine(m_r_sAddPath + xmlNode.OuterXml);

        }
        else
        {
          XmlAttribute xmlAttrbute = xmlNode.Attributes["value"];
          if (xmlAttrbute != null) // bei leerem node ist attr = null
          {
            sValue = xmlAttrbute.InnerText.ToString();
          }
        }
      }
      catch
      (Exception exp)
      {
        Trace.WriteLine("Fehler beim Lesen eines KeyValue Eintrages. Err = " + exp.Message);
      }
    }
  }
}
