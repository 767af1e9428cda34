/*
 * Runs the plug-in's services through the device host against a simulated drive at slave address
 * 5, checking both their results and the drive's open connections. Each test builds its own drive
 * and host, so tests share no connection or recorded id. The topology tests write a temporary
 * model and page, then search the page's HTML for rows.
 */
using System;
using System.IO;
using System.Linq;
using ATV31ModbusSystemServices.Connect;
using DeviceConfigurationHost;
using DriveSimulation;
using Xunit;

namespace ATV31ModbusSystemServices.Tests
{
    public class ServicesTests
    {
        private const string MODBUS_SL_ID = "59629a40-285f-11db-a98b-0800200c9a66";
        private static readonly string DeviceModel = Path.Combine(AppContext.BaseDirectory, "ParameterModel.txt");

        /// <summary>
        /// Serial Modbus with user address 5 reaches the drive and another user address fails
        /// there, while another protocol makes the connect use F8, which the drive also accepts.
        /// </summary>
        private static SimulatedDrive Drive(string protocol = MODBUS_SL_ID, byte userAddress = 5)
        {
            SimulatedDrive drive = new SimulatedDrive {
                WorkingPhysicalProtocol = protocol,
                UserConnectionInfo = new object[] { userAddress },
                SlaveAddress = 5,
                Identification = new[] { "Vendor", "ATV31H037M2", "V1.4" }
            };
            // 3201 reads back 42; 3202 has no register and reads as null.
            drive.Registers[3201] = 42;
            return drive;
        }

        private static DeviceHost Host(SimulatedDrive drive, string model = null)
        {
            return new DeviceHost("ATV31", model ?? DeviceModel, drive, typeof(BeforeConnectedMode).Assembly);
        }

        [Fact]
        public void ConnectGivesTheIdOfAnOpenConnection()
        {
            SimulatedDrive drive = Drive();
            object[] result = Host(drive).Run("CommonBeforeConnectedMode");
            Assert.True((bool)result[0]);
            Assert.Contains((string)result[1], drive.OpenConnections);
        }

        [Fact]
        public void ConnectUsesTheUserAddressOnSerialModbusOnlyAndF8Otherwise()
        {
            // Address 7 on serial Modbus gets no connection id, so the result is false with an
            // empty id.
            Assert.Equal(new object[] { false, string.Empty }, Host(Drive(userAddress: 7)).Run("CommonBeforeConnectedMode"));
            Assert.True((bool)Host(Drive("other protocol", 7)).Run("CommonBeforeConnectedMode")[0]);
        }

        [Theory]
        [InlineData("CheckPhysicalReference", true)]
        [InlineData("CheckPhysicalTopology", false)]
        [InlineData("UpdateTopologyFromPhysical", true)]
        public void IdentificationJobReadsTheDriveAndClosesItsConnection(string serviceId, bool identifies)
        {
            SimulatedDrive drive = Drive();
            object[] result = Host(drive).Run(serviceId, (ushort)3201, (ushort)3202);
            object[] registers = { (ushort)42, null };
            Assert.Equal(identifies ? new object[] { "Vendor", "ATV31H037M2", "V1.4" }.Concat(registers) : registers, result);
            // Each identification service disconnects when it is done, so no connection stays open
            // on the drive.
            Assert.Empty(drive.OpenConnections);
        }

        [Fact]
        public void IdentificationStopsWhenConnectGetsNoAnswer()
        {
            // With no connection id the service returns nothing at all, not even the
            // identification strings.
            Assert.Empty(Host(Drive(userAddress: 7)).Run("CheckPhysicalReference", (ushort)3201));
        }

        [Fact]
        public void PresenceCheckUsesTheConnectionRecordedByTheConnectJob()
        {
            DeviceHost host = Host(Drive());
            // Before any connect the host has recorded no id, so the drive counts as absent;
            // afterwards its identifier is the three identification strings joined by slashes.
            Assert.Equal(new object[] { false, string.Empty }, host.Run("CheckForDrivePresenceService"));
            host.Run("CommonBeforeConnectedMode");
            Assert.Equal(new object[] { true, "Vendor/ATV31H037M2/V1.4" }, host.Run("CheckForDrivePresenceService"));
        }

        private static string PrintTopology(params string[] attributes)
        {
            string model = Path.GetTempFileName();
            string page = Path.GetTempFileName();
            // Drops each empty _Reference_51IE54 line so that attribute exists only where a test
            // appends it; appended lines come last, and the model keeps the last value read for a
            // path.
            File.WriteAllLines(model, File.ReadAllLines(DeviceModel).Where(line => !line.EndsWith("_Reference_51IE54=")).Concat(attributes));
            Host(Drive(), model).Run("GetTopologyTableToPrint", model, page);
            return File.ReadAllText(page);
        }

        private static string Attribute(string drive, string name, string value)
        {
            // Attribute("DriveAtv31", "Version", "V1.4") gives the line ending in
            // CFG#DriveAtv31_Current|PRM#DriveAtv31_Identification|ATB#DriveAtv31_Version=V1.4.
            return $"MDL#Topology|CFG#System_Current|CFG#{drive}_Current|PRM#{drive}_Identification|ATB#{drive}_{name}={value}";
        }

        [Fact]
        public void PrintTopologyOfAtv312TakesTheFirstFilledReferenceAndPrintsTheOptionBoard()
        {
            string page = PrintTopology(
                Attribute("DriveAtv312", "Reference_51IE54", "ATV312H075M2"),
                Attribute("DriveAtv312", "OptionBoard", "VW3A58201"));
            Assert.Contains("<td>Référence</td><td>ATV312H075M2</td>", page);
            Assert.Contains("<td>Appareil</td><td>ATV312H075M2</td>", page);
            Assert.Contains("<td>Carte de contrôle</td><td>VW3A58201</td>", page);
            Assert.Contains("<tr style=\"background-color:#C0C0C0\"><td>Caractéristiques</td>", page);
            // With nothing appended the reference attribute is missing and the Appareil cell stays
            // empty.
            Assert.Contains("<td>Appareil</td><td></td>", PrintTopology());
        }

        [Fact]
        public void PrintTopologyOfAtv31FallsBackToTheRawVersion()
        {
            string page = PrintTopology(
                "MDL#Topology|CFG#System_Current|CFG#DriveAtv31_Current|ATB#DeviceModuleToLoad=ATV31",
                Attribute("DriveAtv31", "Reference", "ATV31H037M2"),
                Attribute("DriveAtv31", "Version", "V1.4"));
            Assert.Contains("<td>Appareil</td><td>ATV31H037M2</td>", page);
            Assert.Contains("<td>Version</td><td>V1.4</td>", page);
            // Splitting on the label yields one more piece than there are occurrences, so this
            // checks that the label appears exactly twice.
            Assert.Equal(2, page.Split("Carte de contrôle").Length - 1);
        }
    }
}
