namespace RENBEMEX.Common
{
	/// <summary>
	/// An trace message flow type 
	/// </summary>
	public enum MessageFlowType
	{
		/// <summary>
		/// In the System
		/// </summary>
		In,

		/// <summary>
		/// Out of the System
		/// </summary>
		Out
	};
}
