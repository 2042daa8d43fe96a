/*
 * Adds a flag test to MyRaycastType: Contains is true when every bit of type is also set in
 * container.
 */
namespace ZendaRa.StrategyGameKit
{
	/// <summary>
	/// Convenience extensions
	/// </summary>
	public static class MyRaycastTypeExtensions
	{
		public static bool Contains(this MyRaycastType container, MyRaycastType type)
		{
			bool isContained = false;

			if ((container & type) == type)
			{
				isContained = true;
			}

			return isContained;
		}
	}
}
