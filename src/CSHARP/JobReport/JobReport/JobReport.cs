/*
 * Sets up and runs the job statistics report. Run reads the application type and configuration,
 * and builds an INI file factory. It then wires the job chooser, the options dialog, the data
 * sources and a JobReportBuilder into a StandardsReportController, whose Run drives the report.
 * Any exception raised during setup or that run is shown in an error popup rather than passed to
 * the caller. A nested NUnit fixture checks the localized title and compares JobReport.xml in the
 * temp folder with an expected document.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using ATSIICore;
using ATSIICore.Data;
using ATSIICore.Jobs;
using ATSIICore.Report;
using ATSIICore.Report.Data;
using ATSIICore.UI;
using GenericGUI;
using JobReport.Report;
using NUnit.Framework;
using XRite.Localization;
using XRite.Utility;
using XRite.Utility.IniFile;
using XRite.Utility.Reporting;
using ModelJobChooser = ATSIICore.Data.ModelJobChooser;

namespace JobReport
{
    public class JobReport : IReport
    {
        public string GetName()
        {
            return ((ResourceBundle)ResourceBundleReport.GetResourceBundle()).GetString("Job Statistics Report");
        }

        public void Run(IWin32Window parent)
        {
            try
            {
                // The same application type feeds the Komori check, the configuration settings and
                // the file location helper, so all three agree on which installation is being
                // served.
                var appType = new ApplicationTypeModel().ApplicationType;
                bool isKomoriApplication = new AUIUtility(new KomoriApplicationLevel(), appType).IsKomoriApplication();
                IConfigurationSettings configurationSettings = ConfigurationSettingsFactory.GetConfigurationSettings(appType);
                
                // This one factory reads the reportable attribute types and JobReport.ini, and it
                // is also handed to the controller, so every INI lookup resolves through the same
                // location helper.
                INIFileFactory iniFileFactory = new INIFileFactory(new FileLocationHelper(isKomoriApplication, appType, configurationSettings.IsDensityOnly()));
                
                Dictionary<EAttributeType, bool> reportableAttributeTypes = ReportBuilderHelper.GetReportAttributeTypesFromLocalMachineConfiguration(iniFileFactory);
                FrmJobChooserView chooserView = new FrmJobChooserView();
                Shower chooserShower = new Shower(chooserView);
                // ModelJobChooser resolves to ATSIICore.Data.ModelJobChooser through the using
                // alias at the top of the file.
                ModelJobChooser chooserModel = new ModelJobChooser(new ATSIICore.JobList.JobListFactory().CreateJobList());
                // The controller is built only for what its constructor does with the view, model
                // and shower; no reference to it is kept here.
                new ControllerJobChooser(chooserView, chooserModel, chooserShower);
                
                FrmReportOptions dlgOptions = new FrmReportOptions();
                
                // This wait dialog has no owner window and is shared by the JobLocker and the
                // StandardsReportController.
                ShowerWaitDialog shower = new ShowerWaitDialog(null);
                
                var jobDataSourceFactory = 
                    new JobDataSourceFactory();
                
                IJobDataSource jobDataSource = jobDataSourceFactory.CreateJobDataSource();
                ReportGenerator reportGenerator = new ReportGenerator("JobReport");
                IJobColorResultCalculator calculator = new JobColorResultCalculator();
                var averager = new JobColorResultsAverager(calculator);
                var reportDataSourceFactory =
                    new ReportDataSourceFactory();
                
                IDBJobReportDataSource jobReportDataSource = 
                    reportDataSourceFactory.CreateJobReportDataSource();

                // This one instance goes both into the ReportBuilderHelper and directly into the
                // JobReportBuilder, so both read job information over the same SQL connection.
                DBJobInformationDataSource jobInformationDataSource =
                    new DBJobInformationDataSource(ATSIICore.ATSIIAppsHelper.GetSqlConnection());
                
                // GetName() supplies the report title, which the test expects to appear as the
                // Common element of the generated XML.
                IReportBuilder builder = new JobReportBuilder(new ReportBuilderHelper(GetName(),
                    jobInformationDataSource, jobReportDataSource, averager, calculator),
                    jobInformationDataSource);
                
                ReportOptionsModel reportoptions = new ReportOptionsModel();

                IFormattedINIFile iniFile = iniFileFactory.CreateINIFile("JobReport.ini");

                
                IReportOptionsDialogShower reportOptionsShower =
                    new ReportOptionsDialogShower(reportableAttributeTypes, reportoptions, dlgOptions, iniFile, parent);
                
                ReportDensityOnlyController reportDensityOnlyController =
                    new ReportDensityOnlyController(jobDataSourceFactory);
                IJobLocker jobLocker = new JobLocker(jobDataSource, shower);
                
                new StandardsReportController(chooserView, jobDataSource,
                    FileFinder.GetReportStylesFullPath(), reportGenerator, iniFileFactory, reportDataSourceFactory,
                    builder, reportableAttributeTypes, reportOptionsShower,
                    reportDensityOnlyController, shower, jobLocker).Run();
            }
            catch (Exception ex)
            {
                // The exception message is shown to the user, and the exception itself is passed
                // along with it to the popup.
                Shower.PopupErrorMessageBox(ex.Message, ex);
            }
        }

        [TestFixture]
        public class ReportTest
        {
            private JobReport m_report;

            [SetUp]
            public void SetUp()
            {
                m_report = new JobReport();
            }

            [Test]
            public void TestGetName()
            {
                Assert.AreEqual("Job Statistics Report", m_report.GetName());
            }

            [Test]
            public void TestRun()
            {
                // Console input is set to "7" before Run, and the expected XML carries job="7".
                Console.SetIn(new StringReader("7"));
                m_report.Run(null);
                Assert.AreEqual("<Report job=\"7\"><Common>Job Statistics Report</Common><ColorPatchMap /><FrontSheet /><FrontColors><Density /><Lab /></FrontColors><BackSheet /><BackColors><Density /><Lab /></BackColors><JobStatus /></Report>",
                    File.ReadAllText(Path.GetTempPath() + "JobReport.xml"));
            }
        }
    }
}
