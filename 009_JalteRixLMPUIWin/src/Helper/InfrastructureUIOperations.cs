/*
 * Keeps an in-memory hierarchy of infrastructure objects and mirrors it into two tree views, a
 * user view and an admin view, plus a trash node that collects removed printers. Prepare4Load
 * creates the root and trash nodes and the base images. BuildInfrastructure then clears the flat
 * _infObjects registry and walks the hierarchy through LoadInfrastructureChilds, which registers
 * every object and builds filtered user and admin nodes. CompleteLoad copies the prepared nodes
 * into a tree control. The admin operations (edit, delete, printer assignment, drag and drop) turn
 * the selected node's Name or Tag into an identifier by cutting off a three-character type prefix,
 * change the shared objects and set TypeOfChange, which GetChangedObjects later reports. The
 * registry is only filled by a build, so every lookup depends on a build having run first.
 */
using JalteRix.LMP.Classes;
using JalteRix.LMP.Common;
using JalteRix.LMP.UI.Win.Forms;
using JalteRix.LMP.UI.Win.UIClasses;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Windows.Forms;

namespace JalteRix.LMP.UI.Win.Helper
{
  /// <summary>
  /// One instance holds the registry, the top-level objects, the type configuration, the search
  /// strings and the printer filters across tree rebuilds. The builder and the later UI event
  /// handlers must therefore run on the same instance.
  /// </summary>
  internal class InfrastructureUIOperations
  {
    /// <summary>
    /// Flat registry of every object reached by the last build, deleted ones included, keyed by
    /// Identifier. Node lookups use its indexer, which throws KeyNotFoundException for an unknown
    /// key; the surrounding catch blocks log that.
    /// </summary>
    Dictionary<string, InfrastructureObject> _infObjects = new Dictionary<string, InfrastructureObject>();
    /// <summary>
    /// Type configuration keyed by ItemTypes. Only the four-argument BuildInfrastructure loads it.
    /// Drag and drop and IsChildObjectPossible read it to learn which child types a type accepts
    /// and whether it can hold printers.
    /// </summary>
    Dictionary<ItemTypes, InfrastructureObjectType> _objConf;
    /// <summary>
    /// Compared case-insensitively as a substring of printer names and descriptions and of node
    /// texts and tooltips in the user view. AdminSearchString plays the same role for the admin
    /// view.
    /// </summary>
    internal string UserSearchString = string.Empty;
    internal string AdminSearchString = string.Empty;
    /// <summary>
    /// Top-level objects, those without a parent. BuildInfrastructure creates a new dictionary from
    /// the caller's one, so keys added or removed here leave the caller's dictionary alone, while
    /// the object instances themselves are shared.
    /// </summary>
    Dictionary<string, InfrastructureObject> _LoadedObjects;
    /// <summary>
    /// Node name of the object last created or edited, in the form prefix plus identifier.
    /// EditInfObject sets it and SelectEditedInfrastructureObject uses it once during an admin
    /// CompleteLoad, then clears it.
    /// </summary>
    string _LastEdit;
    Dictionary<string, PrinterObject> _PrinterList;


    #region Dictionaries

    /// <summary>
    /// Printer source that GetInfObjectPrintersCount passes to GetInfObjectPrinters. It stays null
    /// until something assigns it.
    /// </summary>
    internal Dictionary<string, PrinterObject> AvailablePrinter
    {
      get { return _PrinterList; }
      set { _PrinterList = value; }
    }

    /// <summary>
    /// Null until the four-argument BuildInfrastructure has run. EditInfObject and DragDrop add and
    /// remove top-level entries through this property.
    /// </summary>
    internal Dictionary<string, InfrastructureObject> LoadedObjects
    {
      get { return _LoadedObjects; }
    }

    /// <summary>
    /// Filter for printers in the user view, used by GetInfObjectPrinters, GetAllPrinters and
    /// LoadInfrastructureChilds. The property is write-only, so callers can replace the filter but
    /// not read it back.
    /// </summary>
    PrinterFilter _UPrinterFilter = new PrinterFilter();
    internal PrinterFilter UserPrinterFilterObject
    {
      set { _UPrinterFilter = value; }
    }

    /// <summary>
    /// Admin-view counterpart of _UPrinterFilter, applied wherever the admin view or UserView ==
    /// false is requested.
    /// </summary>
    PrinterFilter _APrinterFilter = new PrinterFilter();
    internal PrinterFilter AdminPrinterFilterObject
    {
      set { _APrinterFilter = value; }
    }

    #endregion Dictionaries


    #region Printer

    /// <summary>
    /// Attaches the given printers to the object selected in the admin tree. A printer is taken
    /// only if its InfrastructureParent is blank; printers that already have a parent are skipped
    /// without notice. Returns false for a null list, a root, trash or printer selection, a type
    /// that cannot hold printers (after an information box) or an exception. Otherwise it returns
    /// true, even when no printer was added.
    /// </summary>
    internal bool AssignPrinters(List<PrinterObject> Printers, ResourceManager UIResources, ResourceManager CommonResources)
    {
      bool retValue = false;
      try
      {
        // The selection must be the infrastructure node itself. A printer node does not resolve to
        // its parent here, unlike in DeleteInfObject and RemovePrinters.
        if (Printers == null || IsTrashNode() || IsPrinterObjectNode() || IsRootNode()) return retValue;
        // Node names are prefix plus identifier: a node named "IOµ42" gives the registry key "42".
        InfrastructureObject tmpObject = _infObjects[StaticFunctions.UI2API.MainFormInstance.AdminInfrastructureControl.SelectedNode.Name.Substring(Constants.TYPE_PREFIX_LENGTH)];
        if (tmpObject == null) return retValue;
        if (tmpObject.PrinterIDs == null) tmpObject.PrinterIDs = new List<string>();
        InfrastructureObjectType tmpType = StaticFunctions.Access2API.InfrastructureOperations.GetInfrastructureObjectType(tmpObject.MyType);
        // A type the API does not know and a type configured without printer capacity are both
        // refused, and the type name is shown localised from CommonResources.
        if (tmpType == null || !tmpType.CanContainPrinters)
        {
          System.Windows.Forms.MessageBox.Show(string.Format(UIResources.GetString("MessageObjectCantContainPrinters"), CommonResources.GetString(((ItemTypes)(tmpObject.MyType)).ToString())),
            UIResources.GetString("MessageboxInfo"), MessageBoxButtons.OK, MessageBoxIcon.Information);
          return retValue;
        }
        foreach (PrinterObject item in Printers)
        {
          // Only unassigned printers are added. RemovePrinters clears InfrastructureParent, which
          // makes a printer eligible here again.
          if (string.IsNullOrWhiteSpace(item.InfrastructureParent))
          {
            tmpObject.PrinterIDs.Add(item.Identifier);
            // An object that is still IsNew keeps that mark, so an unsaved object is not
            // downgraded to IsChanged.
            if (tmpObject.TypeOfChange != ChangeTypes.IsNew)
              tmpObject.TypeOfChange = ChangeTypes.IsChanged;
            // The shared record in DataAccess.PrinterObjects is updated, looked up by identifier,
            // not the passed item. A missing key throws, the catch logs it, and printers handled
            // before it in the loop stay assigned.
            StaticFunctions.DataAccess.PrinterObjects[item.Identifier].InfrastructureParent = tmpObject.Identifier;
            StaticFunctions.DataAccess.PrinterObjects[item.Identifier].TypeOfChange = ChangeTypes.IsChanged;
            // The UI is told once per newly assigned printer, with a null sender.
            StaticFunctions.UI2API.DisplayPrinterPropertiesChanged(null, new PrinterObjectChangedEventArgs(item.Identifier));
          }
        }
        retValue = true;
      }
      catch (Exception ex)
      {
        StaticFunctions.LogError(ex);
      }
      return retValue;
    }

    /// <summary>
    /// For no selection, root, trash or a printer node, GetTypeOfSelectedObject returns a newly
    /// constructed type, so the answer is that default's CanContainPrinters.
    /// </summary>
    internal bool CanSelectedObjectContainsPrinter()
    {
      return GetTypeOfSelectedObject().CanContainPrinters;
    }

    #endregion Printer

    #region Special Methods
    /// <summary>
    /// Recursives method to find a assigned computer -> no deleting possible
    /// </summary>
    bool CheckComputerAssigned(InfrastructureObject InfObject)
    {
      // Depth-first search. It first looks for a computer whose ParentIdentifier equals this
      // object's identifier and has a non-blank Identifier, then repeats the test for each child,
      // and stops at the first hit. A missing computer table or a null object gives false.
      if (StaticFunctions.DataAccess.Computers == null) return false;
      if (InfObject == null) return false;
      try
      {
        // FirstOrDefault scans all computers for each visited object, so the cost grows with the
        // number of computers times the size of the subtree.
        Computer Comp = StaticFunctions.DataAccess.Computers.Values.FirstOrDefault(com => com.ParentIdentifier == InfObject.Identifier);
        if (Comp != null && !string.IsNullOrWhiteSpace(Comp.Identifier)) return true;
        if (InfObject.Childs != null)
        {
          foreach (InfrastructureObject item in InfObject.Childs)
          {
            if (CheckComputerAssigned(item)) return true;
          }
        }

      }
      catch (Exception ex)
      {
        StaticFunctions.LogError(ex);
      }
      return false;
    }

    /// <summary>
    /// Finds the root node by its Name in each tree, searching all levels, and renames only the
    /// first match. A tree without a root node is skipped.
    /// </summary>
    internal void NewRootname(string NewName)
    {
      TreeNode[] tmpArrayNodes = StaticFunctions.UI2API.MainFormInstance.UserInfrastructureControl.TreeViewNodes.Find(Constants.ROOT_ID, true);
      if (tmpArrayNodes != null && tmpArrayNodes.Length > 0)
      {
        tmpArrayNodes[0].Text = NewName;
      }
      tmpArrayNodes = StaticFunctions.UI2API.MainFormInstance.AdminInfrastructureControl.TreeViewNodes.Find(Constants.ROOT_ID, true);
      if (tmpArrayNodes != null && tmpArrayNodes.Length > 0)
      {
        tmpArrayNodes[0].Text = NewName;
      }
    }

    /// <summary>
    /// Re-localises only the trash node's text in both trees. Other node texts, such as localised
    /// country names, change only on the next rebuild.
    /// </summary>
    internal void UILanguageChanged(ResourceManager CommonResources)
    {
      TreeNode[] tmpArrayNodes = StaticFunctions.UI2API.MainFormInstance.UserInfrastructureControl.TreeViewNodes.Find(Constants.TRASH_ID, true);
      if (tmpArrayNodes != null && tmpArrayNodes.Length > 0)
      {
        tmpArrayNodes[0].Text = CommonResources.GetString("DeletedPrinter");
      }
      tmpArrayNodes = StaticFunctions.UI2API.MainFormInstance.AdminInfrastructureControl.TreeViewNodes.Find(Constants.TRASH_ID, true);
      if (tmpArrayNodes != null && tmpArrayNodes.Length > 0)
      {
        tmpArrayNodes[0].Text = CommonResources.GetString("DeletedPrinter");
      }
    }
    #endregion Special Methods

    #region Node Handling

    /// <summary>
    /// Asks for confirmation, then marks the selected object and its whole subtree IsDeleted. A
    /// selected printer node stands for its parent object. Nothing is removed from collections; the
    /// next build hides deleted objects. Returns true only after the user answers Yes.
    /// </summary>
    internal bool DeleteInfObject(ResourceManager UIResources, ResourceManager CommonResources)
    {
      bool retValue = false;
      try
      {
        // The root and the trash node can never be deleted.
        if (IsTrashNode() || IsRootNode()) return retValue;
        string SelectedNodeID = StaticFunctions.UI2API.MainFormInstance.AdminInfrastructureControl.SelectedNode.Name;
        string SelectedNodeText = StaticFunctions.UI2API.MainFormInstance.AdminInfrastructureControl.SelectedNode.Text;
        if (IsPrinterObjectNode())
        {
          SelectedNodeID = StaticFunctions.UI2API.MainFormInstance.AdminInfrastructureControl.SelectedNode.Parent.Name;
          SelectedNodeText = StaticFunctions.UI2API.MainFormInstance.AdminInfrastructureControl.SelectedNode.Parent.Text;
        }
        InfrastructureObject dObject = _infObjects[SelectedNodeID.Substring(Constants.TYPE_PREFIX_LENGTH)];
        if (dObject == null) return retValue;
        string strMessage = "MessageQuestionDelete";
        // The question changes wording when the object has children, because they are deleted
        // along with it.
        if (dObject.Childs != null && dObject.Childs.Count > 0) strMessage = "MessageQuestionDeleteWithChilds";
        string CompAssigned = string.Empty;
        // An assigned computer anywhere in the subtree only adds a warning to the question. The
        // delete can still go ahead on Yes.
        if (CheckComputerAssigned(dObject)) CompAssigned = string.Format(UIResources.GetString("MessageDeleteInfrastructureObjectWithComputer"), System.Environment.NewLine);
        if (System.Windows.Forms.MessageBox.Show(string.Format(UIResources.GetString(strMessage), CommonResources.GetString(((ItemTypes)(dObject.MyType)).ToString()), SelectedNodeText) + CompAssigned,
                    UIResources.GetString("MessageboxQuestion"),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return retValue;
        MarkAsDeleted(dObject);
        // The selection moves to the parent node. The node of the deleted object stays in the tree
        // until the next rebuild.
        StaticFunctions.UI2API.MainFormInstance.AdminInfrastructureControl.SelectedNode = StaticFunctions.UI2API.MainFormInstance.AdminInfrastructureControl.SelectedNode.Parent;
        retValue = true;
      }
      catch (Exception ex)
      {
        StaticFunctions.LogError(ex);
      }
      return retValue;
    }

    /// <summary>
    /// Detaches the given printers from the selected object, or from its parent when a printer node
    /// is selected, after an OK/Cancel warning. The plural text is used only for more than one
    /// printer, so an empty list still asks, with the singular text. Cancel returns false.
    /// </summary>
    internal bool RemovePrinters(List<PrinterObject> Printers, ResourceManager UIResources)
    {
      bool retValue = false;
      try
      {
        if (Printers == null) return retValue;
        string MessageID = "MessageDeletePrinterFromInfrastructure";
        if (Printers.Count > 1) MessageID = "MessageDeletePrinterFromInfrastructurePlural";

        if (System.Windows.Forms.MessageBox.Show(string.Format(UIResources.GetString(MessageID), System.Environment.NewLine), UIResources.GetString("MessageboxWarning"), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel) return false;

        InfrastructureObject tmpObject;
        // With a printer node selected, the selection moves up to the owning object before
        // anything changes.
        if (IsPrinterObjectNode())
        {
          tmpObject = _infObjects[StaticFunctions.UI2API.MainFormInstance.AdminInfrastructureControl.SelectedNode.Parent.Name.Substring(Constants.TYPE_PREFIX_LENGTH)];
          StaticFunctions.UI2API.MainFormInstance.AdminInfrastructureControl.SelectedNode = StaticFunctions.UI2API.MainFormInstance.AdminInfrastructureControl.SelectedNode.Parent;
        }
        else
        {
          tmpObject = _infObjects[StaticFunctions.UI2API.MainFormInstance.AdminInfrastructureControl.SelectedNode.Name.Substring(Constants.TYPE_PREFIX_LENGTH)];
        }
        if (tmpObject == null) return retValue;
        if (tmpObject.PrinterIDs == null) tmpObject.PrinterIDs = new List<string>();
        foreach (PrinterObject item in Printers)
        {
          // List.Remove returns false when the identifier is not listed. The object is still
          // marked changed and the printer's parent is still cleared.
          tmpObject.PrinterIDs.Remove(item.Identifier);
          if (tmpObject.TypeOfChange != ChangeTypes.IsNew)
            tmpObject.TypeOfChange = ChangeTypes.IsChanged;
          // A printer with a blank parent is treated as unassigned by AssignPrinters and by the
          // printer part of DragDrop.
          StaticFunctions.DataAccess.PrinterObjects[item.Identifier].InfrastructureParent = string.Empty;
          StaticFunctions.DataAccess.PrinterObjects[item.Identifier].TypeOfChange = ChangeTypes.IsChanged;
        }
        retValue = true;
      }
      catch (Exception ex)
      {
        StaticFunctions.LogError(ex);
      }
      return retValue;
    }

    /// <summary>
    /// Recursive. Sets IsDeleted and ModifiedBy on the object and on every descendant, and also
    /// sets IsDeleted on the registry entry that has the same identifier, which matters when that
    /// entry is a separate instance. A null object or null Childs ends that branch.
    /// </summary>
    void MarkAsDeleted(InfrastructureObject DeletedObject)
    {
      if (DeletedObject == null) return;
      DeletedObject.TypeOfChange = ChangeTypes.IsDeleted;
      DeletedObject.ModifiedBy = StaticFunctions.CurrentUser.LogName;
      if (_infObjects.ContainsKey(DeletedObject.Identifier)) _infObjects[DeletedObject.Identifier].TypeOfChange = ChangeTypes.IsDeleted;

      if (DeletedObject.Childs != null)
      {
        foreach (InfrastructureObject item in DeletedObject.Childs)
        {
          MarkAsDeleted(item);
        }
      }
    }

    /// <summary>
    /// With NewObject it creates a child of the selected object, or a top-level object when the
    /// root or nothing resolvable is selected. Without it, it edits the selected object, and the
    /// selected node's parent decides which siblings the name is checked against. The dialog
    /// repeats until the name is free or the user cancels. The result is then registered and
    /// recorded in _LastEdit.
    /// </summary>
    internal bool EditInfObject(bool NewObject, ResourceManager UIResources)
    {
      bool retValue = false;
      try
      {
        #region check selections
        // The trash node is never a valid context. The root is valid only for creating a top-level
        // object.
        if (IsTrashNode()) return retValue;
        bool isRoot = IsRootNode();
        if (!NewObject)
        {
          if (isRoot) return false;
        }
        #endregion

        //first, find the "selected" infrastructureobject, that will be the parent object for the current edited object (only, if the new object is a building, country or something else)
        TreeNode ParentNode = StaticFunctions.UI2API.MainFormInstance.AdminInfrastructureControl.SelectedNode;
        // A selected printer node is replaced by its owning object node.
        if (IsPrinterObjectNode(ParentNode)) ParentNode = StaticFunctions.UI2API.MainFormInstance.AdminInfrastructureControl.SelectedNode.Parent;
        InfrastructureObject selObject = null;
        InfrastructureObject currObject = null;
        // When the root is selected, the block is skipped and selObject stays null, so the
        // pseudo-root below takes its place.
        if (ParentNode != null && !isRoot)
        {
          string parentID = ParentNode.Name.Substring(Constants.TYPE_PREFIX_LENGTH);
          if (!NewObject)
          {
            // When editing, the selected object is the one edited and the search moves to its
            // parent node. For a top-level object that is the root: "RTµ0" minus three characters
            // gives "0".
            currObject = _infObjects[parentID];
            parentID = ParentNode.Parent.Name.Substring(Constants.TYPE_PREFIX_LENGTH);
          }
          List<InfrastructureObject> tmpObject = _infObjects.Values.Where(pa => pa.Identifier == parentID).ToList();
          // If no object has that identifier, an object whose ItemName equals the text is accepted
          // as the parent.
          if (tmpObject == null || tmpObject.Count == 0) tmpObject = _infObjects.Values.Where(pa => pa.ItemName == parentID).ToList();
          if (tmpObject != null && tmpObject.Count > 0) selObject = tmpObject[0];
        }
        if (selObject == null)
        {
          selObject = new InfrastructureObject() { Identifier = "0", MyType = ItemTypes.RootItem };
        }


        using (InfrastructureObjectEdit Eform = new InfrastructureObjectEdit())
        {
          #region Configure country selector
          // Countries already present in the registry, whose ItemName parses as a Countries value,
          // are handed to the form. Names that do not parse are ignored.
          foreach (InfrastructureObject item in _infObjects.Values.Where(typ => typ.MyType == ItemTypes.Country))
          {
            Countries tmpCountry;
            if (System.Enum.TryParse<Countries>(item.ItemName, out tmpCountry)) Eform.UsedCountries.Add(tmpCountry);
          }
          #endregion


          if (NewObject)
          {
            //init with empty name
            Eform.Initialize(StaticFunctions.Access2API.Resources.WinUIStrings, StaticFunctions.Access2API.Resources.Countries);
          }
          else
          {
            //init with name of edited object
            Countries tmpCountry;
            // When a country is edited, its own value is added to UsedCountries before the form is
            // initialised with the object.
            if (currObject.MyType == ItemTypes.Country && System.Enum.TryParse<Countries>(currObject.ItemName, out tmpCountry)) Eform.UsedCountries.Add(tmpCountry);
            Eform.Initialize(currObject, StaticFunctions.Access2API.Resources.WinUIStrings, StaticFunctions.Access2API.Resources.Countries);
          }
          // If the form accepts no child type for the parent's type under the detailed
          // configuration, the method returns false without showing the dialog.
          if (!Eform.SetAvailableObjectTypes(selObject.MyType, StaticFunctions.Access2API.InfrastructureOperations.GetInfrastructureObjectsConfigurationDetailed())) return false;

          bool NameIsOKayed = false;
          List<InfrastructureObject> CompareList = new List<InfrastructureObject>();
          // Each rejected name has already shown its message inside IsAvailable; the dialog then
          // reopens with the name field selected.
          while (!NameIsOKayed)
          {
            #region ask for content

            Eform.SelectName();
            if (Eform.ShowDialog() == DialogResult.Cancel) return false;
            currObject = Eform.GetObject;
            #endregion ask for content

            #region check name

            // Siblings of a top-level object come from LoadedObjects. Otherwise they are the
            // parent's live Childs list, so the replacement loop below writes into the parent
            // object itself.
            if (selObject.MyType == ItemTypes.RootItem)
            {
              CompareList = LoadedObjects.Values.ToList();
            }
            else
            {
              CompareList = _infObjects[selObject.Identifier].Childs;
            }
            // The returned object's Identifier lets IsAvailable skip the object being edited. When
            // editing, a copy of the old entry still sits in CompareList under the same Identifier
            // and so does not collide.
            if (IsAvailable(currObject, CompareList, UIResources)) NameIsOKayed = true;
            #endregion

          }

          // Stamped on new and edited objects alike.
          currObject.ModifiedBy = StaticFunctions.CurrentUser.LogName;
          if (!NewObject)
          {
            #region Update existing object
            // Replaces the edited instance among its siblings (a top-level object's stand in
            // LoadedObjects), because the dialog returns a new object.
            for (int i = 0; i < CompareList.Count; i++)
            {
              // Identifiers are compared exactly here, while IsAvailable compares them ignoring
              // case.
              if (CompareList[i].Identifier == currObject.Identifier)
              {
                CompareList[i] = currObject;
                break;
              }
            }
            // The registry has to point at the new instance, or later lookups by identifier would
            // return the old one.
            _infObjects[currObject.Identifier] = currObject;
            // The indexer replaces the entry even though the loop above may already have done it
            // through CompareList.
            if (selObject.MyType == ItemTypes.RootItem) LoadedObjects[currObject.Identifier] = currObject;
            #endregion Update existing object
          }
          else
          {
            #region insert new object

            // A new top-level object gets no ParentIdentifier and is held only in LoadedObjects
            // and the registry.
            if (selObject.MyType == ItemTypes.RootItem)
            {
              LoadedObjects.Add(currObject.Identifier, currObject);
            }
            else
            {
              currObject.ParentIdentifier = selObject.Identifier;
              // The parent is read from the registry by identifier, so a pseudo-root parent never
              // reaches this branch.
              _infObjects[selObject.Identifier].Childs.Add(currObject);
            }
            // Dictionary.Add throws on a duplicate identifier. The catch logs it and the method
            // returns false, but by then the object has already been added to the sibling list or
            // LoadedObjects.
            _infObjects.Add(currObject.Identifier, currObject);
            #endregion insert new object
          }

          // Stored in node-name form, prefix plus identifier, so that TreeNodeCollection.Find can
          // select the node after the admin tree is rebuilt.
          _LastEdit = Constants.ID_TYP_INFRASTRUCTUREOBJECT + currObject.Identifier;
          retValue = true;
          // Close happens inside the using block, and disposal follows when it ends.
          Eform.Close();
        }
      }
      catch (Exception ex)
      {
        StaticFunctions.LogError(ex);
      }
      return retValue;
    }

    /// <summary>
    /// Recursively gathers the printers of an object and all its descendants into ObjectPrinterList
    /// as copies. It skips printers that are removed, absent from PrinterList, rejected by the
    /// view's filter, or not matching a non-blank search text. A printer listed twice makes Add
    /// throw. Because each recursion level has its own catch, only that level's remaining work is
    /// lost, and the caller continues with its next child.
    /// </summary>
    internal void GetInfObjectPrinters(ref Dictionary<string, PrinterObject> ObjectPrinterList, InfrastructureObject InfObject, Dictionary<string, PrinterObject> PrinterList, bool UserView)
    {

      try
      {
        if (InfObject != null && InfObject.PrinterIDs != null && PrinterList != null)
        {
          foreach (string item in InfObject.PrinterIDs)
          {
            // Identifiers missing from PrinterList are skipped quietly.
            if (PrinterList.ContainsKey(item) && !PrinterList[item].IsRemoved)
            {
              if (UserView)
              {
                if (_UPrinterFilter.IsValidPrinter(PrinterList[item]))
                {
                  // The search is a case-insensitive substring test on name or description: "lab"
                  // matches a printer named "Lab-2" or one described as "2nd floor lab". Blank
                  // search text lets every filtered printer through.
                  if (!string.IsNullOrWhiteSpace(UserSearchString))
                  {
                    if (PrinterList[item].ItemName.IndexOf(UserSearchString, StringComparison.OrdinalIgnoreCase) >= 0 || PrinterList[item].Description.IndexOf(UserSearchString, StringComparison.OrdinalIgnoreCase) >= 0)
                      ObjectPrinterList.Add(item, PrinterList[item].Copy());
                  }
                  else
                  {
                    ObjectPrinterList.Add(item, PrinterList[item].Copy());
                  }
                }

              }
              else
              {
                if (_APrinterFilter.IsValidPrinter(PrinterList[item]))
                {
                  if (!string.IsNullOrWhiteSpace(AdminSearchString))
                  {
                    if (PrinterList[item].ItemName.IndexOf(AdminSearchString, StringComparison.OrdinalIgnoreCase) >= 0 || PrinterList[item].Description.IndexOf(AdminSearchString, StringComparison.OrdinalIgnoreCase) >= 0)
                      ObjectPrinterList.Add(item, PrinterList[item].Copy());
                  }
                  else
                  {
                    ObjectPrinterList.Add(item, PrinterList[item].Copy());
                  }
                }
              }
            }
          }
          // Children are searched even when the object itself lists no matching printers, so the
          // result covers the whole subtree.
          if (InfObject.Childs != null)
          {
            foreach (InfrastructureObject item in InfObject.Childs)
            {
              GetInfObjectPrinters(ref ObjectPrinterList, item, PrinterList, UserView);
            }
          }
        }
      }
      catch (Exception ex)
      {
        StaticFunctions.LogError(ex);
      }
    }

    /// <summary>
    /// Counts printers under the node selected in the user tree, taken from AvailablePrinter.
    /// UserView only chooses which filter and search text apply.
    /// </summary>
    internal int GetInfObjectPrintersCount(bool UserView)
    {
      Dictionary<string, PrinterObject> tmpPrinter = new Dictionary<string, PrinterObject>();
      GetInfObjectPrinters(ref tmpPrinter, GetSelectedObjectUserView(), AvailablePrinter, UserView);
      return tmpPrinter.Count;
    }

    /// <summary>
    /// Reads the selected node's Tag, not its Name. Returns null for a node without the IO prefix,
    /// for an unregistered identifier and, through the logged exception, when nothing is selected.
    /// </summary>
    internal InfrastructureObject GetSelectedObjectAdminView()
    {
      InfrastructureObject retValue = null;
      try
      {
        string tmpTag = StaticFunctions.UI2API.MainFormInstance.AdminInfrastructureControl.SelectedNode.Tag.ToString();
        if (tmpTag.Substring(0, Constants.TYPE_PREFIX_LENGTH) == Constants.ID_TYP_INFRASTRUCTUREOBJECT)
        {
          string InfID = tmpTag.ToString().Substring(Constants.TYPE_PREFIX_LENGTH);
          if (_infObjects.ContainsKey(InfID)) retValue = _infObjects[InfID];
        }
      }
      catch (Exception ex)
      {
        StaticFunctions.LogError(ex);
      }
      return retValue;
    }

    /// <summary>
    /// Same lookup as GetSelectedObjectAdminView, but for the user tree's selection.
    /// </summary>
    internal InfrastructureObject GetSelectedObjectUserView()
    {
      InfrastructureObject retValue = null;
      try
      {
        string tmpTag = StaticFunctions.UI2API.MainFormInstance.UserInfrastructureControl.SelectedNode.Tag.ToString();
        if (tmpTag.Substring(0, Constants.TYPE_PREFIX_LENGTH) == Constants.ID_TYP_INFRASTRUCTUREOBJECT)
        {
          string InfID = tmpTag.ToString().Substring(Constants.TYPE_PREFIX_LENGTH);
          if (_infObjects.ContainsKey(InfID)) retValue = _infObjects[InfID];
        }
      }
      catch (Exception ex)
      {
        StaticFunctions.LogError(ex);
      }
      return retValue;
    }

    /// <summary>
    /// A selected printer node yields that single printer. A selected object yields only its own
    /// printers, not those of descendants. Entries marked IsDeleted are left out, and the shared
    /// records are returned, not copies. On failure the list built so far is returned.
    /// </summary>
    internal List<PrinterObject> GetSelectedPrinterAdminView()
    {
      List<PrinterObject> Printers = new List<PrinterObject>();
      try
      {
        PrinterObject tmpPrinter = null;
        if (IsPrinterObjectNode())
        {//only one printerobject could be selected
          string tmpPrinterID = StaticFunctions.UI2API.MainFormInstance.AdminInfrastructureControl.SelectedNode.Tag.ToString().Substring(Constants.TYPE_PREFIX_LENGTH);
          if (StaticFunctions.DataAccess.PrinterObjects.ContainsKey(tmpPrinterID)) tmpPrinter = StaticFunctions.DataAccess.PrinterObjects[tmpPrinterID];
          if (tmpPrinter.TypeOfChange != ChangeTypes.IsDeleted) Printers.Add(tmpPrinter);
        }
        else
        {//infrastructureobject could contains further printerobjects
          InfrastructureObject tmpInfrastructureObject = GetSelectedObjectAdminView();
          if (tmpInfrastructureObject != null && tmpInfrastructureObject.PrinterIDs != null)
          {
            foreach (string item in tmpInfrastructureObject.PrinterIDs)
            {
              if (StaticFunctions.DataAccess.PrinterObjects.ContainsKey(item))
              {
                tmpPrinter = StaticFunctions.DataAccess.PrinterObjects[item];
                if (tmpPrinter.TypeOfChange != ChangeTypes.IsDeleted)
                  Printers.Add(StaticFunctions.DataAccess.PrinterObjects[item]);
              }
            }
          }
        }
      }
      catch (Exception ex)
      {
        StaticFunctions.LogError(ex);
      }
      return Printers;
    }

    /// <summary>
    /// Every registered object whose TypeOfChange is not UnChanged, so new, changed and deleted
    /// objects together. It covers only objects reached by the last build. Returns null if the
    /// query throws.
    /// </summary>
    internal List<InfrastructureObject> GetChangedObjects()
    {
      List<InfrastructureObject> Childs = null;
      try
      {
        Childs = _infObjects.Values.Where(x => x.TypeOfChange != ChangeTypes.UnChanged).ToList();
      }
      catch (Exception ex)
      {
        StaticFunctions.LogError(ex);
      }
      return Childs;
    }

    /// <summary>
    /// Returns a default-constructed type for no selection, root, printer or trash nodes. It
    /// returns null when the registry maps the key to null, and a new default after logging the
    /// API's last error when the API knows no such type.
    /// </summary>
    internal InfrastructureObjectType GetTypeOfSelectedObject()
    {
      InfrastructureObjectType tmpType = new InfrastructureObjectType();
      try
      {
        if (StaticFunctions.UI2API.MainFormInstance.AdminInfrastructureControl.SelectedNode == null || IsRootNode() || IsPrinterObjectNode() || IsTrashNode()) return tmpType;
        InfrastructureObject tmpInfObject = _infObjects[StaticFunctions.UI2API.MainFormInstance.AdminInfrastructureControl.SelectedNode.Name.Substring(Constants.TYPE_PREFIX_LENGTH)];
        if (tmpInfObject == null) return null;
        tmpType = StaticFunctions.Access2API.InfrastructureOperations.GetInfrastructureObjectType(tmpInfObject.MyType);
        if (tmpType == null)
        {
          StaticFunctions.LogError(((JalteRix.LMP.API.Interfaces.IOperations)StaticFunctions.Access2API.InfrastructureOperations).GetLastError());
          return new InfrastructureObjectType();
        }
      }
      catch (Exception ex)
      {
        StaticFunctions.LogError(ex);
      }
      return tmpType;
    }

    #endregion Node Handling

    #region Helper
    /// <summary>
    /// A name is taken when a sibling has the same ItemName ignoring case, a different Identifier
    /// ignoring case, and is not deleted. Example: with sibling "Hall A" (id 7), renaming id 9 to
    /// "hall a" is refused, while renaming id 7 itself to "HALL A" passes. A deleted sibling never
    /// blocks a name.
    /// </summary>
    bool IsAvailable(InfrastructureObject NewObject, List<InfrastructureObject> ParentObjectChilds, ResourceManager UIResources)
    {
      string currID = NewObject.Identifier;
      foreach (InfrastructureObject item in ParentObjectChilds)
      {
        if (string.Compare(item.ItemName, NewObject.ItemName, true) == 0 && string.Compare(item.Identifier, currID, true) != 0 && item.TypeOfChange != ChangeTypes.IsDeleted)
        {
          #region errormessage
          System.Windows.Forms.MessageBox.Show(string.Format(UIResources.GetString("MessageNameIsInUse"),
              UIResources.GetString(((ItemTypes)(NewObject.MyType)).ToString()),
              NewObject.ItemName), UIResources.GetString("NewInfrastructureObjectDialog"),
              MessageBoxButtons.OK,
              MessageBoxIcon.Exclamation);
          #endregion errormessage
          return false;
        }
      }
      return true;
    }

    /// <summary>
    /// True when TargetID is a descendant of SourceID at any depth, compared ignoring case.
    /// SourceID itself does not count. An unknown SourceID gives false.
    /// </summary>
    bool IsTargetExistsInSource(string TargetID, string SourceID)
    {
      try
      {
        if (!_infObjects.ContainsKey(SourceID)) return false;
        InfrastructureObject SourceNode = _infObjects[SourceID];
        if (SourceNode.Childs != null)
        {
          foreach (InfrastructureObject item in SourceNode.Childs)
          {
            if (string.Compare(item.Identifier, TargetID, true) == 0) return true;
            if (IsTargetExistsInSource(TargetID, item.Identifier)) return true;
          }
        }
      }
      catch (Exception ex)
      {
        StaticFunctions.LogError(ex);
      }
      return false;
    }
    #endregion Helper

    /// <summary>
    /// True only when the selected object's type has at least one configured child type. The lookup
    /// uses the Tag, so the root's "RTµ0" becomes "0" and returns false unless the registry has
    /// that key. No configuration loaded also gives false.
    /// </summary>
    internal bool IsChildObjectPossible()
    {
      try
      {
        if (StaticFunctions.UI2API.MainFormInstance.AdminInfrastructureControl.SelectedNode == null) return false;
        string tmpID = StaticFunctions.UI2API.MainFormInstance.AdminInfrastructureControl.SelectedNode.Tag.ToString().Substring(Constants.TYPE_PREFIX_LENGTH);

        if (_infObjects.ContainsKey(tmpID) && _objConf != null && _objConf.ContainsKey(_infObjects[tmpID].MyType))
          return _objConf[_infObjects[tmpID].MyType].Childs.Count > 0;
      }
      catch (Exception ex)
      {
        StaticFunctions.LogError(ex);
      }
      return false;
    }

    /// <summary>
    /// Only the first three characters of the Tag are compared with the IO prefix; the identifier
    /// after them is not checked.
    /// </summary>
    bool IsInfrastructureObjectNode(TreeNode SelectedNode)
    {
      if (SelectedNode == null || SelectedNode.Tag == null) return false;
      if (SelectedNode.Tag.ToString().Substring(0, Constants.TYPE_PREFIX_LENGTH) == Constants.ID_TYP_INFRASTRUCTUREOBJECT)
        return true;
      return false;
    }

    /// <summary>
    /// Treats a null result from GetChangedObjects the same as an empty one.
    /// </summary>
    internal bool IsObjectsChanged()
    {
      List<InfrastructureObject> changedObjects = null;
      try
      {
        changedObjects = GetChangedObjects();
      }
      catch (Exception ex)
      {
        StaticFunctions.LogError(ex);
      }
      return changedObjects != null && changedObjects.Count > 0;
    }

    /// <summary>
    /// The parameterless checks IsPrinterObjectNode, IsTrashNode and IsRootNode always refer to the
    /// admin tree's selection.
    /// </summary>
    bool IsPrinterObjectNode()
    {
      return IsPrinterObjectNode(StaticFunctions.UI2API.MainFormInstance.AdminInfrastructureControl.SelectedNode);
    }

    internal bool IsPrinterObjectNode(TreeNode SelectedNode)
    {
      try
      {
        if (SelectedNode == null || SelectedNode.Tag == null) return false;
        string tmpTag = SelectedNode.Tag.ToString();
        // Tags shorter than four characters, a prefix plus at least one identifier character, are
        // rejected before the prefix is compared.
        if (tmpTag.Length < 4) return false;
        if (tmpTag.Substring(0, Constants.TYPE_PREFIX_LENGTH) == Constants.ID_TYP_PRINTEROBJECT)
          return true;
      }
      catch (Exception ex)
      {
        StaticFunctions.LogError(ex);
      }
      return false;
    }

    bool IsTrashNode()
    {
      return IsTrashNode(StaticFunctions.UI2API.MainFormInstance.AdminInfrastructureControl.SelectedNode);
    }

    /// <summary>
    /// Only the trash node carries the RP prefix. Printer nodes inside the trash keep the PO prefix
    /// and answer false here.
    /// </summary>
    internal bool IsTrashNode(TreeNode SelectedNode)
    {
      try
      {
        if (SelectedNode == null || SelectedNode.Tag == null) return false;
        string tmpTag = SelectedNode.Tag.ToString();
        if (tmpTag.Length < 4) return false;
        if (tmpTag.Substring(0, Constants.TYPE_PREFIX_LENGTH) == Constants.ID_TYP_TRASH)
          return true;
      }
      catch (Exception ex)
      {
        StaticFunctions.LogError(ex);
      }
      return false;
    }

    internal bool IsRootNode()
    {
      return IsRootNode(StaticFunctions.UI2API.MainFormInstance.AdminInfrastructureControl.SelectedNode);
    }

    /// <summary>
    /// Compares the whole Tag with ROOT_ID rather than a prefix. A node with a null Tag throws
    /// here; the exception is logged and the answer is false.
    /// </summary>
    internal bool IsRootNode(TreeNode SelectedNode)
    {
      try
      {
        if (SelectedNode == null) return false;
        if (SelectedNode.Tag.ToString() == Constants.ROOT_ID)
          return true;
      }
      catch (Exception ex)
      {
        StaticFunctions.LogError(ex);
      }
      return false;
    }

    #region Load

    /// <summary>
    /// Node Names and Tags are a prefix plus an identifier. Drag texts are built as the parent
    /// node's Tag, then the "@" splitter and the dragged object's Tag for objects, or the "|"
    /// splitter and the bare printer identifier for printers.
    /// </summary>
    static class Constants
    {
      //Length of Type-Prefixes in Treeview (e.g. POµ, IOµ, RPµ)
      internal const int TYPE_PREFIX_LENGTH = 3;
      /// <summary>
      /// Length of ROOT_ID. DragDrop compares the first this-many characters of a drag line with
      /// it.
      /// </summary>
      internal const int TREEVIEW_ID_LENGTH = 4;
      internal const string ID_TYP_INFRASTRUCTUREOBJECT = "IOµ";
      internal const string ID_TYP_PRINTEROBJECT = "POµ";
      internal const string ID_TYP_TRASH = "RPµ";
      internal const string ROOT_ID = "RTµ0";
      internal const string TRASH_ID = "RPµ0";
      internal const string InfrastructureDragAndDropSplitter = "@";
      internal const string PrinterDragAndDropSplitter = "|";
      /// <summary>
      /// These three values are compared for exact equality with DragEventArgs.KeyState in
      /// DragOver, so any extra key or button held changes the match.
      /// </summary>
      internal const int ctrlDefaultKey = 9;
      internal const int SourceCopieKey = 1;
      internal const int sourceCopieAltKey = 5;
    }

    /// <summary>
    /// Must run before a build. It clears and refills the image set, then creates one root node
    /// used for both views and a trash node. The image for None and the root image are added only
    /// when they load; the other base images are added even if GetImage returns null. The root text
    /// comes from the RootItemName setting, with the resource text used when it is missing or
    /// blank.
    /// </summary>
    internal void Prepare4Load(ref TreeNode UserRootNode, ref TreeNode AdminRootNode, ref TreeNode TrashNode, ref SortedDictionary<string, Image> Images)
    {
      try
      {
        if (Images == null) Images = new SortedDictionary<string, Image>();
        Images.Clear();
        Image tmpImage = CommonFunctions.GetImage(LMPImages.None, 16);
        if (tmpImage != null) Images.Add(LMPImages.None.ToString(), tmpImage);
        Images.Add(LMPImages.TrashDefault.ToString(), CommonFunctions.GetImage(LMPImages.TrashDefault, 16));
        Images.Add(LMPImages.TrashOrange.ToString(), CommonFunctions.GetImage(LMPImages.TrashOrange, 16));
        Images.Add(LMPImages.PrinterDefault.ToString(), CommonFunctions.GetImage(LMPImages.PrinterDefault, 16));
        Images.Add(LMPImages.PrinterRed.ToString(), CommonFunctions.GetImage(LMPImages.PrinterRed, 16));
        Images.Add(LMPImages.PrinterChanged.ToString(), CommonFunctions.GetImage(LMPImages.PrinterChanged, 16));
        // The Name lets TreeNodeCollection.Find locate the root, as in NewRootname, and the Tag is
        // what IsRootNode compares.
        UserRootNode = new TreeNode()
        {
          Name = Constants.ROOT_ID,
          Tag = Constants.ROOT_ID
        };

        TrashNode = new TreeNode()
        {
          Name = Constants.TRASH_ID,
          Tag = Constants.TRASH_ID,
          Text = StaticFunctions.Access2API.Resources.CommonStrings.GetString("DeletedPrinter"),
          ImageKey = LMPImages.TrashDefault.ToString(),
          SelectedImageKey = LMPImages.TrashDefault.ToString()
        };

        if (StaticFunctions.CurrentProgramSettings.ContainsKey(ProgramSetting.ProgramSettings.RootItemName))
        {
          UserRootNode.Text = StaticFunctions.CurrentProgramSettings[ProgramSetting.ProgramSettings.RootItemName].GetStringValue();
        }
        if (string.IsNullOrWhiteSpace(UserRootNode.Text)) UserRootNode.Text = StaticFunctions.Access2API.Resources.CommonStrings.GetString("RootItemName");

        tmpImage = CommonFunctions.GetImage(LMPImages.RootDefault, 16);
        if (tmpImage != null)
        {
          Images.Add(LMPImages.RootDefault.ToString(), tmpImage);
          UserRootNode.ImageKey = LMPImages.RootDefault.ToString();
          UserRootNode.SelectedImageKey = LMPImages.RootDefault.ToString();
        }
        // The admin root is a separate clone taken before any children exist, so both views start
        // the same but are filled independently.
        AdminRootNode = (TreeNode)UserRootNode.Clone();
      }
      catch (Exception ex)
      {
        StaticFunctions.LogError(ex);
      }
    }

    /// <summary>
    /// Changes only the icon of the first matching printer node in the admin tree. A printer not
    /// shown there is ignored.
    /// </summary>
    internal void PrinterIsChanged(string PrinterIdentifier)
    {
      try
      {
        TreeNode[] array = StaticFunctions.UI2API.MainFormInstance.AdminInfrastructureControl.TreeViewNodes.Find(Constants.ID_TYP_PRINTEROBJECT + PrinterIdentifier, true);
        if (array == null || array.Length == 0) return;
        array[0].ImageKey = LMPImages.PrinterChanged.ToString();
        array[0].SelectedImageKey = LMPImages.PrinterChanged.ToString();
      }
      catch (Exception ex)
      {
        StaticFunctions.LogError(ex);
      }
    }

    /// <summary>
    /// The overload without AdminView never reselects the last edited object.
    /// </summary>
    internal void CompleteLoad(UIControls.ASViewTree InfTree, TreeNode RootNode, TreeNode TrashNode, SortedDictionary<string, Image> Images)
    {
      CompleteLoad(InfTree, RootNode, TrashNode, Images, false);
    }
    /// <summary>
    /// Replaces every node and image of InfTree with clones of the prepared root, trash node and
    /// images, so the same prepared nodes can fill another tree. The previous selection is restored
    /// by node Name if it still exists; otherwise the root is selected. TreeviewEndUpdate runs in
    /// finally, even after an exception.
    /// </summary>
    internal void CompleteLoad(UIControls.ASViewTree InfTree, TreeNode RootNode, TreeNode TrashNode, SortedDictionary<string, Image> Images, bool AdminView)
    {
      try
      {
        InfTree.TreeviewBeginUpdate();
        InfTree.TreeviewClearBuffer();
        // The orange icon goes on the passed trash node before it is cloned, and stays there for
        // later loads.
        if (TrashNode.Nodes.Count > 0)
        {
          TrashNode.ImageKey = LMPImages.TrashOrange.ToString();
          TrashNode.SelectedImageKey = LMPImages.TrashOrange.ToString();
        }
        string tmpNodeName = string.Empty;
        // The selected name is saved before the nodes are cleared, because clearing drops the
        // selection.
        if (InfTree.SelectedNode != null) tmpNodeName = InfTree.SelectedNode.Name;

        InfTree.TreeViewNodes.Clear();
        InfTree.TreenodeImages.Clear();

        foreach (KeyValuePair<string, Image> item in Images)
        {
          // Each tree gets its own Image clones, so disposing one tree's images does not affect
          // another tree or the shared dictionary.
          InfTree.TreenodeImages.Add(item.Key, (Image)item.Value.Clone());
        }
        InfTree.TreeViewNodes.Add((TreeNode)RootNode.Clone());
        InfTree.TreeViewNodes.Add((TreeNode)TrashNode.Clone());

        // Only the root's subtree is expanded. The trash node, added second, stays collapsed.
        InfTree.TreeViewNodes[0].ExpandAll();

        if (!string.IsNullOrWhiteSpace(tmpNodeName) && InfTree.TreeViewNodes.Find(tmpNodeName, true).Length > 0)
        {
          InfTree.SelectedNode = InfTree.TreeViewNodes.Find(tmpNodeName, true)[0];
        }
        else
        {
          InfTree.SelectedNode = InfTree.TreeViewNodes[0];
        }
        // In the admin view, the node of the last edit takes priority over the restored selection.
        if (AdminView)
          SelectEditedInfrastructureObject();

        // Scrolls so the selected node is the first visible one.
        InfTree.TopNode = InfTree.SelectedNode;
      }
      catch (Exception ex)
      {
        StaticFunctions.LogError(ex);
      }
      finally
      {
        InfTree.TreeviewEndUpdate();
      }
    }

    /// <summary>
    /// Relies on LoadedObjects and _objConf from an earlier four-argument build, since
    /// LoadedObjects is null before that. Unlike the other overload, this one has no catch of its
    /// own.
    /// </summary>
    internal void BuildInfrastructure(TreeNode UserParentNode, TreeNode AdminParentNode, BuildOptions Options)
    {
      // The registry is filled again from the loaded objects, as in the full reload.
      _infObjects.Clear();
      LoadInfrastructureChilds(UserParentNode, AdminParentNode, LoadedObjects.Values.ToList(), Options);
    }

    internal void BuildInfrastructure(TreeNode UserParentNode, TreeNode AdminParentNode, BuildOptions Options, Dictionary<string, InfrastructureObject> Objects)
    {
      try
      {
        if (Objects == null) return;
        // The configuration is reloaded on every full build, so changes to it take effect at the
        // next full load.
        _objConf = StaticFunctions.Access2API.InfrastructureOperations.GetInfrastructureObjectsConfigurationDetailed();
        _infObjects.Clear();
        _LoadedObjects = new Dictionary<string, InfrastructureObject>(Objects);
        LoadInfrastructureChilds(UserParentNode, AdminParentNode, Objects.Values.ToList(), Options);
      }
      catch (Exception ex)
      {
        StaticFunctions.LogError(ex);
      }
    }

    /// <summary>
    /// Flat set of printers from every registered object, deleted objects included, as copies, with
    /// the same removal, filter and search rules as GetInfObjectPrinters. A printer listed by two
    /// objects makes Add throw, and the partly filled dictionary is returned.
    /// </summary>
    internal Dictionary<string, PrinterObject> GetAllPrinters(bool UserView)
    {
      Dictionary<string, PrinterObject> tmpDic = new Dictionary<string, PrinterObject>();
      try
      {
        foreach (InfrastructureObject item in _infObjects.Values)
        {
          if (item.PrinterIDs != null)
          {
            foreach (string ID in item.PrinterIDs)
            {
              if (StaticFunctions.DataAccess.PrinterObjects.ContainsKey(ID))
              {
                PrinterObject tmpPrinter = StaticFunctions.DataAccess.PrinterObjects[ID];
                if (!tmpPrinter.IsRemoved)
                {
                  if (UserView)
                  {
                    if (_UPrinterFilter.IsValidPrinter(tmpPrinter))
                    {
                      if (!string.IsNullOrWhiteSpace(UserSearchString))
                      {
                        if (tmpPrinter.ItemName.IndexOf(UserSearchString, StringComparison.OrdinalIgnoreCase) >= 0 || tmpPrinter.Description.IndexOf(UserSearchString, StringComparison.OrdinalIgnoreCase) >= 0)
                          tmpDic.Add(tmpPrinter.Identifier, tmpPrinter.Copy());
                      }
                      else
                      {
                        tmpDic.Add(tmpPrinter.Identifier, tmpPrinter.Copy());
                      }
                    }
                  }
                  else
                  {
                    if (_APrinterFilter.IsValidPrinter(tmpPrinter))
                    {
                      if (!string.IsNullOrWhiteSpace(AdminSearchString))
                      {
                        if (tmpPrinter.ItemName.IndexOf(AdminSearchString, StringComparison.OrdinalIgnoreCase) >= 0 || tmpPrinter.Description.IndexOf(AdminSearchString, StringComparison.OrdinalIgnoreCase) >= 0)
                          tmpDic.Add(tmpPrinter.Identifier, tmpPrinter.Copy());
                      }
                      else
                      {
                        tmpDic.Add(tmpPrinter.Identifier, tmpPrinter.Copy());
                      }
                    }
                  }
                }
              }
            }
          }
        }
      }
      catch (Exception ex)
      {
        StaticFunctions.LogError(ex);
      }
      return tmpDic;
    }


    /// <summary>
    /// Recursive. Options, with its TrashNode and Images, must be set, because both are used
    /// without null checks. Children are sorted by name and then, with a second OrderBy, by type.
    /// LINQ's OrderBy is a stable sort, so objects are grouped by type, with names ascending within
    /// each group. Example: Zone "B", Site "C", Zone "A" sorts by name to A, B, C and then groups
    /// by type.
    /// </summary>
    void LoadInfrastructureChilds(TreeNode UserParentNode, TreeNode AdminParentNode, List<InfrastructureObject> Childs, BuildOptions Options)
    {
      if (Options == null || Childs == null) return;

      foreach (InfrastructureObject item in Childs.OrderBy(nam => nam.ItemName).OrderBy(fol => fol.MyType))
      {
        // A duplicate identifier anywhere in the hierarchy throws here, which ends the build at
        // that point. The four-argument BuildInfrastructure logs it.
        _infObjects.Add(item.Identifier, item);
        // A deleted object gets no nodes. Its children are marked deleted and passed through the
        // recursion, so the whole subtree is registered but never shown.
        if (item.TypeOfChange == ChangeTypes.IsDeleted)
        {
          if (item.Childs != null && item.Childs.Count > 0)
          {
            foreach (InfrastructureObject item1 in item.Childs)
            {
              item1.TypeOfChange = ChangeTypes.IsDeleted;
            }
            LoadInfrastructureChilds(UserParentNode, AdminParentNode, item.Childs, Options);
          }
        }
        else
        {
          TreeNode tmpUserNode = new TreeNode();
          tmpUserNode.Text = item.ItemName;
          tmpUserNode.ToolTipText = item.Description;
          tmpUserNode.Name = Constants.ID_TYP_INFRASTRUCTUREOBJECT + item.Identifier;
          tmpUserNode.Tag = Constants.ID_TYP_INFRASTRUCTUREOBJECT + item.Identifier;
          TreeNode tmpAdminNode = (TreeNode)tmpUserNode.Clone();


          #region Printer
          if (item.PrinterIDs != null)
          {
            SortedDictionary<string, TreeNode> tmpUserSorter = new SortedDictionary<string, TreeNode>();
            SortedDictionary<string, TreeNode> tmpAdminSorter = new SortedDictionary<string, TreeNode>();
            foreach (string item1 in item.PrinterIDs)
            {
              PrinterObject currPrinter = null;
              if (StaticFunctions.DataAccess.PrinterObjects.ContainsKey(item1)) currPrinter = StaticFunctions.DataAccess.PrinterObjects[item1];
              if (currPrinter != null)
              {
                TreeNode tmpPrinterNode = new TreeNode();
                tmpPrinterNode.SelectedImageKey = LMPImages.PrinterDefault.ToString();
                tmpPrinterNode.ImageKey = LMPImages.PrinterDefault.ToString();
                tmpPrinterNode.Text = currPrinter.ItemName;
                tmpPrinterNode.ToolTipText = currPrinter.Description;
                tmpPrinterNode.Name = Constants.ID_TYP_PRINTEROBJECT + currPrinter.Identifier;
                tmpPrinterNode.Tag = tmpPrinterNode.Name;
                // A removed printer goes only into the trash node, whatever the filters or search
                // text. The object's nodes never show it.
                if (currPrinter.IsRemoved)
                {
                  tmpPrinterNode.SelectedImageKey = LMPImages.PrinterRed.ToString();
                  tmpPrinterNode.ImageKey = LMPImages.PrinterRed.ToString();
                  Options.TrashNode.Nodes.Add((TreeNode)tmpPrinterNode.Clone());
                }
                else
                {
                  if (Options.UserView && _UPrinterFilter.IsValidPrinter(currPrinter))
                  {
                    // There is no separate branch for blank search text here; the IndexOf test is
                    // used directly, and the highlight is applied only when the search text is not
                    // blank.
                    if (tmpPrinterNode.Text.IndexOf(UserSearchString, StringComparison.OrdinalIgnoreCase) >= 0 || tmpPrinterNode.ToolTipText.IndexOf(UserSearchString, StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                      if (!string.IsNullOrWhiteSpace(UserSearchString)) tmpPrinterNode.BackColor = UIAPIAgent.SEARCH_HIT;
                      // The SortedDictionary keyed by printer name orders the child nodes by name.
                      // A second printer with the same name under one object is dropped from the
                      // view.
                      if (!tmpUserSorter.ContainsKey(currPrinter.ItemName)) tmpUserSorter.Add(currPrinter.ItemName, (TreeNode)tmpPrinterNode.Clone());
                    }
                  }
                  // The user clone is taken before this icon change, so the user tree always shows
                  // the default printer icon and only the admin tree shows the changed icon.
                  if (currPrinter.TypeOfChange != ChangeTypes.UnChanged)
                  {
                    tmpPrinterNode.SelectedImageKey = LMPImages.PrinterChanged.ToString();
                    tmpPrinterNode.ImageKey = LMPImages.PrinterChanged.ToString();
                  }
                  if (Options.AdminView && _APrinterFilter.IsValidPrinter(currPrinter))
                  {
                    if (tmpPrinterNode.Text.IndexOf(AdminSearchString, StringComparison.OrdinalIgnoreCase) >= 0 || tmpPrinterNode.ToolTipText.IndexOf(AdminSearchString, StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                      if (!string.IsNullOrWhiteSpace(AdminSearchString)) tmpPrinterNode.BackColor = UIAPIAgent.SEARCH_HIT;
                      if (!tmpAdminSorter.ContainsKey(currPrinter.ItemName)) tmpAdminSorter.Add(currPrinter.ItemName, (TreeNode)tmpPrinterNode.Clone());
                    }
                  }

                }
              }
            }

            // The sorted nodes are cloned once more when attached, so each tree gets its own node
            // instances.
            foreach (TreeNode printer in tmpAdminSorter.Values)
            {
              tmpAdminNode.Nodes.Add((TreeNode)printer.Clone());
            }

            foreach (TreeNode printer in tmpUserSorter.Values)
            {
              tmpUserNode.Nodes.Add((TreeNode)printer.Clone());
            }
          }
          #endregion Printer


          LMPImages tmpImageID;
          // Changed means any TypeOfChange other than UnChanged, including IsNew and IsDeleted.
          bool tmpNodeChanged = (item.TypeOfChange != ChangeTypes.UnChanged);
          switch (item.MyType)
          {
            case ItemTypes.Building:
            case ItemTypes.Location:
            case ItemTypes.Room:
            case ItemTypes.Floor:
              if (tmpNodeChanged)
              {
                tmpImageID = LMPImages.FolderChanged;
              }
              else
              {
                tmpImageID = LMPImages.None;
              }
              break;
            // The user node shows the localised country name from the Countries resource keyed by
            // ItemName, and keeps the raw name when no resource entry exists.
            case ItemTypes.Country:
              string tmpCountryName = StaticFunctions.Access2API.Resources.Countries.GetString(item.ItemName);
              if (!string.IsNullOrWhiteSpace(tmpCountryName)) tmpUserNode.Text = tmpCountryName;
              tmpImageID = LMPImages.None;
              break;
            case ItemTypes.Site:
              if (tmpNodeChanged)
              {
                tmpImageID = LMPImages.SiteChanged;
              }
              else
              {
                tmpImageID = LMPImages.SiteDefault;
              }
              break;
            case ItemTypes.StreetBuilding:
              if (tmpNodeChanged)
              {
                tmpImageID = LMPImages.StreetBuildingChanged;
              }
              else
              {
                tmpImageID = LMPImages.StreetBuildingDefault;
              }
              break;
            case ItemTypes.Zone:
              if (tmpNodeChanged)
              {
                tmpImageID = LMPImages.ZoneChanged;
              }
              else
              {
                tmpImageID = LMPImages.ZoneDefault;
              }
              break;
            case ItemTypes.ClusterZone:
            case ItemTypes.ClusterZone2:
              if (tmpNodeChanged)
              {
                tmpImageID = LMPImages.ClusterZoneChanged;
              }
              else
              {
                tmpImageID = LMPImages.ClusterZoneDefault;
              }
              break;
            case ItemTypes.TimeZone:
              if (tmpNodeChanged)
              {
                tmpImageID = LMPImages.TimeZoneChanged;
              }
              else
              {
                tmpImageID = LMPImages.TimeZoneDefault;
              }
              break;
            default:
              tmpImageID = LMPImages.None;
              break;
          }

          // Images are loaded lazily into Options.Images, one per key, for the whole build.
          // Country flags are stored under the upper-case name and loaded by the lower-case name:
          // ItemName "Xy" gives the key "XY" and the lookup "xy".
          switch (item.MyType)
          {
            case ItemTypes.Country:
              if (!Options.Images.ContainsKey(item.ItemName.ToUpper()))
              {
                Image tmpFlag = CommonFunctions.GetCountryImage(item.ItemName.ToLower(), 16);
                if (tmpFlag != null) Options.Images.Add(item.ItemName.ToUpper(), tmpFlag);
              }
              // The country's image key is set even when no flag image could be loaded.
              tmpUserNode.ImageKey = item.ItemName.ToUpper();
              tmpUserNode.SelectedImageKey = item.ItemName.ToUpper();
              break;
            default:
              if (tmpImageID != LMPImages.None)
              {
                if (!Options.Images.ContainsKey(tmpImageID.ToString()))
                {
                  Image tmpImage = CommonFunctions.GetImage(tmpImageID, 16);
                  if (tmpImage != null) Options.Images.Add(tmpImageID.ToString(), tmpImage);
                }
              }
              break;
          }

          // Countries keep their flag key; any other type with an icon other than None uses that
          // icon.
          if (tmpImageID != LMPImages.None && item.MyType != ItemTypes.Country)
          {
            tmpUserNode.ImageKey = tmpImageID.ToString();
            tmpUserNode.SelectedImageKey = tmpImageID.ToString();
          }

          // The admin node was cloned before the text and icon changes, so they are copied across
          // here, localised country names included.
          tmpAdminNode.Text = tmpUserNode.Text;
          tmpAdminNode.ImageKey = tmpUserNode.ImageKey;
          tmpAdminNode.SelectedImageKey = tmpUserNode.SelectedImageKey;

          // Children are built before this node is attached, so the visibility test below knows
          // whether any child survived filtering.
          if (item.Childs != null && item.Childs.Count > 0)
          {
            LoadInfrastructureChilds(tmpUserNode, tmpAdminNode, item.Childs, Options);
          }
          if (Options.UserView)
          {
            // A node is shown when it kept a child after filtering or when its own text or tooltip
            // matches. During a search, branches without hits are therefore left out. Only a
            // node's own match turns it highlighted.
            if (tmpUserNode.Nodes.Count > 0 || tmpUserNode.Text.IndexOf(UserSearchString, StringComparison.OrdinalIgnoreCase) >= 0 || tmpUserNode.ToolTipText.IndexOf(UserSearchString, StringComparison.OrdinalIgnoreCase) >= 0)
            {
              if (!string.IsNullOrWhiteSpace(UserSearchString) && (tmpUserNode.Text.IndexOf(UserSearchString, StringComparison.OrdinalIgnoreCase) >= 0 || tmpUserNode.ToolTipText.IndexOf(UserSearchString, StringComparison.OrdinalIgnoreCase) >= 0))
                tmpUserNode.BackColor = UIAPIAgent.SEARCH_HIT;

              UserParentNode.Nodes.Add(tmpUserNode);
            }
          }
          if (Options.AdminView)
          {
            if (tmpAdminNode.Nodes.Count > 0 || tmpAdminNode.Text.IndexOf(AdminSearchString, StringComparison.OrdinalIgnoreCase) >= 0 || tmpAdminNode.ToolTipText.IndexOf(AdminSearchString, StringComparison.OrdinalIgnoreCase) >= 0)
            {
              if (!string.IsNullOrWhiteSpace(AdminSearchString) && (tmpAdminNode.Text.IndexOf(AdminSearchString, StringComparison.OrdinalIgnoreCase) >= 0 || tmpAdminNode.ToolTipText.IndexOf(AdminSearchString, StringComparison.OrdinalIgnoreCase) >= 0))
                tmpAdminNode.BackColor = UIAPIAgent.SEARCH_HIT;
              // The admin node is added under the same rule as the user node, using the admin
              // search text.
              AdminParentNode.Nodes.Add(tmpAdminNode);
            }
          }
        }
      }
    }

    /// <summary>
    /// One-shot: the stored name is cleared after the attempt, even when no node with that name
    /// exists any more.
    /// </summary>
    void SelectEditedInfrastructureObject()
    {
      try
      {
        if (string.IsNullOrWhiteSpace(_LastEdit)) return;
        TreeNode[] tmpArrayNodes = StaticFunctions.UI2API.MainFormInstance.AdminInfrastructureControl.TreeViewNodes.Find(_LastEdit, true);
        if (tmpArrayNodes != null && tmpArrayNodes.Length > 0)
          StaticFunctions.UI2API.MainFormInstance.AdminInfrastructureControl.SelectedNode = tmpArrayNodes[0];
        _LastEdit = string.Empty;
      }
      catch (Exception ex)
      {
        StaticFunctions.LogError(ex);
      }
    }
    #endregion Load

    #region Printer Doubleclick

    /// <summary>
    /// Looks up the parent node in the user tree by e.ParentIdentifier, which must be in node-name
    /// form, then the printer node below it, and selects it. If the parent is not found, the second
    /// search returns no nodes and nothing is selected.
    /// </summary>
    internal void Printer_DoubleClicked(object sender, PrinterObjectDoubleClickedEventArgs e)
    {
      try
      {
        if (e.SelectedPrinter == null) return;
        TreeNode[] tmpArrayNodes = StaticFunctions.UI2API.MainFormInstance.UserInfrastructureControl.TreeViewNodes.Find(e.ParentIdentifier, true);
        if (tmpArrayNodes != null && tmpArrayNodes.Length > 0)
        {
          tmpArrayNodes = tmpArrayNodes[0].Nodes.Find(Constants.ID_TYP_PRINTEROBJECT + e.SelectedPrinter.Identifier, true);
        }
        if (tmpArrayNodes != null && tmpArrayNodes.Length > 0)
        {
          StaticFunctions.UI2API.MainFormInstance.UserInfrastructureControl.SelectedNode = tmpArrayNodes[0];
        }
      }
      catch (Exception ex)
      {
        StaticFunctions.LogError(ex);
      }
    }
    #endregion Printer Doubleclick

    #region Drag & Drop

    /// <summary>
    /// Builds the drag text for the admin tree. Printer "15" under object node "IOµ3" gives
    /// "IOµ3|15". Top-level object "IOµ8" under the root gives "RTµ0@IOµ8". Root, trash and printer
    /// nodes inside the trash cannot be dragged.
    /// </summary>
    internal void AdminInfrastructure_BeginDrag(object sender, ItemDragEventArgs e)
    {
      try
      {
        if (e.Item == null) return;
        TreeNode SelNode = (TreeNode)e.Item;
        if (IsRootNode(SelNode) || IsTrashNode(SelNode)) return;
        string tmpDrag = string.Empty;
        if (IsPrinterObjectNode(SelNode))
        {//drag printer from right site of infrastructuretab (trash not selectable)
          if (IsTrashNode(SelNode.Parent)) return;
          tmpDrag = SelNode.Parent.Tag.ToString() + Constants.PrinterDragAndDropSplitter + SelNode.Tag.ToString().Replace(Constants.ID_TYP_PRINTEROBJECT, string.Empty);
        }
        if (IsInfrastructureObjectNode(SelNode))
        {//drag infrastructureobject from left site of infrastructuretab
          tmpDrag = SelNode.Parent.Tag.ToString() + Constants.InfrastructureDragAndDropSplitter + SelNode.Tag.ToString();
        }
        // Nodes that are neither printers nor infrastructure objects leave the text blank and
        // start no drag.
        if (!string.IsNullOrWhiteSpace(tmpDrag))
          ((TreeView)sender).DoDragDrop(tmpDrag, DragDropEffects.All);
      }
      catch (Exception ex)
      {
        StaticFunctions.LogError(ex);
      }
    }

    /// <summary>
    /// Sets the drop effect for a target node that the callers have already checked to be an object
    /// node. SourceNode holds the object under that target node, and targetNode holds the dragged
    /// object. Any failure, such as an unregistered target, is logged.
    /// </summary>
    void DragOver(ref DragEventArgs dea, TreeNode TargetNode)
    {
      try
      {
        string SourceID = dea.Data.GetData(DataFormats.Text).ToString();
        InfrastructureObject SourceNode = _infObjects[TargetNode.Tag.ToString().Substring(Constants.TYPE_PREFIX_LENGTH)];


        // The test is for greater than 0, so a splitter at the very start does not count. Printer
        // drags from the user tree have no splitter and end with no effect here.
        int Pos = SourceID.IndexOf(Constants.PrinterDragAndDropSplitter); //if the dragdropstring contains a '|' it is a printer object 
        if (Pos > 0)
        {//only object, that supports printers are valid drop targets
          string SPrinterID = SourceID.Substring(0, Pos);
          // SPrinterID is the part before the splitter, the printer's current parent tag. Dropping
          // on that same node gives no effect.
          if (SPrinterID == TargetNode.Tag.ToString())
          {
            dea.Effect = DragDropEffects.None;
            return;
          }
          if (_objConf.ContainsKey(SourceNode.MyType) && _objConf[SourceNode.MyType].CanContainPrinters)
          {
            dea.Effect = DragDropEffects.Move;
            return;
          }
        }
        Pos = SourceID.IndexOf(Constants.InfrastructureDragAndDropSplitter); //Droppped object is not a printer but a infrastructureobject
        if (Pos > 0)
        {
          string DragValue = SourceID.Substring(Pos);
          DragValue = SourceID.Substring(Pos).Replace(Constants.InfrastructureDragAndDropSplitter, string.Empty).Replace(Constants.ID_TYP_INFRASTRUCTUREOBJECT, string.Empty);
          // Dropping an object onto its own node gives no effect.
          if (string.Compare(DragValue, SourceNode.Identifier, true) == 0)
          {//no change by dragging -> select from parent instead
            dea.Effect = DragDropEffects.None;
            return;
          }
          if (_infObjects.ContainsKey(DragValue))
          {
            InfrastructureObject targetNode = _infObjects[DragValue];
            targetNode.Copy();
            // Unless the key state equals ctrlDefaultKey, dropping onto a node inside the dragged
            // object's own subtree is refused. With that key state, the check is skipped.
            if (dea.KeyState != Constants.ctrlDefaultKey && IsTargetExistsInSource(SourceNode.Identifier, DragValue))
            {
              dea.Effect = DragDropEffects.None;
              return;
            }
            // The target's type must accept the dragged type as a child. Types with a globally
            // unique name always move; the two copy key states also move; ctrlDefaultKey copies.
            // Any other key state leaves the effect as it was.
            if (_objConf.ContainsKey(SourceNode.MyType) && _objConf[SourceNode.MyType].Childs.ContainsKey(targetNode.MyType))
            {
              if (_objConf[targetNode.MyType].GlobalUniqueName) dea.Effect = DragDropEffects.Move;
              else if (dea.KeyState == Constants.SourceCopieKey || dea.KeyState == Constants.sourceCopieAltKey) dea.Effect = DragDropEffects.Move;
              else if (dea.KeyState == Constants.ctrlDefaultKey)
                dea.Effect = DragDropEffects.Copy;
              return;
            }
          }
        }
        dea.Effect = DragDropEffects.None;
      }
      catch (Exception ex)
      {
        StaticFunctions.LogError(ex);
      }
    }

    /// <summary>
    /// The target is the node under the cursor in the admin tree.
    /// </summary>
    internal void AdminInfrastructure_DragOver(object sender, DragEventArgs dea)
    {
      try
      {
        TreeNode TargetNode = StaticFunctions.UI2API.MainFormInstance.AdminInfrastructureControl.GetNode(dea.X, dea.Y);
        if (TargetNode == null || TargetNode.Tag.ToString().Substring(0, Constants.TYPE_PREFIX_LENGTH) != Constants.ID_TYP_INFRASTRUCTUREOBJECT)
        {
          dea.Effect = DragDropEffects.None;
          return;
        }
        DragOver(ref dea, TargetNode);
      }
      catch (Exception ex)
      {
        StaticFunctions.LogError(ex);
      }
    }

    /// <summary>
    /// In the printer list, the target is always the admin tree's current selection, not the node
    /// under the cursor.
    /// </summary>
    internal void AdminInfrastructurePrinterList_DragOver(object sender, DragEventArgs dea)
    {
      try
      {
        TreeNode TargetNode = StaticFunctions.UI2API.MainFormInstance.AdminInfrastructureControl.SelectedNode;
        if (TargetNode == null || TargetNode.Tag.ToString().Substring(0, Constants.TYPE_PREFIX_LENGTH) != Constants.ID_TYP_INFRASTRUCTUREOBJECT)
        {
          dea.Effect = DragDropEffects.None;
          return;
        }
        DragOver(ref dea, TargetNode);
      }
      catch (Exception ex)
      {
        StaticFunctions.LogError(ex);
      }
    }

    /// <summary>
    /// Carries out a drop that DragOver allowed. Objects are moved or copied under the target.
    /// Printer lines are reassigned to the target. After any valid drop, both views are rebuilt
    /// from _LoadedObjects.
    /// </summary>
    void DragDrop(DragEventArgs dea, TreeNode TargetNode)
    {
      try
      {
        string SourceID = dea.Data.GetData(DataFormats.Text).ToString();
        if (TargetNode == null) return;

        int Pos;
        string strID;
        bool NotifyMe = false, ContinueWithGroup = false;
        bool DoWithGroup = true, IsValidObject = false;
        #region Objekt verschieben
        // A target that is not a registered object, the root for example, throws here. The
        // exception is logged and nothing changes.
        InfrastructureObject TargetObject = _infObjects[TargetNode.Tag.ToString().Substring(Constants.TYPE_PREFIX_LENGTH)];
        Pos = SourceID.IndexOf(Constants.InfrastructureDragAndDropSplitter);
        if (Pos > 0)
        {
          string SourceInfObjectnID = SourceID.Substring(Pos).Replace(Constants.InfrastructureDragAndDropSplitter, string.Empty).Replace(Constants.ID_TYP_INFRASTRUCTUREOBJECT, string.Empty);
          if (_infObjects.ContainsKey(SourceInfObjectnID))
          {
            InfrastructureObject targetNode = _infObjects[SourceInfObjectnID];
            if (_objConf.ContainsKey(TargetObject.MyType) && _objConf[TargetObject.MyType].Childs.ContainsKey(targetNode.MyType))
            {
              // The name check uses the target's displayed child nodes. These include printer
              // nodes and localised country texts, and compare ignoring case.
              foreach (TreeNode item in TargetNode.Nodes)
              {
                if (string.Compare(item.Text, targetNode.ItemName, true) == 0)
                {
                  //single selected object address is used already
                  ResourceManager UIResources = StaticFunctions.Access2API.Resources.WinUIStrings;
                  ResourceManager CommonResources = StaticFunctions.Access2API.Resources.CommonStrings;
                  System.Windows.Forms.MessageBox.Show(string.Format(UIResources.GetString("MessageNameIsInUse"),
                    CommonResources.GetString(((ItemTypes)(targetNode.MyType)).ToString()),
                    targetNode.ItemName), UIResources.GetString("MessageboxInfo"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                  return;
                }
              }
              // The choice between copy and move comes from the effect DragOver set. A copy is a
              // new structure from CopyStructure, and the original stays where it is.
              if (dea.Effect == DragDropEffects.Copy)
              {
                targetNode = StaticFunctions.Access2API.InfrastructureOperations.CopyStructure(targetNode, StaticFunctions.CurrentUser, _objConf);
              }
              else
              {
                // An object without a parent is a top-level entry, so it is held in LoadedObjects
                // rather than in another object's Childs. An object moved before, and not saved
                // since, stands below its NewParentIdentifier.
                string currentParent = string.IsNullOrWhiteSpace(targetNode.NewParentIdentifier) ? targetNode.ParentIdentifier : targetNode.NewParentIdentifier;
                // A top-level object is detached from LoadedObjects; otherwise it is removed from
                // its current parent's Childs list.
                if (string.IsNullOrWhiteSpace(currentParent))
                {
                  LoadedObjects.Remove(targetNode.Identifier);
                }
                else if (_infObjects.ContainsKey(currentParent))
                  for (int i = 0; i < _infObjects[currentParent].Childs.Count; i++)
                  {
                    if (_infObjects[currentParent].Childs[i].Identifier == targetNode.Identifier)
                    {
                      _infObjects[currentParent].Childs.RemoveAt(i);
                      break;
                    }
                  }
                targetNode.NewParentIdentifier = TargetObject.Identifier;
              }
              // An object that is still IsNew keeps that mark.
              if (targetNode.TypeOfChange != ChangeTypes.IsNew) targetNode.TypeOfChange = ChangeTypes.IsChanged;
              targetNode.NewParentIdentifier = TargetObject.Identifier;
              // The dragged or copied object is appended to the target's live Childs list. The
              // rebuild that follows shows it in the new place.
              TargetObject.Childs.Add(targetNode);
              IsValidObject = true;
            }
          }
      #endregion
        }
        #region printer objekt zuordnen
        // Printer handling runs only when the text contains the printer splitter after position 0
        // and the target type can hold printers.
        if (SourceID.IndexOf(Constants.PrinterDragAndDropSplitter) > 0 && _objConf.ContainsKey(TargetObject.MyType) && _objConf[TargetObject.MyType].CanContainPrinters)
        {
          // The text is split into lines, so several printers can come in one drop. Each line is
          // either "parent|id" or a bare identifier.
          string[] tmpArray = SourceID.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
          foreach (string item in tmpArray)
          {
            Pos = item.IndexOf(Constants.PrinterDragAndDropSplitter);
            strID = item;
            if (Pos > 0)
            {
              // A line whose parent part is the root or an object node came from the admin tree.
              // Reassignment then goes ahead without asking, and the flag stays set for all later
              // lines.
              if (item.Substring(0, Constants.TREEVIEW_ID_LENGTH) == Constants.ROOT_ID || item.Substring(0, Constants.TYPE_PREFIX_LENGTH) == Constants.ID_TYP_INFRASTRUCTUREOBJECT) NotifyMe = true;

              strID = strID.Substring(Pos + 1);
            }
            strID = strID.Replace(Constants.ID_TYP_PRINTEROBJECT, string.Empty);
            if (StaticFunctions.DataAccess.PrinterObjects.ContainsKey(strID))
            {
              // A printer the target already lists is not added again.
              if (!TargetObject.PrinterIDs.Contains(strID))
              {
                string tmpOldAssignedInfrastructureObjectID = StaticFunctions.DataAccess.PrinterObjects[strID].InfrastructureParent;
                if (!string.IsNullOrEmpty(tmpOldAssignedInfrastructureObjectID))
                {
                  // The user is asked at most once per drop, and the answer applies to every later
                  // printer that already has a parent.
                  if (DoWithGroup && !NotifyMe)
                  {
                    ResourceManager UIResources = StaticFunctions.Access2API.Resources.WinUIStrings;
                    ContinueWithGroup = System.Windows.Forms.MessageBox.Show(string.Format(UIResources.GetString("QuestionDeletePrinterAllocation"), System.Environment.NewLine),
                        UIResources.GetString("MessageboxQuestion"),
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
                    DoWithGroup = false;
                  }
                }
                // The printer moves when it came from the admin tree, when the user agreed, or
                // when it had no parent before.
                if (NotifyMe || ContinueWithGroup || string.IsNullOrEmpty(tmpOldAssignedInfrastructureObjectID))
                {
                  if (_infObjects.ContainsKey(tmpOldAssignedInfrastructureObjectID))
                    _infObjects[tmpOldAssignedInfrastructureObjectID].PrinterIDs.Remove(strID);
                  TargetObject.PrinterIDs.Add(strID);
                  if (TargetObject.TypeOfChange != ChangeTypes.IsNew)
                    TargetObject.TypeOfChange = ChangeTypes.IsChanged;
                }
              }
              // The printer's parent and change mark are updated when the target lists it, also when
              // it already did; a printer whose move the user declined keeps its location.
              if (TargetObject.PrinterIDs.Contains(strID))
              {
                StaticFunctions.DataAccess.PrinterObjects[strID].InfrastructureParent = TargetObject.Identifier;
                StaticFunctions.DataAccess.PrinterObjects[strID].TypeOfChange = ChangeTypes.IsChanged;
                StaticFunctions.UI2API.DisplayPrinterPropertiesChanged(null, new PrinterObjectChangedEventArgs(strID));
              }
            }
          }
          // Any printer drop onto a printer-capable target counts as valid, even when nothing
          // changed, so the views are rebuilt.
          IsValidObject = true;
        }
        #endregion
        if (IsValidObject)
        {
          // Both views are rebuilt from _LoadedObjects, so the objects DragDrop changed above show
          // up in the new places.
          BuildOptions tmpOptions = new BuildOptions();
          tmpOptions.AdminView = true;
          tmpOptions.UserView = true;
          tmpOptions.Objects = _LoadedObjects;
          ((UIControls.IDisplayInfrastructure)StaticFunctions.UI2API).ShowObjects(tmpOptions);
        }
      }
      catch (Exception ex)
      {
        StaticFunctions.LogError(ex);
      }
    }

    /// <summary>
    /// Drop on the admin tree, targeting the node under the cursor.
    /// </summary>
    internal void AdminInfrastructure_DragDrop(object sender, DragEventArgs dea)
    {
      try
      {
        TreeNode TargetNode = StaticFunctions.UI2API.MainFormInstance.AdminInfrastructureControl.GetNode(dea.X, dea.Y);
        DragDrop(dea, TargetNode);
      }
      catch (Exception ex)
      {
        StaticFunctions.LogError(ex);
      }
    }

    /// <summary>
    /// Drop on the printer list, targeting the admin tree's current selection.
    /// </summary>
    internal void AdminInfrastructurePrinterList_DragDrop(object sender, DragEventArgs dea)
    {
      try
      {
        TreeNode TargetNode = StaticFunctions.UI2API.MainFormInstance.AdminInfrastructureControl.SelectedNode;
        DragDrop(dea, TargetNode);
      }
      catch (Exception ex)
      {
        StaticFunctions.LogError(ex);
      }
    }

    /// <summary>
    /// Nothing can be dragged in read-only mode. Only printer nodes outside the trash can be
    /// dragged, and the text is the bare printer identifier, without a parent part or splitter.
    /// </summary>
    internal void UserInfrastructure_BeginDrag(object sender, ItemDragEventArgs e)
    {
      try
      {
        if (StaticFunctions.IsReadOnly) return;
        if (e.Item == null || ((TreeNode)e.Item).Tag == null) return;
        if (IsPrinterObjectNode((TreeNode)e.Item) && !IsTrashNode(((TreeNode)e.Item).Parent))
          ((TreeView)sender).DoDragDrop(((TreeNode)e.Item).Tag.ToString().Replace(Constants.ID_TYP_PRINTEROBJECT, string.Empty), DragDropEffects.All);
      }
      catch (Exception ex)
      {
        StaticFunctions.LogError(ex);
      }
    }

    #endregion Drag & Drop

    #region Classes

    /// <summary>
    /// Input for one build. TrashNode collects removed printers, Images is the lazily filled image
    /// cache, and the two flags decide which trees get nodes. LoadInfrastructureChilds never reads
    /// Objects; DragDrop fills it for ShowObjects.
    /// </summary>
    internal class BuildOptions
    {
      internal TreeNode TrashNode;
      internal bool UserView;
      internal bool AdminView;
      internal SortedDictionary<string, Image> Images;
      internal Dictionary<string, InfrastructureObject> Objects;
    }
    #endregion Classes
  }
}
