/*
 * Declares the contract for the infrastructure hierarchy. Objects are typed by ItemTypes, and a
 * configuration maps each parent type to the child types it allows. Objects can be copied as whole
 * structures, imported or exported as XML, and loaded as levels, a full list or an
 * identifier-keyed tree. Name checks take the object's own identifier and can be narrowed to a
 * parent.
 */
using System;
using System.Collections.Generic;
using JalteRix.LMP.Classes;
using JalteRix.LMP.Common;
using ItemTypes        = JalteRix.LMP.Common.ItemTypes;
using LogEntry         = JalteRix.LMP.Classes.LogEntry;
using ProgramSetting   = JalteRix.LMP.Classes.ProgramSetting;
using System.Xml;

namespace JalteRix.LMP.API.Interfaces
{
  public interface IInfrastructureOperations  : JalteRix.LMP.API.Interfaces.IOperations
  {
    /// <summary>
    /// Converts a raw integer into the ItemTypes enum, for values held as numbers.
    /// </summary>
    ItemTypes CastInInfrastructureObjectType(int Type);
    /// <summary>
    /// Answers whether ChildType may sit under ParentType, using the configured structure.
    /// </summary>
    bool ChildTypeAllowed(ItemTypes ParentType, ItemTypes ChildType);
    /// <summary>
    /// Takes the structure configuration as a parameter, in the same dictionary shape that
    /// GetInfrastructureObjectsConfigurationDetailed returns.
    /// </summary>
    InfrastructureObject CopyStructure(InfrastructureObject SourceObject, ProgramUser User, Dictionary<ItemTypes, InfrastructureObjectType> StructureConfiguration);
    /// <summary>
    /// The identifier overload also takes a Modifier string; the object overload takes only the
    /// object.
    /// </summary>
    bool DeleteInfrastructureObject(string ObjectIdentifier, string Modifier);
    bool DeleteInfrastructureObject(InfrastructureObject DeleteObject);
    string GetExportXml();
    List<InfrastructureObject> GetCompleteInfrastructureObjects();
    List<InfrastructureObject> GetInfrastructureLevel(string ObjectIdentifier);
    InfrastructureObject GetInfrastructureObject(string ObjectIdentifier);
    InfrastructureObject GetInfrastructureObjectDetailed(string ObjectIdentifier);
    /// <summary>
    /// Resolves a name to an identifier within one type and parent, so the same name under
    /// different parents can map to different objects.
    /// </summary>
    string GetInfrastructureObjectIdentifierByName(string Name, ItemTypes Type, string ParentIdentifier);
    InfrastructureObjectType GetInfrastructureObjectType(ItemTypes ObjectType);
    Dictionary<ItemTypes, InfrastructureObjectType> GetInfrastructureObjectTypes();
    Dictionary<ItemTypes, InfrastructureObjectType> GetInfrastructureObjectTypes(System.Globalization.CultureInfo Current);
    /// <summary>
    /// The plain configuration maps each type to pairs of child type and name, while the Detailed
    /// form maps each type to a full InfrastructureObjectType.
    /// </summary>
    Dictionary<ItemTypes, List<KeyValuePair<ItemTypes, string>>> GetInfrastructureObjectsConfiguration();
    Dictionary<ItemTypes, InfrastructureObjectType> GetInfrastructureObjectsConfigurationDetailed();
    Dictionary<ItemTypes, InfrastructureObjectType> GetInfrastructureObjectsConfigurationDetailed(System.Globalization.CultureInfo Current);
    /// <summary>
    /// The tree is a dictionary keyed by object identifier string.
    /// </summary>
    Dictionary<string, InfrastructureObject> GetInfrastructureTree();
    string GetObjectName(string ObjectIdentifier);
    string GetObjectTypeName(ItemTypes Type);
    string GetObjectTypeName(System.Globalization.CultureInfo Current, ItemTypes Type);
    /// <summary>
    /// Besides the bool, the ref lists hand back the unique objects found and the printers assigned
    /// during the import.
    /// </summary>
    bool ImportFromXml(XmlDocument ImportData, bool OverwriteObjects, ProgramUser CurrentUser, ref List<InfrastructureObject> UniqueObjects, ref List<PrinterObject> AssignedPrinters);
    bool NameExists(string Identifier, ItemTypes Type, string Name);
    /// <summary>
    /// The ParentIdentifier overload limits the name check to one parent.
    /// </summary>
    bool NameExists(string Identifier, ItemTypes Type, string Name, string ParentIdentifier);
    bool SetInfrastructureObject(InfrastructureObject InfrastructureObject);
    bool SetInfrastructureObjectList(List<InfrastructureObject> InfrastructureObjects);
    bool SetInfrastructureObjectsConfiguration(Dictionary<ItemTypes, InfrastructureObjectType> Items);
    /// <summary>
    /// Saves a complete list as the tree, unlike SetInfrastructureObjectList.
    /// </summary>
    bool SaveCompleteInfrastructureTree(List<InfrastructureObject> InfrastructureObjects);
  }
}
