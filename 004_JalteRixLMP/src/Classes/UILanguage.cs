using System.Globalization;

namespace JalteRix.LMP.Classes
{
	/// <summary>
	/// Represents a UI language and object culture as well
	/// </summary>
	public class UILanguage
	{
		private string _Name;
		/// <summary>
		/// The displayed language text
		/// </summary>
		public string Displayname
		{
			get { return _Name; }
			set { _Name = value; }
		}

		private CultureInfo _Culture;
		/// <summary>
		/// The culture of the language
		/// </summary>
		public CultureInfo Culture
		{
			get { return _Culture; }
			set { _Culture = value; }
		}
	}
}
