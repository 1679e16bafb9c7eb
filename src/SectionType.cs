/*
 * Lists the kinds of report section; a table section's constructor passes its kind to the base
 * class.
 */
namespace Syrofen.Reporting
{
	public enum SectionType
	{
		ScenarioSummary,
		HydraulicSummary,
		WaterQuality,
		NetworkInventory,
		TransientNetworkInventory,
		PressurePipeInventory,
		ConduitInventory,
		LateralInventory,
		Table,
		Graph,
		Profile
	}
}
