/*
 * Horizontal placement of a graph or image on the page.
 */
namespace Syrofen.Reporting
{
	public enum ReportingAlignment
	{
		Left,
		Center,
		Right
	}
}
