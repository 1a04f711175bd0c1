// Stand-in for the report viewer (Microsoft.Reporting.WinForms), a renderer: a plain control that
// loads the embedded report named in LocalReport.ReportEmbeddedResource and shows, for each data
// set the report declares, the rows of the data source of that name.
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Microsoft.Reporting.WinForms
{
    public enum ProcessingMode { Local, Remote }
    public enum DisplayMode { Normal, PrintLayout }
    public enum ZoomMode { FullPage, PageWidth, Percent }

    public class ReportDataSource
    {
        public ReportDataSource(string name, object value) { Name = name; Value = value; }
        public string Name { get; set; }
        public object Value { get; set; }
    }

    public class ReportDataSourceCollection : Collection<ReportDataSource> { }

    public class LocalReport
    {
        public LocalReport() { DataSources = new ReportDataSourceCollection(); }
        public string ReportEmbeddedResource { get; set; }
        public bool EnableExternalImages { get; set; }
        public ReportDataSourceCollection DataSources { get; private set; }

        /// <summary>The names of the data sets the embedded report declares.</summary>
        internal string[] DataSetNames()
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (assembly.IsDynamic) continue;
                using (Stream stream = assembly.GetManifestResourceStream(ReportEmbeddedResource))
                {
                    if (stream == null) continue;
                    XDocument report = XDocument.Load(stream);
                    return Array.ConvertAll(new System.Collections.Generic.List<XElement>(report.Root.Descendants(report.Root.Name.Namespace + "DataSet")).ToArray(),
                        e => (string)e.Attribute("Name"));
                }
            }
            throw new InvalidOperationException("The report '" + ReportEmbeddedResource + "' is not embedded.");
        }
    }

    public class ReportViewer : UserControl
    {
        public ReportViewer()
        {
            LocalReport = new LocalReport();
            AutoScroll = true;
        }

        public LocalReport LocalReport { get; private set; }
        public ProcessingMode ProcessingMode { get; set; }
        public ZoomMode ZoomMode { get; set; }
        public int ZoomPercent { get; set; }
        public bool PromptAreaCollapsed { get; set; }

        public void Reset()
        {
            LocalReport = new LocalReport();
            Controls.Clear();
        }

        /// <summary>Renders the report: one grid a declared data set, in the report's order.</summary>
        public void SetDisplayMode(DisplayMode mode)
        {
            // The mode argument is ignored in this stub, and each call lays out the grids again;
            // the library's SetDisplayMode only switches the viewer between its normal and
            // print-layout views.
            Controls.Clear();
            foreach (string name in LocalReport.DataSetNames())
                foreach (ReportDataSource source in LocalReport.DataSources)
                    if (source.Name == name)
                    {
                        // The height cast takes every source value to be a DataTable, while the
                        // library's ReportDataSource also takes other data such as enumerable
                        // collections.
                        DataGridView grid = new DataGridView
                        {
                            Name = name,
                            DataSource = source.Value,
                            ReadOnly = true,
                            AllowUserToAddRows = false,
                            Dock = DockStyle.Top,
                            Height = 60 + 22 * ((DataTable)source.Value).Rows.Count,
                        };
                        Controls.Add(grid);
                        grid.BringToFront();
                    }
        }
    }
}
