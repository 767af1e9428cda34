/*
 * Builds the topology table printed for an ATV31-family drive. DoExecute picks the current drive
 * configuration and the drive prefix, DriveAtv31 or DriveAtv312, from the parameters manager, then
 * hands that configuration and the target file to the base DoExecute. The TopologyDescriptors
 * getter reads the same two fields, m_topologyConfig and m_Drive, and turns the drive's
 * Identification parameter into ordered rows grouped under gray Characteristics, Structure and
 * Configuration headers. The getter therefore depends on DoExecute having chosen the configuration
 * first.
 */
using System;
using System.Collections.Generic;
using ParametersManager.Valorizations.Configurations;
using ParametersManager.Valorizations.Parameters;
using ParametersManager.Valorizations.Attributes;
using DD.SysDev.System;
using DD.SysDev.Architecture;
using ParametersManager.Architecture;
using ArchitectureLayer.Architecture;

namespace ATV31ModbusSystemServices.DataToPrint
{
    public class PrintTopology : GetTopologyTableToPrint
    {
        #region private attributes
        /// <summary>
        /// This configuration is used when the module-to-load attribute below holds anything other
        /// than "{}"; the ATV312 path is the fallback.
        /// </summary>
        private const string ATV31_DEVICE_TO_LOAD_PATH = "MDL#Topology|CFG#System_Current|CFG#DriveAtv31_Current";
        private const string ATV312_DEVICE_TO_LOAD_PATH = "MDL#Topology|CFG#System_Current|CFG#DriveAtv312_Current";
        private const string ATV31_DEVICE_MODULE_TO_LOAD = "MDL#Topology|CFG#System_Current|CFG#DriveAtv31_Current|ATB#DeviceModuleToLoad";

        private const string TOPOLOGY_PROVIDER_PATH = "ATV31#SystemDeviceModule#SystemDeviceModule.CD.ParameterModel";
        private const string PATH_CURRENT_DRIVE_IDENTIFICATION = "ATV31#SystemDeviceModule#SystemDeviceModule.CD.ParameterModel|MDL#Topology|CFG#{0}_Current|PRM#{0}_Identification|";

        private const string _PANEL_TOPOLOGY_INFORMATION = "DeviceView.TabsPanel.TopologyPanel.TopologyInformationPanel";
        private const string _COLOR_LIGHTGRAY = "#C0C0C0";
        private const string _COLOR_LIGHTLIGHTGRAY = "#F0F0F0";
        private const string DRIVE_ATV31 = "DriveAtv31";
        private const string DRIVE_ATV312 = "DriveAtv312";

        private const string _DRIVE_IMAGE_PATH = @"ATV31\ATV31.png";
        private const string _BRAND_IMAGE_PATH = @"ATV31\BrandLogoForPrinting.gif";
        private const string REFERENCE_SELECTED_ITEM_PATH = "ATV31#SystemDeviceModule#SystemDeviceModule.CD.ParameterModel|MDL#Topology|CFG#{0}_Current|PRM#{0}_Identification|ATB#{0}_Reference";

        private readonly DeviceBrick deviceBrick;
        /// <summary>
        /// Prefix for every attribute name read by TopologyDescriptors, e.g. "DriveAtv312" +
        /// "_Voltage" gives "DriveAtv312_Voltage". It starts as ATV312 and keeps its last value
        /// between calls when DoExecute gets fewer than two arguments.
        /// </summary>
        private string m_Drive = DRIVE_ATV312;
        #endregion

        public PrintTopology(IDeviceBrick serviceOwner)
            : base(serviceOwner)
        {
            // The cast makes the constructor require a DeviceBrick owner; any other IDeviceBrick
            // throws InvalidCastException here.
            deviceBrick = (DeviceBrick)serviceOwner;
        }

        protected override object[] DoExecute(params object[] arguments)
        {
            string fileToPrint = string.Empty;
            // Only a call with at least two arguments reselects the drive and takes arguments[1]
            // as the file to print; otherwise the previous configuration is reused and the file
            // name stays empty. A module-to-load value of exactly "{}" selects ATV312, anything
            // else selects ATV31.
            if ((arguments != null) && (arguments.Length > 1)) {
                if (deviceBrick.parametersManager.GetAttribute(ATV31_DEVICE_MODULE_TO_LOAD).AsString() != "{}") {
                    m_topologyConfig = (IConfiguration)deviceBrick.parametersManager.GetElement(ATV31_DEVICE_TO_LOAD_PATH);
                    m_Drive = DRIVE_ATV31;
                } else {
                    m_topologyConfig = (IConfiguration)deviceBrick.parametersManager.GetElement(ATV312_DEVICE_TO_LOAD_PATH);
                    m_Drive = DRIVE_ATV312;
                }

                fileToPrint = (string)arguments[1];
            }

            return base.DoExecute(m_topologyConfig, fileToPrint);
        }

        #region GetTopologyTableToPrint implementation

        protected override IList<TopologyDescriptor> TopologyDescriptors
        {
            get
            {
                // Apart from the software release, every value below comes from an attribute of
                // this one parameter, named by the drive prefix plus a suffix.
                IParameter topologyIdentificationParameter = m_topologyConfig.GetParameter(m_Drive + "_Identification");

                IList<TopologyDescriptor> tableToPrint = new List<TopologyDescriptor>();

                #region Characteristics
                // Three-argument descriptors are section headers with an empty value and the light
                // gray color; two-argument ones are plain label and value rows.
                tableToPrint.Add(new TopologyDescriptor(ATV31ModbusSystemServices.Properties.Resource.LBL_CHARACTERISTICS, string.Empty, _COLOR_LIGHTGRAY));

                IAttribute topologyIdentificationAtt;
                // For ATV312 the reference is tried as _Reference, then _Reference_52IE55, then
                // _Reference_51IE54, and the first non-empty one is printed; if all are empty or
                // missing, no Reference row is added. ATV31 always gets a Reference row, even when
                // its value is empty.
                if (m_Drive == DRIVE_ATV312) {
                    topologyIdentificationAtt = topologyIdentificationParameter.GetAttribute(m_Drive + "_Reference");
                    if (topologyIdentificationAtt.AsString() != String.Empty)
                        tableToPrint.Add(new TopologyDescriptor(ATV31ModbusSystemServices.Properties.Resource.LBL_REFERENCE, topologyIdentificationAtt.AsString()));
                    else {
                        topologyIdentificationAtt = topologyIdentificationParameter.GetAttribute(m_Drive + "_Reference_52IE55");
                        if ((topologyIdentificationAtt != null) && (topologyIdentificationAtt.AsString() != String.Empty)) {
                            tableToPrint.Add(new TopologyDescriptor(ATV31ModbusSystemServices.Properties.Resource.LBL_REFERENCE, topologyIdentificationAtt.AsString()));
                        } else {
                            topologyIdentificationAtt = topologyIdentificationParameter.GetAttribute(m_Drive + "_Reference_51IE54");
                            if ((topologyIdentificationAtt != null) && (topologyIdentificationAtt.AsString() != String.Empty)) {
                                tableToPrint.Add(new TopologyDescriptor(ATV31ModbusSystemServices.Properties.Resource.LBL_REFERENCE, topologyIdentificationAtt.AsString()));
                            }
                        }
                    }
                } else {
                    topologyIdentificationAtt = topologyIdentificationParameter.GetAttribute(m_Drive + "_Reference");
                    tableToPrint.Add(new TopologyDescriptor(ATV31ModbusSystemServices.Properties.Resource.LBL_REFERENCE, topologyIdentificationAtt.AsString()));
                }

                tableToPrint.Add(new TopologyDescriptor(ATV31ModbusSystemServices.Properties.Resource.LBL_ZONE, topologyIdentificationParameter.GetAttribute(m_Drive + "_Area").AsString()));
                tableToPrint.Add(new TopologyDescriptor(ATV31ModbusSystemServices.Properties.Resource.LBL_SUPPLY_VOLTAGE, topologyIdentificationParameter.GetAttribute(m_Drive + "_Voltage").AsString()));
                tableToPrint.Add(new TopologyDescriptor(ATV31ModbusSystemServices.Properties.Resource.LBL_NOMINAL_POWER, topologyIdentificationParameter.GetAttribute(m_Drive + "_Power").AsString()));
                #endregion

                #region Structure

                // Read once, then repeated as the vendor row under the drive, each internal card
                // and, for ATV312, the option board.
                IAttribute vendorNameAttrib = topologyIdentificationParameter.GetAttribute(m_Drive + "_Vendor Name");

                tableToPrint.Add(new TopologyDescriptor(ATV31ModbusSystemServices.Properties.Resource.LBL_STRUCTURE, string.Empty, _COLOR_LIGHTGRAY));

                // The Device row reuses the last reference attribute looked up above. For ATV312
                // this can be a fallback attribute, an empty one, or none when the last fallback
                // does not exist; the row is then empty.
                tableToPrint.Add(new TopologyDescriptor(ATV31ModbusSystemServices.Properties.Resource.LBL_DEVICE, (topologyIdentificationAtt != null) ? topologyIdentificationAtt.AsString() : string.Empty));

                // Each version row prefers the display form and falls back to the raw attribute
                // only when the display value is an empty string; for example, an empty
                // _FirmWareVersionToDisplay prints _Version instead.
                IAttribute versionAttrib = topologyIdentificationParameter.GetAttribute(m_Drive + "_FirmWareVersionToDisplay");
                if (versionAttrib.AsString() == string.Empty) {
                    versionAttrib = topologyIdentificationParameter.GetAttribute(m_Drive + "_Version");
                }
                tableToPrint.Add(new TopologyDescriptor(ATV31ModbusSystemServices.Properties.Resource.LBL_VERSION, versionAttrib.AsString()));
                tableToPrint.Add(new TopologyDescriptor(ATV31ModbusSystemServices.Properties.Resource.LBL_VENDOR_NAME, vendorNameAttrib.AsString()));
                // This control board row is printed with an empty value; the two rows after it
                // carry internal card 1's version and the vendor name.
                tableToPrint.Add(new TopologyDescriptor(ATV31ModbusSystemServices.Properties.Resource.LBL_CONTROL_BOARD, string.Empty));

                IAttribute versionCardInternal1Attrib = topologyIdentificationParameter.GetAttribute(m_Drive + "_Internal Card 1 Info.Version_Display");
                if (versionCardInternal1Attrib.AsString() == string.Empty)
                    versionCardInternal1Attrib = topologyIdentificationParameter.GetAttribute(m_Drive + "_Internal Card 1 Info.Version");

                tableToPrint.Add(new TopologyDescriptor(ATV31ModbusSystemServices.Properties.Resource.LBL_VERSION, versionCardInternal1Attrib.AsString()));
                tableToPrint.Add(new TopologyDescriptor(ATV31ModbusSystemServices.Properties.Resource.LBL_VENDOR_NAME, vendorNameAttrib.AsString()));
                tableToPrint.Add(new TopologyDescriptor(ATV31ModbusSystemServices.Properties.Resource.LBL_CONTROL_BOARD, topologyIdentificationParameter.GetAttribute(m_Drive + "_Internal Card 2 Info.Reference").AsString()));

                IAttribute versionCardInternal2Attrib = topologyIdentificationParameter.GetAttribute(m_Drive + "_Internal Card 2 Info.Version_Display");
                if (versionCardInternal2Attrib.AsString() == string.Empty)
                    versionCardInternal2Attrib = topologyIdentificationParameter.GetAttribute(m_Drive + "_Internal Card 2 Info.Version");

                tableToPrint.Add(new TopologyDescriptor(ATV31ModbusSystemServices.Properties.Resource.LBL_VERSION, versionCardInternal2Attrib.AsString()));
                tableToPrint.Add(new TopologyDescriptor(ATV31ModbusSystemServices.Properties.Resource.LBL_VENDOR_NAME, vendorNameAttrib.AsString()));

                // ATV312 adds a third block: the option board, an always-empty version row and the
                // vendor. Row counts: ATV31 prints 17 rows (5 characteristics, 10 structure, 2
                // configuration); ATV312 prints 20, or 19 when no reference was found.
                if (m_Drive == DRIVE_ATV312) {
                    tableToPrint.Add(new TopologyDescriptor(ATV31ModbusSystemServices.Properties.Resource.LBL_CONTROL_BOARD, topologyIdentificationParameter.GetAttribute(m_Drive + "_OptionBoard").AsString()));
                    tableToPrint.Add(new TopologyDescriptor(ATV31ModbusSystemServices.Properties.Resource.LBL_VERSION, string.Empty));
                    tableToPrint.Add(new TopologyDescriptor(ATV31ModbusSystemServices.Properties.Resource.LBL_VENDOR_NAME, vendorNameAttrib.AsString()));
                }
                #endregion

                #region Configuration
                tableToPrint.Add(new TopologyDescriptor(ATV31ModbusSystemServices.Properties.Resource.LBL_CONFIGURATION, string.Empty, _COLOR_LIGHTGRAY));
                // The software release is the version of the assembly that defines the runtime
                // type, not a value read from the drive.
                tableToPrint.Add(new TopologyDescriptor(ATV31ModbusSystemServices.Properties.Resource.LBL_SW_RELEASE, GetType().Assembly.GetName().Version.ToString()));
                #endregion

                return tableToPrint;
            }
        }

        /// <summary>
        /// Both image paths are fixed relative paths, returned the same whatever drive DoExecute
        /// chose.
        /// </summary>
        protected override string BrandImagePath
        {
            get { return _BRAND_IMAGE_PATH; }
        }

        protected override string DriveImagePath
        {
            get { return _DRIVE_IMAGE_PATH; }
        }

        #endregion
    }
}
