/*
 * Graph report type: the constructor tags the report as a graph report and attaches a new chart
 * component, which GraphComponent exposes and lets callers replace.
 */
using System;

namespace Ease.SearchTools.RDLCObjects
{
    [Serializable]
    public class RDLGraphReport : RDLColumnBasedReport
    {
        private RDLChart _GraphComponent;

        public RDLGraphReport()
        {
            _GraphComponent = new RDLChart();
            ReportType = Ease.SearchTools.Objects.ReportTypeEnum.GraphReport;
        }

        /// <summary>
        /// The Graph Component.
        /// </summary>
        public RDLChart GraphComponent
        {
            get { return _GraphComponent; }
            set { _GraphComponent = value; }
        }
    }
}
