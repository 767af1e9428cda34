// Stand-in for the host framework's DD.SysDev.System assembly: the drive presence check and the
// printable topology table that a device module fills in.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;
using ArchitectureLayer.Architecture;
using DD.SysDev.Architecture;
using ParametersManager.Valorizations.Configurations;

namespace DD.SysDev.System
{
    public abstract class CheckForDrivePresenceService : Service
    {
        protected CheckForDrivePresenceService(IDeviceBrick owner)
            : base(nameof(CheckForDrivePresenceService))
        {
        }

        public int WaitTime { get; private set; }

        public void ChangeWaitTime(int waitTime)
        {
            WaitTime = waitTime;
        }

        public abstract int GetCheckInterval();

        public abstract string GetDriveIdentifier();

        /// <summary>Returns { present, identifier }.</summary>
        protected override object[] DoExecute(params object[] arguments)
        {
            string identifier = GetDriveIdentifier();
            return new object[] { identifier != string.Empty, identifier };
        }
    }

    public class TopologyDescriptor
    {
        public TopologyDescriptor(string label, string value, string colour = null)
        {
            Label = label;
            Value = value;
            Colour = colour;
        }

        public string Label { get; }

        public string Value { get; }

        public string Colour { get; }
    }

    public abstract class GetTopologyTableToPrint : Service
    {
        protected IConfiguration m_topologyConfig;

        protected GetTopologyTableToPrint(IDeviceBrick owner)
            : base(nameof(GetTopologyTableToPrint))
        {
        }

        protected abstract IList<TopologyDescriptor> TopologyDescriptors { get; }

        protected abstract string BrandImagePath { get; }

        protected abstract string DriveImagePath { get; }

        /// <summary>
        /// Arguments { configuration, file name }: writes the table to that file unless the name is
        /// empty, and returns its rows.
        /// </summary>
        protected override object[] DoExecute(params object[] arguments)
        {
            m_topologyConfig = (IConfiguration)arguments[0];
            IList<TopologyDescriptor> rows = TopologyDescriptors;
            string fileName = (string)arguments[1];
            if (!string.IsNullOrEmpty(fileName)) {
                StringBuilder page = new StringBuilder("<html><head><meta charset=\"utf-8\"/></head><body>\n");
                foreach (string image in new[] { BrandImagePath, DriveImagePath }) {
                    global::System.Uri imageUri = new global::System.Uri(Path.Combine(global::System.AppContext.BaseDirectory, image.Replace('\\', Path.DirectorySeparatorChar)));
                    page.AppendLine($"<img src=\"{imageUri.AbsoluteUri}\"/>");
                }
                page.AppendLine("<table>");
                foreach (TopologyDescriptor row in rows) {
                    string style = row.Colour == null ? string.Empty : $" style=\"background-color:{row.Colour}\"";
                    page.AppendLine($"<tr{style}><td>{SecurityElement.Escape(row.Label)}</td><td>{SecurityElement.Escape(row.Value)}</td></tr>");
                }
                page.AppendLine("</table></body></html>");
                File.WriteAllText(fileName, page.ToString());
            }
            return rows.ToArray<object>();
        }
    }
}
