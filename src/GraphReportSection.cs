/*
 * Holds what a graph needs on the page: the graph model, an image stream and layout values, all
 * fixed at construction. It has no initialization step of its own, and its title is whatever the
 * caller passes. Program reads the stream's Length, so the stream must support it.
 */
using System.IO;
using Syrofen.Framework.Adapting;
using Syrofen.Framework.Application;

namespace Syrofen.Reporting
{
	/// <summary>
	/// A graph section: the graph model, its image and the page layout it was given.
	/// </summary>
	public class GraphReportSection : ReportSectionBase
	{
		private string m_sectionTitle;

		public GraphReportSection(IDomainProject domainProject, int scenarioID, string sectionTitle, IGraphModel graphModel, double widthOfPageFactor, string aspectRatio, ReportingAlignment alignment, Stream image)
			: base(domainProject, scenarioID, SectionType.Graph)
		{
			m_sectionTitle = sectionTitle;
			GraphModel = graphModel;
			WidthOfPageFactor = widthOfPageFactor;
			// The aspect ratio is kept as text, such as "16:9" as Program passes it.
			AspectRatio = aspectRatio;
			Alignment = alignment;
			Image = image;
		}

		public override string SectionTitle
		{
			get { return m_sectionTitle; }
		}

		public IGraphModel GraphModel { get; private set; }

		public double WidthOfPageFactor { get; private set; }

		public string AspectRatio { get; private set; }

		public ReportingAlignment Alignment { get; private set; }

		public Stream Image { get; private set; }
	}
}
