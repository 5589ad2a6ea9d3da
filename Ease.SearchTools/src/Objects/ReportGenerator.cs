/*
 * Declares ReportGenerator, with a constant of 1.25 and a parameterless constructor, and
 * ReportGeneratorHelper, whose private constructor keeps other types from creating it.
 */
using Ease.SearchTools.RDLCObjects;

namespace Ease.SearchTools.Objects
{
	public class ReportGenerator
    {
        const double _slColumnWidth = 1.25;

        public ReportGenerator()
        {
        }

        public void ReportOutput(int OutputType)
        {
        }
    }

    class ReportGeneratorHelper
    {
        private ReportGeneratorHelper()
        {
            
        }
    }
}
