/*
 * Holds a directory user's domain and SID on top of the shared base-object fields, and reads or
 * writes it as an ADUser XML element. The constructor calls Clear before it sets MyType.
 * ReadFromXml expects the child element names that WriteIntoXmlFile writes. It does not read back
 * the Version element.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using JalteRix.LMP.Common;

namespace JalteRix.LMP.Classes
{
	[DataContractAttribute]
	public class ADUser : BaseObjectClass
	{
		#region Constructor & Methods

		private string _Domain;
		private string _Sid;

		[DataMemberAttribute]
		public string Domain {
			get { return _Domain; }
			set { _Domain = value; }
		}
		[DataMemberAttribute]
		public string SID {
			get { return _Sid; }
			set { _Sid = value; }
		}
		public ADUser()
		{
			Clear();
			MyType = ItemTypes.ADUser;
		}

		/// <summary>
		/// The base members come across through CopyProperties, then the two strings are assigned.
		/// Strings are immutable, so sharing them between the two objects is harmless.
		/// </summary>
		public ADUser Copy()
		{
			ADUser newcop = new ADUser();

			newcop.CopyProperties(this);

			newcop.Domain = Domain;
			newcop.SID = SID;

			return newcop;
		}

		public override void Clear()
		{
			base.Clear();
			Domain = string.Empty;
			SID = string.Empty;
		}

		public override object Clone()
		{
			return Copy();
		}

		public override bool IsValid()
		{
			// SID is not required. A name or domain made only of whitespace fails, as does an
			// empty one.
			return (!string.IsNullOrWhiteSpace(ItemName) && !string.IsNullOrWhiteSpace(Domain));
		}

		public void ReadFromXml(XmlNode GroupXML)
		{
			// Each name is a relative path, so only direct children of GroupXML match. If a child
			// is missing, SelectSingleNode returns null and InnerText throws
			// NullReferenceException, so all seven elements must be present.
			Identifier = GroupXML.SelectSingleNode("Identifier").InnerText;
			ItemName = GroupXML.SelectSingleNode("UserName").InnerText;
			Description = GroupXML.SelectSingleNode("Description").InnerText;
			Domain = GroupXML.SelectSingleNode("Domain").InnerText;
			SID = GroupXML.SelectSingleNode("SID").InnerText;

			Modified = ConvertFunctions.ConvertUTCToDateTime(GroupXML.SelectSingleNode("Modified").InnerText);
			ModifiedBy = GroupXML.SelectSingleNode("ModifiedBy").InnerText;
		}

		public void WriteIntoXmlFile(string Version, XmlWriter FileWriter)
		{
			FileWriter.WriteStartElement("ADUser");
			FileWriter.WriteElementString("Version", Version);
			FileWriter.WriteElementString("Identifier", Identifier);
			FileWriter.WriteElementString("UserName", ItemName);
			FileWriter.WriteElementString("Description", Description);
			FileWriter.WriteElementString("Domain", Domain);
			FileWriter.WriteElementString("SID", SID);
			string ModTime = string.Empty;
			// DateTime.MinValue stands for no modification time and is written as an empty
			// element. Otherwise the value is written as a decimal count of 100-ns ticks since
			// 1601 UTC.
			if (Modified != DateTime.MinValue)
			{
				ModTime = Modified.ToFileTimeUtc().ToString();
			}
			FileWriter.WriteElementString("Modified", ModTime);
			FileWriter.WriteElementString("ModifiedBy", ModifiedBy);
			FileWriter.WriteEndElement();
		}

		#endregion
	}
}
