// Stand-in for the ATS II host program and its libraries (ATSIICore, GenericGUI, XRite.*): only what JobReport calls.
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using ATSIICore.Data;
using ATSIICore.Jobs;
using ATSIICore.Report;
using ATSIICore.Report.Data;
using ATSIICore.UI;
using GenericGUI;
using XRite.Localization;
using XRite.Utility.Collections;
using XRite.Utility.IniFile;
using XRite.Utility.Reporting;

namespace ATSIICore
{
    public class ApplicationTypeModel { public string ApplicationType = "ATSII"; }

    public class KomoriApplicationLevel { }

    public interface IConfigurationSettings { bool IsDensityOnly(); }

    public class ConfigurationSettingsFactory : IConfigurationSettings
    {
        public static IConfigurationSettings GetConfigurationSettings(string appType) { return new ConfigurationSettingsFactory(); }

        public bool IsDensityOnly() { return false; }
    }

    public class ATSIIAppsHelper { public static SqlConnection GetSqlConnection() { return new SqlConnection(); } }

    public class Program
    {
        // The host's part: lists each report of the assemblies named and runs it.
        public static void Main(string[] assemblies)
        {
            foreach (string assembly in assemblies)
            {
                foreach (Type type in Assembly.LoadFrom(assembly).GetTypes())
                {
                    if (typeof(IReport).IsAssignableFrom(type))
                    {
                        IReport report = (IReport)Activator.CreateInstance(type);
                        Console.WriteLine(report.GetName());
                        report.Run(null);
                    }
                }
            }
        }
    }
}

namespace ATSIICore.UI
{
    public class AUIUtility
    {
        public AUIUtility(KomoriApplicationLevel level, string appType) { }

        public bool IsKomoriApplication() { return false; }
    }

    public class FrmJobChooserView
    {
        public int ChooseJob()
        {
            Console.Write("Job: ");
            return int.Parse(Console.ReadLine());
        }
    }

    public class FrmReportOptions { }

    public class ShowerWaitDialog { public ShowerWaitDialog(Form owner) { } }

    public class ControllerJobChooser { public ControllerJobChooser(FrmJobChooserView view, ModelJobChooser model, Shower shower) { } }
}

namespace ATSIICore.Data
{
    public class ModelJobChooser { public ModelJobChooser(List<int> jobs) { } }
}

namespace ATSIICore.JobList
{
    public class JobListFactory { public List<int> CreateJobList() { return new List<int>(); } }
}

namespace ATSIICore.Jobs
{
    public interface IJobDataSource { }

    public interface IJobLocker { }

    public interface IJobColorResultCalculator { }

    public class JobDataSourceFactory : IJobDataSource { public IJobDataSource CreateJobDataSource() { return this; } }

    public class JobLocker : IJobLocker { public JobLocker(IJobDataSource source, ShowerWaitDialog shower) { } }

    public class JobColorResultCalculator : IJobColorResultCalculator { }

    public class JobColorResultsAverager { public JobColorResultsAverager(IJobColorResultCalculator calculator) { } }
}

namespace ATSIICore.Report.Data
{
    public interface IDBJobReportDataSource { }

    public class ReportDataSourceFactory : IDBJobReportDataSource { public IDBJobReportDataSource CreateJobReportDataSource() { return this; } }
}

namespace ATSIICore.Report
{
    public enum EAttributeType { Density, Lab }

    public interface IReport
    {
        string GetName();
        void Run(IWin32Window parent);
    }

    public interface IReportBuilder
    {
        XmlDocument GenerateReport(int jobId, Set attributes);
        void PrepareForReport(string fileName);
    }

    public interface IReportOptionsDialogShower { }

    public class ReportOptionsModel { }

    public class ResourceBundleReport { public static object GetResourceBundle() { return new ResourceBundle(); } }

    public class DBJobInformationDataSource { public DBJobInformationDataSource(SqlConnection connection) { } }

    public class ReportDensityOnlyController { public ReportDensityOnlyController(JobDataSourceFactory factory) { } }

    public class ReportOptionsDialogShower : IReportOptionsDialogShower
    {
        public ReportOptionsDialogShower(Dictionary<EAttributeType, bool> types, ReportOptionsModel model, FrmReportOptions dialog,
            IFormattedINIFile iniFile, IWin32Window parent) { }
    }

    public class ReportBuilderHelper
    {
        private readonly string name;
        private XmlDocument document;
        private Set attributes;

        public ReportBuilderHelper(string name, DBJobInformationDataSource jobInformation, IDBJobReportDataSource jobReport,
            JobColorResultsAverager averager, IJobColorResultCalculator calculator) { this.name = name; }

        public static Dictionary<EAttributeType, bool> GetReportAttributeTypesFromLocalMachineConfiguration(INIFileFactory factory)
        {
            return new Dictionary<EAttributeType, bool> { { EAttributeType.Density, true }, { EAttributeType.Lab, true } };
        }

        public void InitReport(int jobId, Set attributes)
        {
            this.attributes = attributes;
            document = new XmlDocument();
            document.LoadXml("<Report job=\"" + jobId + "\"/>");
        }

        public void CreateCommonElements() { AppendElement("Common").InnerText = name; }

        public void CreateColorPatchMap() { AppendElement("ColorPatchMap"); }

        public void CreateFrontSheetInformation() { AppendElement("FrontSheet"); }

        public void CreateBackSheetInformation() { AppendElement("BackSheet"); }

        public void CreateJobStatusElement() { AppendElement("JobStatus"); }

        public void CreateAllColorElements(bool front)
        {
            XmlElement colors = AppendElement(front ? "FrontColors" : "BackColors");
            foreach (object attribute in attributes)
            {
                colors.AppendChild(document.CreateElement(attribute.ToString()));
            }
        }

        public XmlDocument GetXmlDocument() { return document; }

        private XmlElement AppendElement(string elementName) { return (XmlElement)document.DocumentElement.AppendChild(document.CreateElement(elementName)); }
    }

    public class StandardsReportController
    {
        private readonly FrmJobChooserView chooserView;
        private readonly ReportGenerator reportGenerator;
        private readonly IReportBuilder builder;
        private readonly Dictionary<EAttributeType, bool> reportableAttributeTypes;

        public StandardsReportController(FrmJobChooserView chooserView, IJobDataSource jobDataSource, string reportStylesPath,
            ReportGenerator reportGenerator, INIFileFactory iniFileFactory, ReportDataSourceFactory reportDataSourceFactory,
            IReportBuilder builder, Dictionary<EAttributeType, bool> reportableAttributeTypes, IReportOptionsDialogShower reportOptionsShower,
            ReportDensityOnlyController reportDensityOnlyController, ShowerWaitDialog shower, IJobLocker jobLocker)
        {
            this.chooserView = chooserView;
            this.reportGenerator = reportGenerator;
            this.builder = builder;
            this.reportableAttributeTypes = reportableAttributeTypes;
        }

        public void Run()
        {
            int job = chooserView.ChooseJob();
            Set attributes = new Set();
            foreach (KeyValuePair<EAttributeType, bool> type in reportableAttributeTypes)
            {
                if (type.Value)
                {
                    attributes.Add(type.Key);
                }
            }
            builder.PrepareForReport(reportGenerator.FileName);
            reportGenerator.Generate(builder.GenerateReport(job, attributes));
        }
    }
}

namespace GenericGUI
{
    public class Shower
    {
        public Shower(FrmJobChooserView view) { }

        public static void PopupErrorMessageBox(string message, Exception ex) { Console.WriteLine(message); }
    }
}

namespace XRite.Localization
{
    public class ResourceBundle { public string GetString(string key) { return key; } }
}

namespace XRite.Utility
{
    public static class FileFinder { public static string GetReportStylesFullPath() { return "ReportStyles"; } }
}

namespace XRite.Utility.IniFile
{
    public interface IFormattedINIFile { }

    public class FileLocationHelper { public FileLocationHelper(bool isKomori, string appType, bool isDensityOnly) { } }

    public class INIFileFactory : IFormattedINIFile
    {
        public INIFileFactory(FileLocationHelper helper) { }

        public IFormattedINIFile CreateINIFile(string fileName) { return this; }
    }
}

namespace XRite.Utility.Reporting
{
    public class ReportGenerator
    {
        public readonly string FileName;

        public ReportGenerator(string name) { FileName = Path.GetTempPath() + name + ".xml"; }

        public void Generate(XmlDocument report)
        {
            File.WriteAllText(FileName, report.OuterXml);
            Console.WriteLine(FileName);
        }
    }
}

namespace XRite.Utility.Collections
{
    public class Set : List<object> { }
}
