// Stand-in for the ATV31 / ATV312 drive: a simulated Modbus slave behind the protocols manager
// port, its state given by whoever creates it.
using System;
using System.Collections.Generic;
using DD.ProtMgr.Architecture;

namespace DriveSimulation
{
    public class SimulatedDrive : IProtocolsManagerPort
    {
        private const byte BROADCAST_ADDRESS = 0xF8;

        public string WorkingPhysicalProtocol;
        public object[] UserConnectionInfo;
        public byte SlaveAddress;
        /// <summary>Vendor name, product code, revision.</summary>
        public string[] Identification;
        public Dictionary<ushort, ushort> Registers = new Dictionary<ushort, ushort>();
        public HashSet<string> OpenConnections = new HashSet<string>();

        public string GetWorkingPhysicalProtocol()
        {
            return WorkingPhysicalProtocol;
        }

        public object[] GetUserConnectionInfoAsObjects()
        {
            return UserConnectionInfo;
        }

        public object[] Connect(object[] arguments)
        {
            byte address = (byte)arguments[0];
            if ((address != SlaveAddress) && (address != BROADCAST_ADDRESS)) {
                return new object[0];
            }
            string connectionId = Guid.NewGuid().ToString();
            OpenConnections.Add(connectionId);
            return new object[] { connectionId };
        }

        public void Disconnect(object[] arguments)
        {
            OpenConnections.Remove((string)arguments[0]);
        }

        public object[] ExecuteCommunicationService(string serviceId, object[] arguments)
        {
            if (!OpenConnections.Contains((string)arguments[0])) {
                return null;
            }
            switch (serviceId) {
                case "ZALLANEX_IDENTIFICATION":
                    // Read device identification (function 0x2B, MEI type 0x0E): the request's code,
                    // conformity level, more follows, object count, then { object number, value }.
                    List<string[]> objects = new List<string[]>();
                    for (int i = 0; i < Identification.Length; i++) {
                        objects.Add(new string[] { i.ToString(), Identification[i] });
                    }
                    return new object[] { (byte)0x2B, (byte)0x0E, arguments[1], (byte)0x01, (byte)0x00, (byte)objects.Count, objects };
                case "READ_PARAMETER":
                    ushort address = (ushort)arguments[1];
                    object[] values = new object[(int)arguments[2]];
                    for (int i = 0; i < values.Length; i++) {
                        values[i] = Registers.TryGetValue((ushort)(address + i), out ushort value) ? (object)value : null;
                    }
                    return values;
                default:
                    return null;
            }
        }
    }
}
