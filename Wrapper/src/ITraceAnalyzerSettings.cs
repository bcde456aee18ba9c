namespace Wrapper
{
	/// <summary>
	/// Declared without a modifier, so it is internal to this assembly.
	/// </summary>
	interface ITraceAnalyzerSettings
	{
		void Init();

		/// <summary>
		/// Sets mode where devices will behave for decripting traces
		/// </summary>
		void SetTraceAnalyzerMode();
	}
}
