/*
 * Builds a simulated drive that answers serial Modbus at slave address 1, hosts the plug-in's
 * services on it with a parameter model file, and runs them one after another, printing each
 * result. The order matters: the host records a connection id only after the connect service
 * succeeds, so the first presence check runs without one and the second with it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ATV31ModbusSystemServices.Connect;
using DD.SysDev.System;
using DeviceConfigurationHost;
using DriveSimulation;

namespace ATV31ModbusSystemServices.Example
{
    /// <summary>
    /// Does the host's part: a simulated drive on serial Modbus, the host on the device module's
    /// model (or the project file given as first argument), then each service in turn.
    /// </summary>
    public class Program
    {
        private const string MODBUS_SL_ID = "59629a40-285f-11db-a98b-0800200c9a66";

        public static void Main(string[] args)
        {
            // The user address 1 matches SlaveAddress, so the connect on serial Modbus reaches the
            // drive; registers 3201 and 3204 are the only ones that read back a value.
            SimulatedDrive drive = new SimulatedDrive {
                WorkingPhysicalProtocol = MODBUS_SL_ID,
                UserConnectionInfo = new object[] { (byte)1 },
                SlaveAddress = 1,
                Identification = new[] { "Vendor", "ATV312HU15N4", "V5.1" },
                Registers = new Dictionary<ushort, ushort> { { 3201, 0x0001 }, { 3204, 4000 } }
            };
            string model = (args.Length > 0) ? args[0] : Path.Combine(AppContext.BaseDirectory, "ParameterModel.txt");
            DeviceHost host = new DeviceHost("ATV31", model, drive, typeof(BeforeConnectedMode).Assembly);

            Print("Presence before connecting", host.Run("CheckForDrivePresenceService"));
            Print("BeforeConnectedMode", host.Run("CommonBeforeConnectedMode"));
            Print("Presence after connecting", host.Run("CheckForDrivePresenceService"));
            Print("CheckPhysicalReference", host.Run("CheckPhysicalReference", (ushort)3201, (ushort)3204));
            Print("CheckPhysicalTopology", host.Run("CheckPhysicalTopology", (ushort)3201));
            // 9999 has no register, so its reply comes back as null and prints as "null" after the
            // identification strings and 4000.
            Print("UpdateTopologyFromPhysical", host.Run("UpdateTopologyFromPhysical", (ushort)3204, (ushort)9999));
            Console.WriteLine("PrintTopology to topology.html:");
            foreach (TopologyDescriptor row in host.Run("GetTopologyTableToPrint", model, "topology.html")) {
                Console.WriteLine("  " + row.Label + ": " + row.Value);
            }
        }

        private static void Print(string service, object[] result)
        {
            Console.WriteLine(service + ": " + string.Join(", ", Array.ConvertAll(result, value => value ?? "null")));
        }
    }
}
