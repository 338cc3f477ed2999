using System.Collections;

namespace mud.utility
{
	/// <summary>
	/// A pending ResourceLoader callback and the arguments it is called with.
	/// </summary>
	public class SignalObject
	{
		public SIGNAL signal;
		public Hashtable args;
	}
}
