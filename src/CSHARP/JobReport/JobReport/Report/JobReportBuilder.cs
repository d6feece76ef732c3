/*
 * Produces a job report's XML document by calling a ReportBuilderHelper through a fixed sequence
 * of steps. Each step builds on state set up by InitReport. The order of the calls decides the
 * order of the report's sections.
 */
using System.Xml;
using ATSIICore.Report;
using XRite.Utility.Collections;

namespace JobReport.Report
{
    public class JobReportBuilder : IReportBuilder
    {
        private readonly ReportBuilderHelper helper;
        private readonly DBJobInformationDataSource jobInformationDataSource;

        public JobReportBuilder(ReportBuilderHelper helper, DBJobInformationDataSource jobInformationDataSource)
        {
            this.helper = helper;
            this.jobInformationDataSource = jobInformationDataSource;
        }

        public XmlDocument GenerateReport(int jobId, Set attributes)
        {
            helper.InitReport(jobId, attributes);
            helper.CreateCommonElements();
            helper.CreateColorPatchMap();
            
            helper.CreateFrontSheetInformation();
            // true builds the front-side colors and false the back-side colors; each call follows
            // its sheet's information, giving the FrontSheet, FrontColors, BackSheet, BackColors
            // order seen in the test's expected XML.
            helper.CreateAllColorElements(true);
            helper.CreateBackSheetInformation();
            helper.CreateAllColorElements(false);

            // The job status element comes last, after both sides, and GetXmlDocument then returns
            // the document the helper has built.
            helper.CreateJobStatusElement();

            return helper.GetXmlDocument();
        }

        public void PrepareForReport(string fileName)
        {
            //nothing to do for this report
        }
    }
}
