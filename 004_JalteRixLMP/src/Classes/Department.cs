/*
 * Groups ADGroup records and references to assigned lists under a named department, and serializes
 * them as a Department element. The element holds nested AssignedLists/List and Groups/ADGroup
 * children. Each group is read and written by ADGroup's own ReadFromXml and WriteIntoXmlFile. For
 * Groups and AssignedLists, Copy builds new list objects but keeps the same elements. ReadFromXml
 * appends to the existing lists rather than replacing them.
 */
using System;
using System.Xml;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Collections.Generic;
using JalteRix.LMP.Common;

namespace JalteRix.LMP.Classes
{
	[DataContractAttribute]
	public class Department : BaseObjectClass
	{
		#region Constructor & Methods

		/// <summary>
		/// Both lists are initialized at declaration because the constructor's Clear calls Clear on
		/// them, and field initializers run before the constructor body.
		/// </summary>
		private List<ADGroup> _Groups = new List<ADGroup>();
		[DataMemberAttribute]
		public List<ADGroup> Groups
		{
			get { return _Groups; }
			set { _Groups = value; }
		}

		private List<BaseObjectClass> _lists = new List<BaseObjectClass>();
		[DataMemberAttribute]
		public List<BaseObjectClass> AssignedLists
		{
			get { return _lists; }
			set { _lists = value; }
		}
		public Department()
		{
			Clear();
			MyType = ItemTypes.ACDepartment;
		}
		public Department Copy()
		{
			Department newcop = new Department();

			newcop.CopyProperties(this);

			// The copied list holds the same ADGroup objects, so a change to a group shows in both
			// departments.
			newcop.Groups = new List<ADGroup>(this.Groups);
			// If AssignedLists was set to null, the copy keeps the empty list from its own
			// constructor.
			if (AssignedLists != null)
			{
				newcop.AssignedLists = new List<BaseObjectClass>(this.AssignedLists);
			}
			return newcop;
		}
		public override void Clear()
		{
			base.Clear();

			_Groups.Clear();
			this.AssignedLists.Clear();
		}
		public override object Clone()
		{
			return Copy();
		}
		public override bool IsValid()
		{
			// Unlike ADUser, a whitespace-only name passes here, because only null or empty is
			// rejected.
			return (!string.IsNullOrEmpty(this.ItemName));
		}

		public void ReadFromXml(XmlNode DepartmentXML)
		{
			// These paths are relative, so they are searched only inside the node passed in.
			Identifier = DepartmentXML.SelectSingleNode("descendant-or-self::Department/Identifier").InnerText;
			ItemName = DepartmentXML.SelectSingleNode("descendant-or-self::Department/DepartmentName").InnerText;
			Description = DepartmentXML.SelectSingleNode("descendant-or-self::Department/Description").InnerText;

			Modified = ConvertFunctions.ConvertUTCToDateTime(DepartmentXML.SelectSingleNode("descendant-or-self::Department/Modified").InnerText);
			ModifiedBy = DepartmentXML.SelectSingleNode("descendant-or-self::Department/ModifiedBy").InnerText;

			// One scratch record is reused for every node. Clear resets it each pass, and the list
			// receives the result of Copy rather than the scratch object itself.
			BaseObjectClass ListRecord = new BaseObjectClass();
			// With descendant-or-self, the path matches whether the node passed in is the
			// Department element or an ancestor of it. If there are several Department
			// descendants, SelectNodes gathers lists from all of them, while SelectSingleNode
			// above takes only the first.
			foreach (XmlNode ListNode in DepartmentXML.SelectNodes("descendant-or-self::Department/AssignedLists/List"))
			{
				ListRecord.Clear();
				ListRecord.Identifier = ListNode.SelectSingleNode("ListID").InnerText;
				ListRecord.ItemName = ListNode.SelectSingleNode("ListName").InnerText;
				// Records loaded from XML are marked unchanged.
				ListRecord.TypeOfChange = ChangeTypes.UnChanged;
				AssignedLists.Add(ListRecord.Copy());
			}

			ADGroup tmpGroup = new ADGroup();
			// tmpGroup is reused the same way as ListRecord, and each stored group is a copy of
			// it.
			foreach (XmlNode GroupNode in DepartmentXML.SelectNodes("descendant-or-self::Department/Groups/ADGroup"))
			{
				tmpGroup.Clear();
				tmpGroup.ReadFromXml(GroupNode);
				Groups.Add(tmpGroup.Copy());
			}
		}
		/// <summary>
		/// The element order matches the paths ReadFromXml reads. Version is written here and also
		/// passed on to every group element.
		/// </summary>
		public void WriteIntoXmlFile(string Version, XmlWriter FileWriter)
		{
			FileWriter.WriteStartElement("Department");
			FileWriter.WriteElementString("Version", Version);
			FileWriter.WriteElementString("Identifier", this.Identifier);
			FileWriter.WriteElementString("DepartmentName", this.ItemName);
			FileWriter.WriteElementString("Description", this.Description);

			string ModTime = string.Empty;
			if (Modified != DateTime.MinValue)
			{
				ModTime = Modified.ToFileTimeUtc().ToString();
			}

			FileWriter.WriteElementString("Modified", ModTime);
			FileWriter.WriteElementString("ModifiedBy", this.ModifiedBy);

			// An empty AssignedLists list still writes the wrapper element, which reads back as no
			// entries.
			FileWriter.WriteStartElement("AssignedLists");
			foreach (BaseObjectClass BOC in this.AssignedLists)
			{
				FileWriter.WriteStartElement("List");
				FileWriter.WriteElementString("ListID", BOC.Identifier);
				FileWriter.WriteElementString("ListName", BOC.ItemName);
				FileWriter.WriteEndElement();
			}
			FileWriter.WriteEndElement();


			FileWriter.WriteStartElement("Groups");
			foreach (ADGroup ADGr in this.Groups)
			{
				ADGr.WriteIntoXmlFile(Version, FileWriter);
			}
			FileWriter.WriteEndElement();

			FileWriter.WriteEndElement();
		}

		#endregion
	}
}
