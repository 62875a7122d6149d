namespace JalteRix.SharedComponents.ActiveDirectory
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Represents an Active Directory group's members.
    /// </summary>
    public struct ObjectMembers
    {
        public ADObject Object;
        public Dictionary<string, ADObject> Members;

        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectMembers"/> struct.
        /// </summary>
        /// <param name="theGroup">The group.</param>
        /// <param name="theMembers">The members.</param>
        public ObjectMembers(ADObject theGroup, Dictionary<string, ADObject> theMembers)
        {
            this.Object = theGroup;
            this.Members = theMembers;
        }
    }

    /// <summary>
    /// Represents a helper class for quickly searching ADObjects.
    /// </summary>
    public class ADSearchHelper
    {
        private Dictionary<string, ADObject> _DNObjects;
        private Dictionary<string, ObjectMembers> _SidObjects;
        private ADObject _BaseObject;

        /// <summary>
        /// Initializes a new instance of the <see cref="ADSearchHelper"/> class.
        /// </summary>
        /// <param name="theObject">The object.</param>
        public ADSearchHelper(ADObject theObject)
        {
            // A null base object is rejected, because every lookup goes through it.
            if (theObject != null)
            {
                this._BaseObject = theObject;
                this._SidObjects = new Dictionary<string, ObjectMembers>();
                this._DNObjects = new Dictionary<string, ADObject>();
            }
            else
            {
                throw new ArgumentNullException();
            }
        }

        /// <summary>
        /// Gets a group.
        /// </summary>
        /// <param name="theSDDL">The SDDL of the group.</param>
        /// <returns>The group if found</returns>
        public ADGroup GetGroup(string theSDDL)
        {
            ADGroup group = null;
            if (this._SidObjects.ContainsKey(theSDDL))
            {
                ADObject o = this._SidObjects[theSDDL].Object;
                if (o is ADGroup)
                {
                    return o as ADGroup;
                }
            }
            else
            {
                // Adds the entry without members. Members are filled in later by GetGroupMembers.
                group = this.AddGroup(theSDDL);
            }
            return group;
        }

        /// <summary>
        /// Gets an object.
        /// </summary>
        /// <param name="theSDDL">The SDDL.</param>
        /// <returns>The object if found.</returns>
        public ADObject GetObject(string theSDDL)
        {
            ADObject item = null;
            if (this._SidObjects.ContainsKey(theSDDL))
            {
                item = this._SidObjects[theSDDL].Object;
            }
            else
            {
                // Non-group results that do not implement ISid are returned without being cached,
                // so they are looked up again next time.
                item = this.AddObject(theSDDL);
            }
            return item;
        }

        /// <summary>
        /// Gets the group members - adds a group if not found.
        /// </summary>
        /// <param name="theSDDL">The SDDL of the group</param>
        /// <returns>Either the cached object or a newly created</returns>
        public Dictionary<string, ADObject> GetGroupMembers(string theSDDL)
        {
            Dictionary<string, ADObject> members = new Dictionary<string, ADObject>();
            if (!this._SidObjects.ContainsKey(theSDDL))
            {
                // AddObject already expands a newly found group, so no second lookup is needed on
                // this path.
                ADObject added = this.AddObject(theSDDL);
                if (!(added is ADGroup))
                {
                    return null;
                }
                return this._SidObjects[(added as ADGroup).SDDL].Members;
            }
            else if ((this._SidObjects[theSDDL].Members == null) && (this._SidObjects[theSDDL].Object is ADGroup))
            {
                ADGroup group = this._SidObjects[theSDDL].Object as ADGroup;
                this._SidObjects.Remove(theSDDL);
                ObjectMembers gm = new ObjectMembers(group, group.GetNestedMembers());
                // Keyed by group.SDDL. The lookup on the return line assumes this equals theSDDL.
                this._SidObjects.Add(group.SDDL, gm);
            }
            // Only reached when theSDDL was already in the cache.
            return this._SidObjects[theSDDL].Members;
        }

        /// <summary>
        /// Adds a group.
        /// </summary>
        /// <param name="theSDDL">The SDDL of the group.</param>
        /// <returns>The added group - null on error.</returns>
        private ADGroup AddGroup(string theSDDL)
        {
            ADGroup item = null;

            ADObject obj = this._BaseObject.GetObjectBySid(theSDDL);
            if (obj is ADGroup)
            {
                item = obj as ADGroup;
                ObjectMembers gm = new ObjectMembers(item, null);
                // Dictionary.Add throws if another key path has already cached this SID.
                this._SidObjects.Add(item.SDDL, gm);
            }
            return item;
        }

        /// <summary>
        /// Adds the object.
        /// </summary>
        /// <param name="theSDDL">The SDDL.</param>
        /// <returns>The added object - null on error.</returns>
        private ADObject AddObject(string theSDDL)
        {
            ADObject item = this._BaseObject.GetObjectBySid(theSDDL);
            if (item is ADGroup)
            {
                ADGroup group = item as ADGroup;
                // A group is expanded at once, so this can be costly for large nested groups.
                ObjectMembers gm = new ObjectMembers(group, group.GetNestedMembers());
                this._SidObjects.Add(group.SDDL, gm);
            }
            else if (item is ISid)
            {
                ObjectMembers gm = new ObjectMembers(item, null);
                this._SidObjects.Add((item as ISid).SDDL, gm);
            }
            return item;
        }

        /// <summary>
        /// Gets the object by its DN.
        /// </summary>
        /// <param name="theDN">The DN.</param>
        /// <returns>The object if found</returns>
        public ADObject GetObjectByDN(string theDN)
        {
            ADObject item = null;
            if (this._DNObjects.ContainsKey(theDN))
            {
                item = this._DNObjects[theDN];
            }
            return item;
        }

        /// <summary>
        /// Adds the object by its DN.
        /// </summary>
        /// <param name="theDN">The DN.</param>
        /// <param name="theObj">The obj.</param>
        public void AddObjectByDN(string theDN, ADObject theObj)
        {
            if ((theObj != null) && (!string.IsNullOrEmpty(theDN)))
            {
                // Add throws when the DN is already present, and null or empty input is silently
                // ignored.
                this._DNObjects.Add(theDN, theObj);
            }
        }
    }
}
