/*
 * Holds the settings for one profile image section of a report. The profile, graph type,
 * alignment, time step and share of page width are stored as given. The aspect ratio string is
 * split into an integer width and height when the object is built. All values are read-only after
 * construction.
 */
using System;
using System.Globalization;
using Syrofen.Domain;
using Syrofen.Framework.Application;
using Syrofen.Support.Support;

namespace Syrofen.Reporting
{
    public class TRVProfileImageReportSection : ReportSectionBase
    {
        private string m_sectionTitle;

        public TRVProfileImageReportSection(IDomainProject domainProject, int scenarioID, string sectionTitle, int profileID, int graphType, string aspectRatio, ReportingAlignment alignment, double widthOfPageFactor, int timeStepIndex, double timeInSeconds)
            : base(domainProject, scenarioID, SectionType.Profile)
        {
            m_sectionTitle = sectionTitle;
            ProfileID = profileID;
            GraphType = graphType;
            Alignment = alignment;
            TimeStepIndex = timeStepIndex;
            TimeInSeconds = timeInSeconds;
            WidthOfPageFactor = widthOfPageFactor;
            ParseAspectRatio(aspectRatio);
        }

        public int GetScenarioID()
        {
            return ScenarioID;
        }


        public override string SectionTitle
        {
            get { return m_sectionTitle; }
        }

        public int ProfileID { get; private set; }

        public int GraphType { get; private set; }

        public ReportingAlignment Alignment { get; private set; }

        public int TimeStepIndex { get; private set; }

        public double TimeInSeconds { get; private set; }

        public int AspectRatioWidth { get; private set; }

        public int AspectRatioHeight { get; private set; }

        public double WidthOfPageFactor { get; private set; }

        /// <summary>
        /// Splits on ':' and parses each side with the invariant culture, so "16:9" gives width 16
        /// and height 9. A string that does not split into exactly two parts, such as "16" or
        /// "4:3:2", leaves both at zero. A non-numeric side makes int.Parse throw out of the
        /// constructor.
        /// </summary>
        private void ParseAspectRatio(string aspectRatio)
        {
            string[] aspectArray = aspectRatio.Split(new char[]{':'});
            if (aspectArray.Length == 2)
            {
                AspectRatioWidth = int.Parse(aspectArray[0], NumberStyles.Any, CultureInfo.InvariantCulture);
                AspectRatioHeight = int.Parse(aspectArray[1], NumberStyles.Any, CultureInfo.InvariantCulture);
            }
        }
    }
}
