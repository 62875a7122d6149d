using System.Drawing;
using JalteRix.LMP.Common;

namespace JalteRix.LMP.Classes
{
	/// <summary>
	/// Country entry for display, pairing an enum id with a name and a flag image.
	/// </summary>
	public class Country
	{
		#region Constructor & Methods

		private string _Name;
		/// <summary>
		/// The displayed country text
		/// </summary>
		/// <value>The name of the displayed country text</value>
		public string Displayname
		{
			get { return _Name; }
			set { _Name = value; }
		}

		private Image _Flag;
		/// <summary>
		/// The country image
		/// </summary>
		/// <value>The country image</value>
		public Image CountryImage
		{
			get { return _Flag; }
			set { _Flag = value; }
		}

		private Countries _ID;
		/// <summary>
		/// The country identifier
		/// </summary>
		/// <value>The country identifier</value>
		public Countries CountryID
		{
			get { return _ID; }
			set { _ID = value; }
		}

		/// <summary>
		/// New entries start with Countries.None and no image.
		/// </summary>
		public Country()
		{
			this.Displayname = string.Empty;
			this.CountryID = Countries.None;
			CountryImage = null;
		}

		public Country Copy()
		{
			Country newCop = new Country();
			newCop.CountryID = this.CountryID;
			// The copy shares the same Image instance, so disposing it affects both entries.
			newCop.CountryImage = this.CountryImage;
			newCop.Displayname = this.Displayname;
			return newCop;
		}
		#endregion
	}
}
