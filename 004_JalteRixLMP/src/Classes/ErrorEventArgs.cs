/*
 * Carries an exception as event data, exposed read-only through OccurredException.
 */
using System;

namespace JalteRix.LMP.Classes
{
	public class ErrorEventArgs : EventArgs
	{
		#region Constructors & Methods

		private Exception _ex;

		public ErrorEventArgs(Exception ex)
		{
			_ex = ex;
		}

		public Exception OccurredException
		{
			get { return _ex; }
		}
		#endregion
	}
}
