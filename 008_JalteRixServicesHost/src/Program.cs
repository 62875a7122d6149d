using System.ServiceProcess;

namespace JalteRix.Services.Host
{
	static class Program
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		static void Main()
		{
			ServiceBase[] ServicesToRun;
			ServicesToRun = new ServiceBase[] 
			{ 
				new HostService() 
			};
			// Blocks until the service stops; the service control manager calls OnStart and
			// OnStop.
			ServiceBase.Run(ServicesToRun);
		}
	}
}
