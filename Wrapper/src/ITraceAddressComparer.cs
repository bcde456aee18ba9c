namespace Wrapper
{
	/// <summary>
	/// It has no access modifier, so this interface defaults to internal.
	/// </summary>
	interface ITraceAddressComparer
	{
		/// <summary>
		/// Compares goal address with an address in the list
		/// </summary>
		bool Compare(TraceAddress x);
	}
}
