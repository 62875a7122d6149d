/*
 * Registers the assembly as a PowerShell snap-in. Its name and vendor come from the executing
 * assembly's title and company attributes, with fixed fallback strings when those attributes are
 * absent.
 */
namespace JalteRix.LMP.LMPPSCmdLet
{
	using System;
	using System.Reflection;
	using System.ComponentModel;
	using System.Management.Automation;

	[RunInstaller(true)]
	public class LMPCmdLet : PSSnapIn
	{
		public LMPCmdLet() : base()
		{
		}

		public override string Name
		{
			get
			{
				// Scans every assembly-level attribute and returns the first exact
				// AssemblyTitleAttribute match, falling through to the literal name only when none
				// exists.
				foreach (System.Attribute atr in System.Attribute.GetCustomAttributes(Assembly.GetExecutingAssembly()))
					if (atr.GetType() == typeof(System.Reflection.AssemblyTitleAttribute))
						return ((AssemblyTitleAttribute)atr).Title;
				return "LMPPSCmdLet";
			}
		}

		public override string Vendor
		{
			get
			{
				foreach (System.Attribute atr in System.Attribute.GetCustomAttributes(Assembly.GetExecutingAssembly()))
					if (atr.GetType() == typeof(System.Reflection.AssemblyCompanyAttribute))
						return ((AssemblyCompanyAttribute)atr).Company;
				return "JalteRix AG";
			}
		}

		public override string Description
		{
			get
			{
				return "LocateMyPrinters PowerShell Commands";
			}
		}
	}
}
