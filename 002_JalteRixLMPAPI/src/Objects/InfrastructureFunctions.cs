/*
 * Manages a tree of typed, named infrastructure objects and the printers attached to them. Storage
 * sits behind _MasterClass.DataAccess.ExecuteDataOperation, which hands back flat lists in which
 * each object points to its parent through ParentIdentifier, and the read methods rebuild
 * structure from those links: a single level, a forest of root objects with nested Childs, or one
 * object with its ancestor path. Writes go through SetInfrastructureObject, which checks validity,
 * name uniqueness and the allowed parent and child types before saving and logging, while deletes
 * remove children before their parent. XML export writes the tree with its printers, and import
 * walks the same layout recursively, merges it into the saved objects and the printer list in
 * memory, and saves only what changed. _MasterClass has to be set, through Initialize or the
 * MasterClass property, before nearly any call, and most methods clear and then fill the one
 * shared _LastError.
 */
using System;
using System.Collections.Generic;
using JalteRix.LMP.API.Interfaces;
using JalteRix.LMP.Classes;
using JalteRix.LMP.Common;
using System.Xml;
using System.Linq;
using System.Globalization;
using System.Threading;

namespace JalteRix.LMP.API.Objects
{
    /// <summary>
    /// Functions for operate with infrastructure objects.
    /// </summary>
    internal class InfrastructureFunctions : IInfrastructureOperations, IOperations
    {

        #region Variables

        /// <summary>
        /// Entry point to data access, localized strings, printer operations, configuration and
        /// error logging; every call that touches storage goes through it, so it stays null until
        /// Initialize or the IOperations.MasterClass setter assigns it.
        /// </summary>
        private MasterFunctions _MasterClass;

        /// <summary>
        /// Set by ImportFromXml to the caller's list; ImportObject adds copies of saved objects
        /// that matched an imported entry but were neither overwritten nor allowed to be copied, so
        /// the caller can see which entries were skipped.
        /// </summary>
        private List<InfrastructureObject> _UniqueObjects;
        /// <summary>
        /// Also set by ImportFromXml to the caller's list; ImportObject adds copies of printers
        /// whose UNC path appears in the import but which are already attached to a different
        /// object, and those printers are left where they are.
        /// </summary>
        private List<PrinterObject> _AssignedPrinters;

        MasterFunctions IOperations.MasterClass { get { return _MasterClass; } set { _MasterClass = value; } }

        /// <summary>
        /// A single result object shared by every method of the instance. Inner calls clear it too,
        /// for example GetInfrastructureObject inside DeleteInfrastructureObject, so it describes
        /// the most recent call that touched it and should be read through GetLastError right after
        /// the call of interest.
        /// </summary>
        private FunctionResult _LastError = new FunctionResult();

        #endregion

        #region Construktor

        /// <summary>
        /// Constructor.
        /// </summary>
        internal InfrastructureFunctions()
        { }

        #endregion


        #region Public functions

        /// <summary>
        /// Cast an type as ItemType.
        /// </summary>
        /// <param name="Type">Type to cast.</param>
        /// <returns>Infrastructure object type.</returns>
        ItemTypes IInfrastructureOperations.CastInInfrastructureObjectType(int Type)
        {
            // Starts as NotSet, which is what the caller gets for any value that the bound check
            // below rejects.
            ItemTypes Result = ItemTypes.NotSet;
            try
            {
                Result = (ItemTypes)Type;
            }
            catch (Exception)
            {}
            // Only the upper bound is checked: the numeric value of Device and anything above it
            // becomes NotSet, while every smaller number is returned as the cast produced it.
            if (Result >= ItemTypes.Device)
            {
                Result = ItemTypes.NotSet;
            }
            return Result;
        }
        /// <summary>
        /// Check if a child type is allowed on a specific parent object.
        /// </summary>
        /// <param name="ParentType">Type of the parent object.</param>
        /// <param name="ChildType">Type of the child object.</param>
        /// <returns>Result for access (true for allowed otherwise not allowed).</returns>
        bool IInfrastructureOperations.ChildTypeAllowed(ItemTypes ParentType, ItemTypes ChildType)
        {
            bool Result = false;
            // The configuration is fetched from the data layer on each call, with no try/catch, so
            // its exceptions reach the caller. It maps a parent type to the child types allowed
            // under it; the string half of each pair plays no part in this check.
            Dictionary<ItemTypes, List<KeyValuePair<ItemTypes, string>>> SystemConfiguration = ((IInfrastructureOperations)this).GetInfrastructureObjectsConfiguration();
            if (SystemConfiguration.ContainsKey(ParentType))
            {
                foreach (KeyValuePair<ItemTypes, string> child in SystemConfiguration[ParentType])
                {
                    if (child.Key == ChildType)
                    {
                        // The first matching entry ends the search; a parent type absent from the
                        // configuration, or a child type absent from its list, leaves Result
                        // false.
                        return true;
                    }
                }
            }
            return Result;
        }

        /// <summary>
        /// Create a structure object with the content of an specific infrastructure level.
        /// </summary>
        /// <param name="SourceObject">Object to get content from.</param>
        /// <param name="User">User with which the change will be created.</param>
        /// <param name="StructureConfiguration">Allowed structure configuration to copy.</param>
        /// <returns>Structure object filled with supported objects and all parent object information.</returns>
        InfrastructureObject IInfrastructureOperations.CopyStructure(InfrastructureObject SourceObject, ProgramUser User, Dictionary<ItemTypes, InfrastructureObjectType> StructureConfiguration)
        {
            // Null comes back when the source is null, when its type is marked GlobalUniqueName,
            // or when an exception occurs before the copy is made; an exception after that point
            // returns the partly filled copy.
            InfrastructureObject Result = null;
            _LastError.Clear();
            try
            {
                if (SourceObject == null)
                {
                    return Result;
                }
                // StructureConfiguration must hold an entry for every type met in the subtree; a
                // type without one makes the indexer throw, which ends in the catch below.
                if (StructureConfiguration[SourceObject.MyType].GlobalUniqueName)
                {
                    return Result;
                }

                // The copy gets a fresh key through CreateKey so it has its own identity, is
                // marked IsNew so that SetInfrastructureObject skips loading a saved version for
                // it, and is stamped with the copying user's LogName.
                Result = (InfrastructureObject)SourceObject.Copy();
                Result.CreateKey();
                Result.TypeOfChange = ChangeTypes.IsNew;
                Result.ModifiedBy = User.LogName;

                // Childs and PrinterIDs are reset, so the result starts with no children and no
                // printers; printers stay with the source, and children are filled in only from
                // the filtered recursion below.
                Result.Childs = new List<InfrastructureObject>();

                Result.PrinterIDs.Clear();

                if (SourceObject.Childs != null)
                {
                    foreach (InfrastructureObject child in SourceObject.Childs)
                    {
                        // A child of a globally unique type is dropped together with its whole
                        // subtree, because the recursion is never entered for it.
                        if (!StructureConfiguration[child.MyType].GlobalUniqueName)
                        {
                            InfrastructureObject NewChild = ((IInfrastructureOperations)this).CopyStructure(child, User, StructureConfiguration);
                            // NewParentIdentifier is the value SetInfrastructureObject uses for
                            // the name scope and the parent-type check, and it looks that parent
                            // up in storage. Example: copying Building B with child Floor F gives
                            // B' with a new key and F' pointing at B'.Identifier, so B' has to be
                            // saved before F'.
                            NewChild.NewParentIdentifier = Result.Identifier;
                            // A copy of the child is stored, not the instance returned by the
                            // recursion.
                            Result.Childs.Add((InfrastructureObject)NewChild.Copy());
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                _LastError.ErrorMessage = Ex.Message;
                _LastError.ErrorStackTrace = Ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(Ex);
            }
            return Result;
        }

        /// <summary>
        /// Delete an infrastructure object with all its child objects.
        /// </summary>
        /// <param name="ObjectIdentifier">Identifier of the object to delete.</param>
        /// <param name="Modifier">User who deletes the object.</param>
        /// <returns>Result of the delete operation.</returns>
        bool IInfrastructureOperations.DeleteInfrastructureObject(string ObjectIdentifier, string Modifier)
        {
            // Removes the subtree depth first: every direct child goes through this same method,
            // so grandchildren are deleted before children and the object itself last. The results
            // of the child deletions are not checked; the parent is deleted even if one of them
            // returned false.
            _LastError.Clear();
            try
            {
                // Looking up the object first means an unknown identifier is reported as
                // ObjectNotFound instead of leading to an empty delete.
                InfrastructureObject DeleteObject = ((IInfrastructureOperations)this).GetInfrastructureObject(ObjectIdentifier);
                if (DeleteObject == null)
                {
                    _LastError.Result = FunctionResults.ObjectNotFound;
                    _LastError.ErrorMessage = _MasterClass.CommonStrings.GetString(FunctionResults.ObjectNotFound.ToString());
                    return false;
                }

                // GetInfrastructureLevel loads the complete object list on each call, so every
                // level of the recursion reads all objects again. A null result, which that method
                // gives after a load error, simply skips the children.
                List<InfrastructureObject> ChildObjects = ((IInfrastructureOperations)this).GetInfrastructureLevel(ObjectIdentifier);
                if (ChildObjects != null)
                {
                    foreach (InfrastructureObject child in ChildObjects)
                    {
                        ((IInfrastructureOperations)this).DeleteInfrastructureObject(child.Identifier, Modifier);
                    }
                }

                // The modifier is put on the loaded object so the single-object overload can
                // record it as LoggedBy in the delete log entry.
                DeleteObject.ModifiedBy = Modifier;
                // The return value and _LastError come from this final delete, since the child
                // deletions cleared _LastError in turn.
                return ((IInfrastructureOperations)this).DeleteInfrastructureObject(DeleteObject);
            }
            catch (Exception Ex)
            {
                _LastError.ErrorMessage = Ex.Message;
                _LastError.ErrorStackTrace = Ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(Ex);
            }
            return false;
        }
        /// <summary>
        /// Delete a single infrastructure object.
        /// </summary>
        /// <param name="DeleteObject">Object to delete.</param>
        /// <returns>Result of the delete operation.</returns>
        bool IInfrastructureOperations.DeleteInfrastructureObject(InfrastructureObject DeleteObject)
        {
            // Stays false when the data layer reports that nothing was deleted; in that case
            // _LastError keeps its cleared state and no log entry is written.
            bool Result = false;
            _LastError.Clear();
            try
            {
                // A null DeleteObject throws here; the catch below then records it as
                // ErrorOccurred.
                if (string.IsNullOrEmpty(DeleteObject.Identifier))
                {
                    _LastError.Result = FunctionResults.ObjectNotFound;
                    _LastError.ErrorMessage = _MasterClass.CommonStrings.GetString(FunctionResults.ObjectNotFound.ToString());
                    return false;
                }

                // Deletion is by identifier only, and this overload does not touch children;
                // SetInfrastructureObjectList calls it for IsDeleted items, so their children go
                // only if they are in that list as well.
                if (_MasterClass.DataAccess.ExecuteDataOperation.DeleteInfrastructureObject(DeleteObject.Identifier))
                {
                    LogEntry LogEntry = new LogEntry();
                    // The logged name is whatever ItemName holds on the passed object, which may
                    // be empty when only its Identifier was filled in.
                    LogEntry.InitChangeLog(ChangeLogKeys.DeleteInfrastructureObject, new string[] { DeleteObject.ItemName });
                    // LoggedBy is replaced only by a non-blank ModifiedBy; otherwise the value
                    // left by InitChangeLog or the LogEntry constructor is kept.
                    if (!string.IsNullOrWhiteSpace(DeleteObject.ModifiedBy))
                    {
                        LogEntry.LoggedBy = DeleteObject.ModifiedBy;
                    }
                    _MasterClass.DataAccess.ExecuteDataOperation.SaveLogEntry(LogEntry);
                    Result = true;
                }
            }
            catch (Exception Ex)
            {
                _LastError.ErrorMessage = Ex.Message;
                _LastError.ErrorStackTrace = Ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(Ex);
            }
            return Result;
        }

        /// <summary>
        /// Export function in XML format.
        /// </summary>
        /// <returns>XML string of the infrastructure objects.</returns>
        string IInfrastructureOperations.GetExportXml()
        {
            _LastError.Clear();
            try
            {
                // The tree holds only root objects; their descendants are reached through Childs
                // in the recursive writer. GetInfrastructureTree records its own errors in
                // _LastError and returns whatever it built, so an empty result covers both an
                // empty store and a failed load.
                Dictionary<string, InfrastructureObject> tree = ((IInfrastructureOperations)this).GetInfrastructureTree();

                if (tree == null || tree.Count == 0)
                {
                    // An empty store yields an empty string, not an Infrastructure element holding
                    // only a Version.
                    return string.Empty;
                }

                // All printers are loaded once and handed down the recursion, where each object
                // picks out the ones whose InfrastructureParent names it.
                List<PrinterObject> printers = _MasterClass.PrinterOperations.GetAllPrinter();

                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;

                System.Text.StringBuilder writeString = new System.Text.StringBuilder();
                XmlWriter writer = XmlWriter.Create(writeString, settings);

                // Resulting layout: an Infrastructure root with a Version element followed by one
                // Object element per root object, nested as GetExportXml4Object writes it.
                // ImportFromXml rejects a file whose Version text differs from its own
                // CurrentVersion or whose root is not named Infrastructure.
                writer.WriteStartElement("Infrastructure");
                writer.WriteElementString("Version", _MasterClass.ConfigClass.CurrentVersion);



                foreach (InfrastructureObject child in tree.Values)
                {
                    GetExportXml4Object(child, writer, printers);
                }


                writer.WriteEndElement();

                // The writer buffers output, so Flush and Close have to run before the
                // StringBuilder is read, or the returned text could be cut short.
                writer.Flush();
                writer.Close();
                return writeString.ToString();
            }
            catch (Exception Ex)
            {
                _LastError.ErrorMessage = Ex.Message;
                _LastError.ErrorStackTrace = Ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(Ex);
            }
            return string.Empty;
        }
        /// <summary>
        /// Export of the content in XML format.
        /// </summary>
        /// <param name="InfObject">Object to export.</param>
        /// <param name="Writer">XML writer.</param>
        /// <param name="Printers">List of printers.</param>
        private void GetExportXml4Object(InfrastructureObject InfObject, XmlWriter Writer, List<PrinterObject> Printers)
        {
            // A null entry is skipped without writing anything, so it leaves no empty Object
            // element behind.
            if (InfObject == null)
             {
                 return;
             }
            // Element order per object: Identifier, Name, Description, Type, TypeName, Modified,
            // ModifiedBy, PrinterObjects, Childs. ImportObject reads back only Name, Type,
            // Description, each printer's UNCPath and the nested Childs/Object elements; the
            // identifiers, TypeName and modification data are not read on import.
            Writer.WriteStartElement("Object");
            Writer.WriteElementString("Identifier", InfObject.Identifier);
            Writer.WriteElementString("Name", InfObject.ItemName);
            Writer.WriteElementString("Description", InfObject.Description);

            // Type is written as the enum's integer; Enum.TryParse in ImportObject accepts numeric
            // text as well as member names, so it reads this back.
            Writer.WriteElementString("Type", ((int)InfObject.MyType).ToString("d"));
            Writer.WriteElementString("TypeName", InfObject.MyType.ToString());
            
            // Modified is written as a Windows file time, the count of 100-nanosecond intervals
            // since the file-time epoch in UTC. ToFileTimeUtc throws ArgumentOutOfRangeException
            // for dates before that epoch, such as an unset DateTime.MinValue, which would end the
            // whole export in the catch of GetExportXml.
            Writer.WriteElementString("Modified", InfObject.Modified.ToFileTimeUtc().ToString());
            Writer.WriteElementString("ModifiedBy", InfObject.ModifiedBy);

            Writer.WriteStartElement("PrinterObjects");
            // Printers are matched by comparing InfrastructureParent with this object's
            // Identifier, ignoring case; a printer attached to no object in the tree is not
            // exported anywhere.
            List<PrinterObject> InfPrinters = (from opri in Printers where string.Compare(opri.InfrastructureParent, InfObject.Identifier, true) == 0 select opri).ToList();
            if (InfPrinters != null)
            {
                foreach (PrinterObject Printer in InfPrinters)
                {

                    Writer.WriteStartElement("Printer");
                    Writer.WriteElementString("Identifier", Printer.Identifier);
                    Writer.WriteElementString("Name", Printer.ItemName);
                    // The UNC path is the key ImportObject uses to find the printer again; the
                    // printer's identifier and name are written but not used on import.
                    Writer.WriteElementString("UNCPath", Printer.UNCPath);
                    Writer.WriteEndElement();



                }
            }
            Writer.WriteEndElement();
            
            // Childs is written even when empty, so every Object element has the same shape;
            // children are written recursively inside it, the nesting ImportObject expects under
            // Childs/Object.
            Writer.WriteStartElement("Childs");

            if (InfObject.Childs != null)
            {
                foreach (InfrastructureObject Child in InfObject.Childs)
                {
                    GetExportXml4Object(Child, Writer, Printers);
                }
            }
            Writer.WriteEndElement();
            // Closes the Object element opened at the start of this method; the line before it
            // closes Childs.
            Writer.WriteEndElement();
           
        }


        /// <summary>
        /// Get objects of an object.
        /// </summary>
        /// <param name="ObjectIdentifier">Parent object.</param>
        /// <returns>List of the direct child objects.</returns>
        List<InfrastructureObject> IInfrastructureOperations.GetInfrastructureLevel(string ObjectIdentifier)
        {
            _LastError.Clear();
            try
            {
                // Blank or null input is mapped to the empty string so the top level can be
                // requested. Because string.Compare ranks null below the empty string, only
                // objects whose ParentIdentifier is exactly empty count as top level; one with a
                // null ParentIdentifier is not returned.
                if (string.IsNullOrWhiteSpace(ObjectIdentifier)) //Is global fit a parent.
                {
                    ObjectIdentifier = string.Empty;
                }
                List<InfrastructureObject> AllObjects = ((IInfrastructureOperations)this).GetCompleteInfrastructureObjects();
                if (AllObjects == null)
                {
                    return null;
                }
                // Case-insensitive match on the parent identifier; an empty list means the object
                // has no children, while null means the full list could not be loaded.
                return AllObjects.FindAll(sel => string.Compare(sel.ParentIdentifier, ObjectIdentifier, true) == 0);
            }       
            catch (Exception Ex)
            {
                _LastError.ErrorMessage = Ex.Message;
                _LastError.ErrorStackTrace = Ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(Ex);
            }
            return null;
        }

        /// <summary>
        /// Get the last executed error.
        /// </summary>
        /// <returns>Last error information.</returns>
        FunctionResult IOperations.GetLastError()
        {
            // Returns the shared _LastError, whose content later calls on this instance clear and
            // refill.
            return _LastError;
        }

        /// <summary>
        /// Get all saved InfrastructureObjects.
        /// </summary>
        /// <returns>List of all saved objects.</returns>
        List<InfrastructureObject> IInfrastructureOperations.GetCompleteInfrastructureObjects()
        {
            _LastError.Clear();
            try
            {
                // The list is passed through as the data layer returns it; on an exception the
                // error is recorded and null is returned.
                return _MasterClass.DataAccess.ExecuteDataOperation.GetAllInfrastructureObjects();
            }
            catch (Exception Ex)
            {
                _LastError.ErrorMessage = Ex.Message;
                _LastError.ErrorStackTrace = Ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(Ex);
            }       
            return null;
        }

        /// <summary>
        /// Get a special InfrastructureObject by the identifier.
        /// </summary>
        /// <param name="ObjectIdentifier">Identifier of the object.</param>
        /// <returns>Infrastructure object for the identifier.</returns>
        InfrastructureObject IInfrastructureOperations.GetInfrastructureObject(string ObjectIdentifier)
        {
            _LastError.Clear();
            InfrastructureObject Found = null;
            try
            {
                // Found stays null when the lookup throws, so null can mean not found or failed;
                // only a failure sets _LastError.Result to ErrorOccurred.
                Found = _MasterClass.DataAccess.ExecuteDataOperation.GetInfrastructureObject(ObjectIdentifier);
            }
            catch (Exception Ex)
            {
                _LastError.ErrorMessage = Ex.Message;
                _LastError.ErrorStackTrace = Ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(Ex);
            }
            return Found;
        }
        /// <summary>
        /// Get detailed InfrastructureObject by the identifier.
        /// </summary>
        /// <param name="ObjectIdentifier">Identifier of the object.</param>
        /// <returns>Infrastructure object for the identifier filled with path information and parent name.</returns>
        InfrastructureObject IInfrastructureOperations.GetInfrastructureObjectDetailed(string ObjectIdentifier)
        {
            _LastError.Clear();
            try
            {
                // Each GetInfrastructureObject call clears _LastError, and the lookup runs once
                // for the object plus once per ancestor.
                InfrastructureObject Found = ((IInfrastructureOperations)this).GetInfrastructureObject(ObjectIdentifier);
                if (Found != null)
                {               
                    if (!string.IsNullOrWhiteSpace(Found.ParentIdentifier))
                    {
                        InfrastructureObject Parent = ((IInfrastructureOperations)this).GetInfrastructureObject(Found.ParentIdentifier);
                        if (Parent != null)
                        {
                            // ParentName holds only the direct parent's name, while Path collects
                            // every ancestor.
                            Found.ParentName = Parent.ItemName;
                        }
                        // Walks up the ancestors, prepending each name with a backslash separator,
                        // until a lookup gives null or an object with a blank Identifier. Example,
                        // starting from an empty Path: C under B under the top-level A gives
                        // ParentName "B" and Path "A\B", built as "B" and then "A" + "\" + "B";
                        // the object's own name is not part of Path. The walk relies on the parent
                        // chain ending, since a repeated identifier does not stop it.
                        while (Parent != null && !string.IsNullOrWhiteSpace(Parent.Identifier))
                        {
                            if (!string.IsNullOrWhiteSpace(Found.Path))
                            {
                                Found.Path = "\\" + Found.Path;
                            }
                            Found.Path = Parent.ItemName + Found.Path;
                            Parent = ((IInfrastructureOperations)this).GetInfrastructureObject(Parent.ParentIdentifier);
                        }
                    }
                    return Found;
                }
            }
            catch (Exception Ex)
            {
                _LastError.ErrorMessage = Ex.Message;
                _LastError.ErrorStackTrace = Ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(Ex);
            }
            // Null is returned both when the object is not found and after an exception.
            return null;
        }

        
        /// <summary>
        /// Get configuration of all infrastructure objects.
        /// </summary>
        /// <returns>List of all infrastructure object types and there allowed sub objects.</returns>
        Dictionary<ItemTypes, List<KeyValuePair<ItemTypes, string>>> IInfrastructureOperations.GetInfrastructureObjectsConfiguration()
        {
            // No error handling here: exceptions from the data layer reach the caller, and
            // _LastError is left as it was.
            return _MasterClass.DataAccess.ExecuteDataOperation.GetInfrastructureObjectsConfiguration();
        }
        /// <summary>
        /// Get infrastructure object configuration with additional information.
        /// </summary>
        /// <returns>Infrastructure configuration with additional data.</returns>
        Dictionary<ItemTypes, InfrastructureObjectType> IInfrastructureOperations.GetInfrastructureObjectsConfigurationDetailed()
        {
            // Uses the UI culture of the calling thread, so the display names depend on which
            // thread calls.
            return ((IInfrastructureOperations)this).GetInfrastructureObjectsConfigurationDetailed(Thread.CurrentThread.CurrentUICulture);
        }
        /// <summary>
        /// Get infrastructure object configuration with additional information.
        /// </summary>
        /// <param name="Current">Current user culture.</param>
        /// <returns>Infrastructure configuration with additional data.</returns>
        Dictionary<ItemTypes, InfrastructureObjectType> IInfrastructureOperations.GetInfrastructureObjectsConfigurationDetailed(CultureInfo Current)
        {
            _LastError.Clear();
            Dictionary<ItemTypes, InfrastructureObjectType> Result;
            try
            {
                // Builds on the plain configuration: for every type description, each allowed
                // child type is added to its Childs dictionary as that child's own description. A
                // child type already in Childs, or one with no description in InfrastructureTypes,
                // is skipped, so no duplicate key is added and no entry lacks a description.
                Dictionary<ItemTypes, List<KeyValuePair<ItemTypes, string>>> Config = ((IInfrastructureOperations)this).GetInfrastructureObjectsConfiguration();

                Dictionary<ItemTypes, InfrastructureObjectType> InfrastructureTypes = ((IInfrastructureOperations)this).GetInfrastructureObjectTypes(Current);

                foreach (KeyValuePair<ItemTypes, InfrastructureObjectType> infType in InfrastructureTypes)
                {
                    if (Config.ContainsKey(infType.Key))
                    {
                        foreach (KeyValuePair<ItemTypes, string> allowedChild in Config[infType.Key])
                        {
                            if (!infType.Value.Childs.ContainsKey(allowedChild.Key))
                            {
                                if (InfrastructureTypes.ContainsKey(allowedChild.Key))
                                {
                                    infType.Value.Childs.Add(allowedChild.Key, InfrastructureTypes[allowedChild.Key]);
                                }
                            }
                        }
                    }
                }

                // Returns the type descriptions with Childs filled in; a null type list makes the
                // loop throw, which ends in the catch and returns null.
                Result = InfrastructureTypes;
            }
            catch (Exception Ex)
            {
                _LastError.ErrorMessage = Ex.Message;
                _LastError.ErrorStackTrace = Ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(Ex);
                return null;
            }

            return Result;
        }

        /// <summary>
        /// Get the structure as a tree.
        /// </summary>
        /// <returns>Infrastructure as tree.</returns>
        Dictionary<string, InfrastructureObject> IInfrastructureOperations.GetInfrastructureTree()
        {
            // Unlike most methods here, this one does not clear _LastError first, though it
            // records errors in it; on an exception it returns the dictionary as far as it was
            // built.
            Dictionary<string, InfrastructureObject> Result = new Dictionary<string, InfrastructureObject>();
            try
            {
                // Two passes turn the flat list into a forest. First every object is copied into a
                // dictionary keyed by Identifier, where a duplicate identifier makes Add throw.
                // Then each copy is appended to its parent's Childs when the parent is in the
                // dictionary; a null ParentIdentifier makes ContainsKey throw, and objects whose
                // parent is not found stay as roots.
                List<InfrastructureObject> infStructureList = _MasterClass.DataAccess.ExecuteDataOperation.GetAllInfrastructureObjects();

                foreach (InfrastructureObject inf in infStructureList)
                {
                    Result.Add(inf.Identifier, (InfrastructureObject)inf.Copy());
                }
                // Attached objects are only listed during the pass and removed afterwards, because
                // removing entries from Result while enumerating its Values would throw an
                // InvalidOperationException.
                List<string> Used = new List<string>();
                foreach (InfrastructureObject item in Result.Values)
                {
                    if (Result.ContainsKey(item.ParentIdentifier))
                    {
                        Result[item.ParentIdentifier].Childs.Add(item);
                        Used.Add(item.Identifier);
                    }
                }
                // Removing an entry does not detach it from its parent's Childs, so the remaining
                // roots carry their full subtrees. Example: A with no parent, B under A, C under B
                // gives A.Childs = [B], B.Childs = [C], Used = [B, C], and the result holds only
                // A.
                foreach (string use in Used)
                {
                    Result.Remove(use);
                }
            }
            catch (Exception Ex)
            {
                _LastError.ErrorMessage = Ex.Message;
                _LastError.ErrorStackTrace = Ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(Ex);
            }
            return Result;
        }

        /// <summary>
        /// Get an InfrastructureObject identifier by the inforamtion.
        /// The only condition to get a identifier is name, type and parent.
        /// Properties like modified is not used to search.
        /// </summary>
        /// <param name="Name">Name of the infrastructure object.</param>
        /// <param name="Type">Type of the infrastructure object.</param>
        /// <param name="ParentIdentifier">Identifier of the parent (if given).</param>
        /// <returns>Identifier of the infrastructure object.</returns>
        string IInfrastructureOperations.GetInfrastructureObjectIdentifierByName(string Name, ItemTypes Type, string ParentIdentifier)
        {
            string Result = string.Empty;
            _LastError.Clear();
            try
            {
                // Passes the data layer's answer through; on an exception the result is the empty
                // string, which NameExists treats like a name that is not found.
                Result = _MasterClass.DataAccess.ExecuteDataOperation.GetInfrastructureObjectIdentifierByName(Name, Type, ParentIdentifier);
            }
            catch (Exception Ex)
            {
                _LastError.ErrorMessage = Ex.Message;
                _LastError.ErrorStackTrace = Ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(Ex);
            }
            return Result;
        }


        /// <summary>
        /// Get infrastructure object type description for an type.
        /// </summary>
        /// <param name="ObjectType">Type of the infrastructure object.</param>
        /// <returns>Infrastructure object type.</returns>
        InfrastructureObjectType IInfrastructureOperations.GetInfrastructureObjectType(ItemTypes ObjectType)
        {
            InfrastructureObjectType Result = null;
            _LastError.Clear();
            try
            {
                Result = _MasterClass.DataAccess.ExecuteDataOperation.GetInfrastructureObjectType(ObjectType);
            }
            catch (Exception Ex)
            {
                _LastError.ErrorMessage = Ex.Message;
                _LastError.ErrorStackTrace = Ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(Ex);
            }
            return Result;
        }
        /// <summary>
        /// Get all infrastructure object type descriptions.
        /// </summary>
        /// <returns>All infrastructure object types.</returns>
        Dictionary<ItemTypes, InfrastructureObjectType> IInfrastructureOperations.GetInfrastructureObjectTypes()
        {
            return ((IInfrastructureOperations)this).GetInfrastructureObjectTypes(Thread.CurrentThread.CurrentUICulture);
        }
        /// <summary>
        /// Get all infrastructure object type descriptions.
        /// </summary>
        /// <param name="Current">Current user culture.</param>
        /// <returns>All infrastructure object types.</returns>
        Dictionary<ItemTypes, InfrastructureObjectType> IInfrastructureOperations.GetInfrastructureObjectTypes(CultureInfo Current)
        {
            // No try/catch here, so data-layer exceptions reach the caller. The descriptions are
            // changed in place: each built-in type (IsCustom false) gets its DisplayName from
            // ObjectTypeNames, looked up by ObjectName in the given culture, and keeps the stored
            // DisplayName when the translation is blank. Custom types keep the names they were
            // saved with.
            Dictionary<ItemTypes, InfrastructureObjectType> Result = _MasterClass.DataAccess.ExecuteDataOperation.GetInfrastructureObjectTypes();

            if (Result != null)
            {
                string translation;
                foreach (InfrastructureObjectType item in Result.Values)
                {
                    if (!item.IsCustom)
                    {
                        translation = _MasterClass.ObjectTypeNames.GetString(item.ObjectName, Current);
                        if (!string.IsNullOrWhiteSpace(translation))
                        {
                            item.DisplayName = translation;
                        }
                    }
                }
            }

            return Result;
        }

        /// <summary>
        /// Initialize the operation object.
        /// </summary>
        /// <param name="MasterClass">Connection to the master class.</param>
        void IOperations.Initialize(MasterFunctions MasterClass)
        {
            // Must run, or the MasterClass property must be set, before any other member that
            // reaches _MasterClass is used.
            _MasterClass = MasterClass;
        }

        /// <summary>
        /// Get an infrastructure object name by the identifier.
        /// </summary>
        /// <param name="ObjectIdentifier">Identifier of the object name.</param>
        /// <returns>Name of the object.</returns>
        string IInfrastructureOperations.GetObjectName(string ObjectIdentifier)
        {
            // Gives the empty string when the object is not found or the lookup fails;
            // SetInfrastructureObject puts that value into the move log entry as is.
            string Result = string.Empty;

            InfrastructureObject infObject = ((IInfrastructureOperations)this).GetInfrastructureObject(ObjectIdentifier);
            if (infObject != null)
            {
                Result = infObject.ItemName;
            }

            return Result;
        }

        /// <summary>
        /// Get the type name current culture.
        /// </summary>
        /// <param name="Type">Type of the infrastructure object.</param>
        /// <returns>Name of the object type as string.</returns>
        string IInfrastructureOperations.GetObjectTypeName(ItemTypes Type)
        {
            return ((IInfrastructureOperations)this).GetObjectTypeName(Thread.CurrentThread.CurrentUICulture, Type);
        }
        /// <summary>
        /// Get the type name by a culture.
        /// </summary>
        /// <param name="Current">Current user culture.</param>
        /// <param name="Type">Type of the infrastructure object.</param>
        /// <returns>Name of the object type as string.</returns>
        string IInfrastructureOperations.GetObjectTypeName(CultureInfo Current, ItemTypes Type)
        {
            // The resource key is the enum member's name, so ItemTypes.RootItem is looked up as
            // "RootItem"; a numeric value without a named member is looked up by its digits.
            return _MasterClass.ObjectTypeNames.GetString(Type.ToString(), Current);
        }


        


        /// <summary>
        /// Import an Xml File.
        /// </summary>
        /// <param name="ImportData">Data to import.</param>
        /// <param name="OverwriteObjects">Overwrite existing objects.</param>
        /// <param name="CurrentUser">Import user.</param>
        /// <param name="UniqueObjects">Not overwritten objects.</param>
        /// <param name="AssignedPrinters">Just by overwrite assigned printers of a removed object.</param>
        /// <returns>Import result.</returns>
        bool IInfrastructureOperations.ImportFromXml(XmlDocument ImportData, bool OverwriteObjects, ProgramUser CurrentUser, ref List<InfrastructureObject> UniqueObjects, ref List<PrinterObject> AssignedPrinters)
        {
            _LastError.Clear();
            try
            {
                // The caller's lists are stored in fields so the recursive ImportObject can add to
                // them without passing them down; they are the same list objects, so the additions
                // are visible to the caller.
                _AssignedPrinters = AssignedPrinters;
                _UniqueObjects = UniqueObjects;

                // A missing root element would throw here; the catch below reports that as
                // ErrorOccurred and not as a corrupt file.
                if (ImportData.SelectSingleNode("//Version") == null || ImportData.SelectSingleNode("//Version").InnerText != _MasterClass.ConfigClass.CurrentVersion 
                    || ImportData.DocumentElement.Name != "Infrastructure")
                {
                    // The file is rejected when there is no Version element, when the text of the
                    // first Version element found anywhere in the document differs from
                    // CurrentVersion (compared exactly, case included), or when the root element
                    // is not named Infrastructure.
                    _LastError.Result = FunctionResults.NoValidImportFile;
                    _LastError.ErrorMessage = _MasterClass.CommonStrings.GetString(FunctionResults.NoValidImportFile.ToString());
                    return false;
                }

                if (ImportData.SelectNodes("//Object") == null)
                {
                    _LastError.Result = FunctionResults.NoImportDataFound;
                    _LastError.ErrorMessage = _MasterClass.CommonStrings.GetString(FunctionResults.NoImportDataFound.ToString());
                    return false;
                }
  
                // Everything is loaded once up front and changed in memory while the import walks
                // the XML: new objects are appended to savedInfrastructure, while existing objects
                // and printers are edited in place and flagged through TypeOfChange.
                List<InfrastructureObject> savedInfrastructure = _MasterClass.DataAccess.ExecuteDataOperation.GetAllInfrastructureObjects();
                Dictionary<ItemTypes, InfrastructureObjectType> infTypes = ((IInfrastructureOperations)this).GetInfrastructureObjectTypes();
                List<PrinterObject> printers = _MasterClass.PrinterOperations.GetAllPrinter();

                InfrastructureObject RootObject = new InfrastructureObject();
                RootObject.Identifier = string.Empty;

                // Only Object elements directly under the root are taken here; deeper ones are
                // reached through the Childs/Object recursion in ImportObject. RootObject stands
                // for the top level, so imported top-level objects get an empty ParentIdentifier.
                foreach (XmlNode child in ImportData.DocumentElement.SelectNodes("Object"))
                {
                    ImportObject(child, RootObject, ref savedInfrastructure, OverwriteObjects, infTypes, ref printers, CurrentUser.LogName);
                }


                // Only printers and objects flagged as changed are passed on, printers first; the
                // printer save result is not checked, and the method returns the result of
                // SetInfrastructureObjectList.
                _MasterClass.PrinterOperations.SetPrinterList(printers.Where(ch => ch.TypeOfChange != ChangeTypes.UnChanged).ToList());
                // SetInfrastructureObjectList saves in list order, and ImportObject appends a new
                // object before recursing into its children, so a new parent precedes its new
                // children; this matters because SetInfrastructureObject looks the parent up in
                // storage.
                return ((IInfrastructureOperations)this).SetInfrastructureObjectList(savedInfrastructure.Where(sav => sav.TypeOfChange != ChangeTypes.UnChanged).ToList());
            }
            catch (Exception Ex)
            {
                _LastError.ErrorMessage = Ex.Message;
                _LastError.ErrorStackTrace = Ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(Ex);
            }
            return false;
        }
        /// <summary>
        /// Import child objects of a special InfrastructureObject.
        /// </summary>
        /// <param name="ObjectXML">Xml definition of the object.</param>
        /// <param name="ParentObject">Parent object of the child to Import (maybe a empty).</param>
        /// <param name="ObjectList">Saved object list to modify.</param>
        /// <param name="Overwrite">Overwrite existing objects.</param>
        /// <param name="ObjectTypes">Configuration for the infrastructure objects.</param>
        /// <param name="PrinterList">List of available printers.</param>
        /// <param name="Username">User to save.</param>
        private void ImportObject(XmlNode ObjectXML, InfrastructureObject ParentObject, ref List<InfrastructureObject> ObjectList, bool Overwrite, Dictionary<ItemTypes, InfrastructureObjectType> ObjectTypes, ref List<PrinterObject> PrinterList, string Username)
        {
            InfrastructureObject CurrentInfObject = null;
            // A missing Name, Type or Description element makes SelectSingleNode return null and
            // the InnerText access throw, which aborts the whole import in the catch of
            // ImportFromXml before anything is saved.
            string Name = ObjectXML.SelectSingleNode("Name").InnerText;
            ItemTypes Type;
            if (!Enum.TryParse<ItemTypes>(ObjectXML.SelectSingleNode("Type").InnerText, out Type))
            {
                // A Type that Enum.TryParse cannot read skips this object with its whole subtree;
                // numeric text that parses but has no entry in ObjectTypes throws at the lookup
                // below instead.
                return;
            }

            CurrentInfObject = new InfrastructureObject();
            CurrentInfObject.ItemName = Name;
            CurrentInfObject.TypeOfChange = ChangeTypes.IsNew;
            CurrentInfObject.MyType = Type;

            IEnumerable<InfrastructureObject> SameScope;
            // The uniqueness scope follows the type: a globally unique type is compared against
            // every object in the list, any other type only against objects sharing the parent
            // being imported into. The list includes objects added earlier in this import, so
            // repeated names within one file are matched too.
            if (ObjectTypes[Type].GlobalUniqueName)
            {
                SameScope = ObjectList;
            }
            else
            {
                SameScope = ObjectList.Where(pa => pa.ParentIdentifier == ParentObject.Identifier);
            }

            // A match needs the same type and the same name ignoring case; FirstOrDefault takes
            // the first one in list order.
            InfrastructureObject Unique = SameScope.FirstOrDefault(se => string.Compare(se.ItemName, Name, true) == 0 && se.MyType == Type);

            // A match without an identifier is treated like no match, and the object is imported
            // as new under its own name.
            if (Unique != null && !string.IsNullOrWhiteSpace(Unique.Identifier))
            {
                if (Overwrite)
                {
                    // Overwriting reuses the matched object from the list itself, so later edits
                    // land on it in place. Its current printers are detached first: each keeps its
                    // old parent identifier in Tag, its InfrastructureParent is cleared, and it is
                    // flagged as changed. A printer the XML attaches to this object again is set
                    // back to UnChanged further down, so only real moves are saved.
                    CurrentInfObject = Unique;
                    if (CurrentInfObject.PrinterIDs == null)
                    {
                        CurrentInfObject.PrinterIDs = new List<string>();
                    }
                    foreach (string id in CurrentInfObject.PrinterIDs)
                    {
                        PrinterObject currentPrinter = PrinterList.FirstOrDefault(pri => pri.Identifier == id);
                        if (currentPrinter != null)
                        {                       
                            currentPrinter.Tag = currentPrinter.InfrastructureParent;
                            currentPrinter.InfrastructureParent = string.Empty;
                            currentPrinter.TypeOfChange = ChangeTypes.IsChanged;
                        }
                    }
                    // The reused object keeps its identifier, while its parent, description and
                    // ModifiedBy are replaced below. For a globally unique type the match may sit
                    // under another parent, and assigning ParentIdentifier below then moves it
                    // under the importing parent.
                    CurrentInfObject.TypeOfChange = ChangeTypes.IsChanged;
                }
                else
                {
                    // A type that may not be copied is reported in _UniqueObjects as a copy of the
                    // existing object, and the imported entry is skipped with its whole subtree,
                    // since the recursion below is never reached.
                    if (ObjectTypes[Type].AllowCopy == false)
                    {
                        _UniqueObjects.Add(Unique.Copy());
                        return;
                    }

                    // Looks for a free name by appending a counter in parentheses. Example: with
                    // "Floor" and "Floor(1)" already in scope, "Floor" is taken, then "Floor(1)"
                    // is taken, then "Floor(2)" is free and becomes the name. SameScope is re-read
                    // through ToList on each pass, so objects added earlier in this import count
                    // as well.
                    string check = Name;
                    int Count = 1;
                    while (SameScope.ToList().Exists(se => string.Compare(se.ItemName, check, true) == 0 && se.MyType == Type))
                    {
                        check = Name + "(" + Count.ToString() + ")";
                        Count++;
                    }

                    CurrentInfObject.ItemName = check;
                }
            }

            // Set for both new and reused objects; at the top level the RootObject's empty
            // identifier is used.
            CurrentInfObject.ParentIdentifier = ParentObject.Identifier;
            CurrentInfObject.Description = ObjectXML.SelectSingleNode("Description").InnerText;
            CurrentInfObject.ModifiedBy = Username;

            // Printers are found by UNC path ignoring case, not by identifier, so the import
            // matches printers that exist on the importing side; a path with no matching printer
            // is ignored.
            foreach (XmlNode child in ObjectXML.SelectNodes("PrinterObjects/Printer"))
            {
                PrinterObject currentPrinter = PrinterList.FirstOrDefault(pri => string.Compare(pri.UNCPath, child.SelectSingleNode("UNCPath").InnerText, true) == 0);
                if (currentPrinter != null)
                {
                    // Only a printer that belongs to no object is attached here, taking this
                    // object's identifier as its new parent.
                    if (string.IsNullOrWhiteSpace(currentPrinter.InfrastructureParent))
                    {
                        currentPrinter.InfrastructureParent = CurrentInfObject.Identifier;
                        currentPrinter.TypeOfChange = ChangeTypes.IsChanged;

                        // Tag holds the parent identifier saved when an overwrite detached the
                        // printer; when that is this same object, the detach and reattach cancel
                        // out and the printer is left UnChanged.
                        if (currentPrinter.Tag != null && !string.IsNullOrWhiteSpace(currentPrinter.Tag.ToString()) && string.Compare(currentPrinter.Tag.ToString(), CurrentInfObject.Identifier, true) == 0)
                        {
                            currentPrinter.TypeOfChange = ChangeTypes.UnChanged;
                        }
                    }
                    else if (string.Compare(currentPrinter.InfrastructureParent, CurrentInfObject.Identifier, true) != 0)
                    {
                        // A printer already attached to another object stays there and a copy is
                        // reported through _AssignedPrinters; one already attached to this object
                        // is left untouched.
                        _AssignedPrinters.Add(currentPrinter.Copy());
                    }
                }

            }

            // Only new objects are appended, as copies; reused objects are already in the list and
            // flagged IsChanged, so both pass the changed-only filter in ImportFromXml.
            if (CurrentInfObject.TypeOfChange == ChangeTypes.IsNew)
            {
                ObjectList.Add((InfrastructureObject)CurrentInfObject.Copy());
            }

            // Children are imported with CurrentInfObject as parent, so they take its identifier
            // as ParentIdentifier and as the scope of their name checks.
            foreach (XmlNode child in ObjectXML.SelectNodes("Childs/Object"))
            {
                ImportObject(child, CurrentInfObject, ref ObjectList, Overwrite, ObjectTypes, ref PrinterList, Username);
            }
        }


        /// <summary>
        /// Check if an infrastructure name already exists, the result applies for the level of the parent.
        /// If Global unique name is Set is only the object type relevant.
        /// </summary>
        /// <param name="Identifier">Identifier of the object.</param>
        /// <param name="Type">Type of the object.</param>
        /// <param name="Name">Proposed new name.</param>
        /// <returns>True when the name already exists and not the current object name. False when it is allowed.</returns>
        bool IInfrastructureOperations.NameExists(string Identifier, ItemTypes Type, string Name)
        {
            // Passes an empty parent identifier; which objects that scope covers is decided by the
            // data layer's lookup.
            return ((IInfrastructureOperations)this).NameExists(Identifier, Type, Name, string.Empty);
        }
        /// <summary>
        /// Check if an infrastructure name already exists, the result applies for the level of the parent.
        /// </summary>
        /// <param name="Identifier">Identifier of the object.</param>
        /// <param name="Type">Type of the object.</param>
        /// <param name="Name">Proposed new name.</param>
        /// <param name="ParentIdentifier">Identifier of the parent object.</param>
        /// <returns>True when the name already exists and not the current object name. False when it is allowed.</returns>
        bool IInfrastructureOperations.NameExists(string Identifier, ItemTypes Type, string Name, string ParentIdentifier)
        {
            bool Result = false;
            _LastError.Clear();
            try
            {
                // The data layer looks up the identifier of an object with this name, type and
                // parent; a blank answer means the name is free.
                string FoundIdentifier = ((IInfrastructureOperations)this).GetInfrastructureObjectIdentifierByName(Name, Type, ParentIdentifier);
                if (string.IsNullOrWhiteSpace(FoundIdentifier))
                {
                    return false;
                }
                // The name counts as taken only when it belongs to a different object; identifiers
                // are compared case-sensitively. Example: renaming object X to "Lab" when the
                // lookup returns X's own identifier yields false, while any other identifier
                // yields true. After an exception the result is false and _LastError.Result is
                // ErrorOccurred.
                if (string.Compare(Identifier, FoundIdentifier) != 0)
                {
                    Result = true;
                }
            }
            catch (Exception Ex)
            {
                _LastError.ErrorMessage = Ex.Message;
                _LastError.ErrorStackTrace = Ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(Ex);
            }

            return Result;
        }

        /// <summary>
        /// Save an InfrastructureObject.
        /// </summary>
        /// <param name="InfrastructureObject">Object to save or delete.</param>
        /// <returns>Result of the save operation.</returns>
        bool IInfrastructureOperations.SetInfrastructureObject(InfrastructureObject InfrastructureObject)
        {
            // Checks run in a fixed order, and the first failing one ends the method with false:
            // saved version exists (for anything not new), IsValid, name unused in its scope, and
            // the parent type allows this type. Only then is the object saved and the change
            // logged; whenever the result is false, the finally block also writes an error log
            // entry.
            bool Result = false;
            _LastError.Clear();
            try
            {
                try
                {
                    if (InfrastructureObject.TypeOfChange != ChangeTypes.IsNew)
                    {
                        //Fill Empty Properties in Object and Saved Object
                        InfrastructureObject SavedObject = ((IInfrastructureOperations)this).GetInfrastructureObject(InfrastructureObject.Identifier);
                        if (SavedObject == null)
                        {
                            _LastError.Result = FunctionResults.ObjectNotFound;
                            _LastError.ErrorMessage = _MasterClass.CommonStrings.GetString(FunctionResults.ObjectNotFound.ToString());
                            return false;
                        }
                        InfrastructureObject.FillEmptyProperties(SavedObject);
                    }

                    //Check saving conditions
                    if (!InfrastructureObject.IsValid())
                    {
                        _LastError.Result = FunctionResults.ObjectNotValid;
                        _LastError.ErrorMessage = string.Format(_MasterClass.CommonStrings.GetString(FunctionResults.ObjectNotValid.ToString()), _MasterClass.ObjectTypeNames.GetString(ItemTypes.CommonInfrastructureObject.ToString()));
                        return false;
                    }
                    // GetInfrastructureObjectType gives null after a lookup failure, and reading
                    // GlobalUniqueName from it then throws into the catch below. The name scope is
                    // the new parent when the object is being moved, otherwise its current parent,
                    // and the empty identifier for a globally unique type.
                    InfrastructureObjectType tempObjectType = ((IInfrastructureOperations)this).GetInfrastructureObjectType(InfrastructureObject.MyType);
                    string NameProofParentIdentifier = InfrastructureObject.ParentIdentifier;
                    if (!string.IsNullOrWhiteSpace(InfrastructureObject.NewParentIdentifier))
                    {
                        NameProofParentIdentifier = InfrastructureObject.NewParentIdentifier;
                    }
                    if (tempObjectType.GlobalUniqueName)
                    {
                        NameProofParentIdentifier = string.Empty;
                    }
                    // The object's own identifier is passed, so keeping its current name is not a
                    // conflict.
                    if (((IInfrastructureOperations)this).NameExists(InfrastructureObject.Identifier, InfrastructureObject.MyType, InfrastructureObject.ItemName, NameProofParentIdentifier))
                    {
                        _LastError.Result = FunctionResults.ObjectNameExists;
                        _LastError.ErrorMessage = string.Format(_MasterClass.CommonStrings.GetString(FunctionResults.ObjectNameExists.ToString()), InfrastructureObject.ItemName);
                        return false;
                    }
                    // Starts as NotSet, which is kept when the stored parent cannot be found.
                    ItemTypes ParentType = ItemTypes.NotSet;
                    // An object without a parent is checked as if it were a child of RootItem. This
                    // means only types that the configuration allows under RootItem can sit at the
                    // top level.
                    if (string.IsNullOrWhiteSpace(InfrastructureObject.ParentIdentifier))
                    {
                        ParentType = ItemTypes.RootItem;
                    }
                    else
                    {
                        InfrastructureObject Parent = _MasterClass.DataAccess.ExecuteDataOperation.GetInfrastructureObject(InfrastructureObject.ParentIdentifier);
                        // A parent identifier that is not in storage is cleared on the object
                        // itself while ParentType stays NotSet, so the type check below passes
                        // only if the configuration lists children under NotSet. A new child saved
                        // before its new parent loses its parent this way.
                        if (Parent == null)
                        {
                            InfrastructureObject.ParentIdentifier = string.Empty;
                        }
                        else
                        {
                            ParentType = Parent.MyType;
                        }
                    }
                    if (!string.IsNullOrWhiteSpace(InfrastructureObject.NewParentIdentifier))
                    {
                        // A move to the object's current parent is rejected; the comparison is
                        // case-sensitive, so identifiers differing only in case count as
                        // different.
                        if (string.Compare(InfrastructureObject.ParentIdentifier, InfrastructureObject.NewParentIdentifier) == 0)
                        {
                            _LastError.Result = FunctionResults.TargetObjectIsSourceObject;
                            _LastError.ErrorMessage = _MasterClass.CommonStrings.GetString(FunctionResults.TargetObjectIsSourceObject.ToString());
                            return false;
                        }


                        // The move target has to exist in storage, and its type, not the old
                        // parent's, decides whether the object may be placed there.
                        InfrastructureObject Parent = _MasterClass.DataAccess.ExecuteDataOperation.GetInfrastructureObject(InfrastructureObject.NewParentIdentifier);
                        if (Parent == null)
                        {
                            _LastError.Result = FunctionResults.ParentObjectNotFound;
                            _LastError.ErrorMessage = _MasterClass.CommonStrings.GetString(FunctionResults.ParentObjectNotFound.ToString());
                            return false;
                        }
                        ParentType = Parent.MyType;
                    }

                    

                    if (!((IInfrastructureOperations)this).ChildTypeAllowed(ParentType, InfrastructureObject.MyType))
                    {
                        _LastError.Result = FunctionResults.ObjectTypeNotAllowedBelowType;
                        // The message shows both types as integer values, child type first and
                        // parent type second.
                        _LastError.ErrorMessage = string.Format(_MasterClass.CommonStrings.GetString(FunctionResults.ObjectTypeNotAllowedBelowType.ToString()), ((int)InfrastructureObject.MyType).ToString("d"), ((int)ParentType).ToString("d"));
                        return false;
                    }





                    // The change log entry is written only after a successful save; when the data
                    // layer returns false, Result stays false and the finally block logs
                    // _LastError as it stands, which no check has filled on that path.
                    if (_MasterClass.DataAccess.ExecuteDataOperation.SaveInfrastructureObject(InfrastructureObject))
                    {
                        // GetChangeType decides which kind of log entry is written; any state not
                        // listed below is logged as a change.
                        ChangeTypes changeType = InfrastructureObject.GetChangeType();
                        ChangeLogKeys changedKey;
                        string[] data;
                        switch (changeType)
                        {
                            case ChangeTypes.IsNew:
                                changedKey = ChangeLogKeys.CreateInfrastructureObject;
                                data = new string[] { InfrastructureObject.ItemName };
                                break;

                            case ChangeTypes.IsRenamed:
                                changedKey = ChangeLogKeys.RenameInfrastructureObject;
                                // A rename is logged with SavedName first and ItemName second.
                                data = new string[] { InfrastructureObject.SavedName, InfrastructureObject.ItemName };
                                break;

                            case ChangeTypes.IsMoved:
                                changedKey = ChangeLogKeys.MoveInfrastructureObject;
                                // The entry holds the names of the old and the new parent, looked
                                // up after the save; GetObjectName gives an empty string for an
                                // identifier it cannot resolve, and these lookups clear
                                // _LastError.
                                string OldParent = ((IInfrastructureOperations)this).GetObjectName(InfrastructureObject.ParentIdentifier);
                                string NewParent = ((IInfrastructureOperations)this).GetObjectName(InfrastructureObject.NewParentIdentifier);
                                data = new string[] { OldParent, NewParent };
                                break;
                            default:
                                changedKey = ChangeLogKeys.ChangeInfrastructureObject;
                                data = new string[] { InfrastructureObject.ItemName };
                                break;
                        }
                        LogEntry LogEntry = new LogEntry();
                        LogEntry.InitChangeLog(changedKey, data);
                        // LoggedBy is taken from ModifiedBy without a blank check, unlike the
                        // delete path.
                        LogEntry.LoggedBy = InfrastructureObject.ModifiedBy;
                        _MasterClass.DataAccess.ExecuteDataOperation.SaveLogEntry(LogEntry);

                        Result = true;
                    }


                }
                catch (Exception Ex)
                {
                    _LastError.ErrorMessage = Ex.Message;
                    _LastError.ErrorStackTrace = Ex.StackTrace;
                    _LastError.Result = FunctionResults.ErrorOccurred;
                    _MasterClass.WriteErrorLog(Ex);
                }
            }
            finally
            {
                // The finally block also runs after each early return, so every rejected check
                // produces an error log entry with the message set in _LastError, and a caught
                // exception produces one with its stack trace. A failure while saving this entry
                // is swallowed so it cannot replace the result.
                if (!Result)
                {
                    LogEntry LogEntry = new LogEntry();
                    LogEntry.InitErrorLog(_LastError.ErrorMessage, _LastError.ErrorStackTrace);
                    try
                    {
                        _MasterClass.DataAccess.ExecuteDataOperation.SaveLogEntry(LogEntry);
                    }
                    catch (Exception)
                    {}
                }
            }
            
            return Result;
        }
        /// <summary>
        /// Save a list of InfrastructureObject.
        /// </summary>
        /// <param name="InfrastructureObjects">List of objects to save or delete.</param>
        /// <returns>Result of the save operation.</returns>
        bool IInfrastructureOperations.SetInfrastructureObjectList(List<InfrastructureObject> InfrastructureObjects)
        {
            bool Result = false;
            _LastError.Clear();
            try
            {
                // A null list gives false; an empty list gives true.
                if (InfrastructureObjects == null)
                {
                    return Result;
                }
                // Items are handled in list order and each call's result is ignored, so the method
                // returns true once the loop completes even if some saves or deletes failed;
                // _LastError then reflects only the last item that was saved or deleted.
                foreach (InfrastructureObject infra in InfrastructureObjects)
                {
                    switch (infra.TypeOfChange)
                    {
                        case ChangeTypes.UnChanged:
                            break;

                        // IsDeleted goes to the single-object delete, which does not remove
                        // children.
                        case ChangeTypes.IsDeleted:
                            ((IInfrastructureOperations)this).DeleteInfrastructureObject(infra);
                            break;

                        // Every other state, including IsNew, IsChanged, IsRenamed and IsMoved,
                        // goes through the full checks in SetInfrastructureObject.
                        default:
                            ((IInfrastructureOperations)this).SetInfrastructureObject(infra);
                            break;
                    }
                }
                Result = true;
            }
            catch (Exception Ex)
            {
                _LastError.ErrorMessage = Ex.Message;
                _LastError.ErrorStackTrace = Ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(Ex);
            }
            return Result;
        }

        /// <summary>
        /// Save the system configuration for the infrastructure objects.
        /// </summary>
        /// <param name="Items">Configuration to save.</param>
        /// <returns>Determines object save was successfull.</returns>
        bool IInfrastructureOperations.SetInfrastructureObjectsConfiguration(Dictionary<ItemTypes, InfrastructureObjectType> Items)
        {
            bool Result = false;
            _LastError.Clear();
            try
            {
                // A null configuration gives false without reaching the data layer; otherwise the
                // data layer's result is returned as is.
                if (Items == null)
                {
                    return false;
                }
                return _MasterClass.DataAccess.ExecuteDataOperation.SaveInfrastructureObjectConfiguration(Items);
            }
            catch (Exception Ex)
            {
                _LastError.ErrorMessage = Ex.Message;
                _LastError.ErrorStackTrace = Ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(Ex);
            }
            return Result;
        }

        /// <summary>
        /// Save the structure with modifications as a list of InfrastructureObjects.
        /// </summary>
        /// <param name="InfrastructureObjectList">List of infrastructure objects to save.</param>
        /// <returns>Result for save function.</returns>
        bool IInfrastructureOperations.SaveCompleteInfrastructureTree(List<InfrastructureObject> InfrastructureObjectList)
        {
            bool Result = false;
            _LastError.Clear();
            try
            {
                // The whole list goes to the data layer in one call; none of the checks or change
                // log entries of SetInfrastructureObject are applied by this class on this path.
                return _MasterClass.DataAccess.ExecuteDataOperation.SaveInfrastructureTree(InfrastructureObjectList);
            }
            catch (Exception Ex)
            {
                _LastError.ErrorMessage = Ex.Message;
                _LastError.ErrorStackTrace = Ex.StackTrace;
                _LastError.Result = FunctionResults.ErrorOccurred;
                _MasterClass.WriteErrorLog(Ex);
            }
            return Result;
        }
        #endregion
    }
}
