namespace JalteRix.LMP.Classes
{
	/// <summary>
	/// Represents a UI language and object culture as well
	/// </summary>
	public class UILanguage
	{
	}
}
