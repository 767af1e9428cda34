/*
 * Overrides the connection and parameter-read steps of the topology check. Connect picks the
 * connect argument from the working protocol (the first user connection value as a byte for
 * MODBUS_SL_ID, 0xF8 otherwise) and keeps the returned id in its own connectionId field.
 * ReadParameter sends READ_PARAMETER on that id, and Disconnect closes and clears it.
 */
using CommonServices.CommonIdentification;
using ArchitectureLayer.Architecture.Attributes;
using DD.SysDev.Architecture;
using ArchitectureLayer.Architecture;

namespace ATV31ModbusSystemServices.Identification
{
    [DefaultServiceAttribute(true)]
    class CheckPhysicalTopology : CommonCheckTopology
    {
        private const string SERVICE_ID = "CheckPhysicalTopology";
        private readonly SystemDeviceBrick systemDevice;
        private const int TIME_OUT = 30000;
        private const string MODBUS_SL_ID = "59629a40-285f-11db-a98b-0800200c9a66";
        private string connectionId;

        public CheckPhysicalTopology(IDeviceBrick serviceOwner) : base(SERVICE_ID, serviceOwner)
        {
            // The cast requires a SystemDeviceBrick owner; all protocol calls go through its
            // protocolsManager member.
            this.systemDevice = (SystemDeviceBrick)serviceOwner;
        }

        protected override string Connect()
        {
            if (this.systemDevice != null) {
                object[] result;
                if (this.systemDevice.protocolsManager.GetWorkingPhysicalProtocol() == MODBUS_SL_ID) {
                    object[] objectList = this.systemDevice.protocolsManager.GetUserConnectionInfoAsObjects();
                    result = this.systemDevice.protocolsManager.Connect(new object[] { (byte)objectList[0], CheckPhysicalTopology.TIME_OUT });
                } else {
                    result = this.systemDevice.protocolsManager.Connect(new object[] { (byte)0xF8, CheckPhysicalTopology.TIME_OUT });
                }

                // A null or empty connect result leaves the id empty; with no device, the last id
                // is returned as is.
                if ((result != null) && (result.Length > 0)) {
                    connectionId = (string)result[0];
                } else {
                    connectionId = string.Empty;
                }
            }
            return connectionId;
        }

        protected override void Disconnect()
        {
            // Skipped while the id is empty; clearing the id afterwards makes repeat calls do
            // nothing.
            if ((this.systemDevice != null) && (string.Empty != connectionId)) {
                this.systemDevice.protocolsManager.Disconnect(new object[] { connectionId, CheckPhysicalTopology.TIME_OUT });
                connectionId = string.Empty;
            }
        }

        protected override object[] ReadParameter(ushort address)
        {
            // Uses whatever id Connect last stored, so Connect must run first.
            return this.systemDevice.protocolsManager.ExecuteCommunicationService("READ_PARAMETER", new object[] { this.connectionId, address, 0x01, CheckPhysicalTopology.TIME_OUT });
        }
    }
}
