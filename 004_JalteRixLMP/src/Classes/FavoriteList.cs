/*
 * Describes a typed favourite-printer list with an owner and an active flag. Printers and
 * RemovedPrinters are null after Clear, and Copy deep-copies each printer. Clear4Update followed
 * by FillEmptyProperties supports partial updates. Fields still holding their cleared markers are
 * taken from an existing list, and _IsActiveInit records whether IsActive was assigned after
 * Clear.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using JalteRix.LMP.Common;

namespace JalteRix.LMP.Classes
{
	[DataContractAttribute]
	public class FavoriteList : BaseObjectClass
	{
		#region Constructor & Methods

		private ListTypes _type;
		private bool _IsActive;
		/// <summary>
		/// True only from Clear until the IsActive setter next runs. This lets FillEmptyProperties
		/// tell an unset false from an explicitly assigned false.
		/// </summary>
		private bool _IsActiveInit;
		private string _ListOwner;
		private string _ListOwnerName;
		private List<FavoritePrinter> _Printers;
		private List<FavoritePrinter> _RemovedPrinters;

		[DataMemberAttribute]
		public bool IsActive
		{
			get { return _IsActive; }
			set 
			{
				_IsActive = value;
				_IsActiveInit = false;
			}
		}

		[DataMemberAttribute]
		public string ListOwnerDisplayname
		{
			get { return _ListOwnerName; }
			set { _ListOwnerName = value; }
		}

		[DataMemberAttribute]
		public string ListOwnerID
		{
			get { return _ListOwner; }
			set { _ListOwner = value; }
		}

		[DataMemberAttribute]
		public ListTypes ListType
		{
			get { return _type; }
			set { _type = value; }
		}

		[DataMemberAttribute]
		public List<FavoritePrinter> Printers
		{
			get { return _Printers; }
			set { _Printers = value; }
		}

		[DataMemberAttribute]
		public List<FavoritePrinter> RemovedPrinters
		{
			get { return _RemovedPrinters; }
			set { _RemovedPrinters = value; }
		}
		
		public FavoriteList()
		{
			//Sets the member to empty values
			Clear();

			//Sets to a specific object type
			MyType = ItemTypes.FavoriteList;
		}
		
		public override void Clear()
		{
			base.Clear();
			IsActive = false;
			// Set after IsActive, whose setter clears it, so FillEmptyProperties fills IsActive.
			_IsActiveInit = true;
			ListOwnerID = string.Empty;
			ListOwnerDisplayname = string.Empty;
			Printers = null;
			RemovedPrinters = null;
			ListType = ListTypes.None;
		}

		public void Clear4Update()
		{
			this.Clear();
			// Null rather than empty marks these as not supplied, so FillEmptyProperties fills
			// them. An empty Description or ListOwnerID set by a caller is kept. An empty
			// ListOwnerDisplayname is still filled, because that check uses IsNullOrWhiteSpace.
			Description = null;
			ListOwnerID = null;
			ListOwnerDisplayname = null;
		}

		public override object Clone()
		{
			return Copy();
		}

		public FavoriteList Copy()
		{
			FavoriteList newcop = new FavoriteList();

			newcop.CopyProperties(this);
			// Assigning IsActive clears the copy's _IsActiveInit, so the copy counts as set even
			// when the source was freshly cleared.
			newcop.IsActive = IsActive;
			newcop.ListType = ListType;
			newcop.ListOwnerID = ListOwnerID;
			newcop.ListOwnerDisplayname = ListOwnerDisplayname;
			if (Printers != null)
			{
				newcop.Printers = new List<FavoritePrinter>();
				foreach(FavoritePrinter FPC in Printers)
				{
					newcop.Printers.Add(FPC.Copy());
				}
			}
			if (RemovedPrinters != null)
			{
				newcop.RemovedPrinters = new List<FavoritePrinter>();
				foreach (FavoritePrinter FPC in RemovedPrinters)
				{
					newcop.RemovedPrinters.Add(FPC.Copy());
				}
			}

			return newcop;
		}

		/// <summary>
		/// Calls the base class's Copy rather than this class's Copy, which hides it. The result is
		/// typed as BaseObjectClass.
		/// </summary>
		public BaseObjectClass CopyTo()
		{
			return base.Copy();
		}

		public override bool IsValid()
		{
			return (!string.IsNullOrEmpty(ItemName) && ListType != ListTypes.None);
		}

		/// <summary>
		/// Example: after Clear4Update, the caller sets ItemName to "X" and IsActive to false.
		/// Filling from a list with Description "D" and IsActive true gives ItemName "X",
		/// Description "D" and IsActive false, because the setter cleared _IsActiveInit.
		/// </summary>
		public void FillEmptyProperties(FavoriteList FilledObject)
		{
			if (string.IsNullOrWhiteSpace(ItemName))
			{
				ItemName = FilledObject.ItemName;
			}

			if (string.IsNullOrWhiteSpace(SavedName))
			{
				// SavedName is filled from the other list's ItemName, not from its SavedName.
				SavedName = FilledObject.ItemName;
			}

			if (Description == null)
			{
				Description = FilledObject.Description;
			}

			if (ListOwnerID == null)
			{
				ListOwnerID = FilledObject.ListOwnerID;
			}

			if (string.IsNullOrWhiteSpace(ListOwnerDisplayname))
			{
				ListOwnerDisplayname = FilledObject.ListOwnerDisplayname;
			}

			if (_IsActiveInit)
			{
				IsActive = FilledObject.IsActive;
			}

			if (ListType == ListTypes.None)
			{
				ListType = FilledObject.ListType;
			}
		}
	#endregion
	}
}
