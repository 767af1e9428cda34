/*
 * Overrides the device access steps of the update-from-physical service whose id is
 * UpdateTopologyFromPhysical. Connect opens a connection, choosing the first user connection value
 * as a byte when the working protocol equals MODBUS_SL_ID and 0xF8 otherwise, and keeps the
 * returned id. ZallanexIdentification and ReadParameter send communication services on that id,
 * and Disconnect closes it and clears it.
 */
using System.Collections.Generic;
using CommonServices.CommonIdentification;
using DD.SysDev.Architecture;
using ArchitectureLayer.Architecture.Attributes;

namespace ATV31ModbusSystemServices.Identification
{
    [DefaultServiceAttribute(true)]
    public class DeepIdentifyService : CommonUpdateFromPhysical
    {
        private const string SERVICE_ID = "UpdateTopologyFromPhysical";
        private readonly SystemDeviceBrick device;
        private string connectionId;
        private const int TIME_OUT = 30000;
        private const string MODBUS_SL_ID = "59629a40-285f-11db-a98b-0800200c9a66";

        public DeepIdentifyService(IDeviceBrick serviceOwner)
            : base(SERVICE_ID, serviceOwner)
        {
            // Requires a SystemDeviceBrick owner; the class uses both its ProtocolsManager and
            // protocolsManager members.
            device = (SystemDeviceBrick)serviceOwner;
        }

        protected override string[] ZallanexIdentification()
        {
            // Three empty strings are returned unless the reply has more than six entries; then
            // entry 6 is a list whose first three items each supply their second string, e.g.
            // items [x, A], [y, B], [z, C] give A, B, C.
            string[] result = new string[] { "", "", "" };
            object[] resultObj = this.device.ProtocolsManager.ExecuteCommunicationService("ZALLANEX_IDENTIFICATION",
                            new object[] { connectionId, (byte)0x01, DeepIdentifyService.TIME_OUT });

            if ((resultObj != null) && (resultObj.Length > 6)) {
                List<string[]> identificationObjects = (List<string[]>)resultObj[6];
                result[0] = identificationObjects[0][1];
                result[1] = identificationObjects[1][1];
                result[2] = identificationObjects[2][1];
            }

            return result;
        }

        protected override object[] ReadParameter(ushort address)
        {
            return this.device.ProtocolsManager.ExecuteCommunicationService("READ_PARAMETER",
                    new object[] { this.connectionId, address, 0x01, DeepIdentifyService.TIME_OUT });
        }

        protected override string Connect()
        {
            if (this.device != null) {
                object[] result;
                if (this.device.protocolsManager.GetWorkingPhysicalProtocol() == MODBUS_SL_ID) {
                    object[] objectList = this.device.protocolsManager.GetUserConnectionInfoAsObjects();
                    result = this.device.protocolsManager.Connect(new object[] { (byte)objectList[0], DeepIdentifyService.TIME_OUT });
                } else {
                    result = this.device.protocolsManager.Connect(new object[] { (byte)0xF8, DeepIdentifyService.TIME_OUT });
                }

                // An empty id after a null or empty result marks the failed connect; with no
                // device, the id is returned unchanged.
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
            // Closing is skipped for an empty id, and the id is cleared after it, so repeated
            // calls send one disconnect.
            if ((this.device != null) && (string.Empty != connectionId)) {
                this.device.protocolsManager.Disconnect(new object[] { connectionId, DeepIdentifyService.TIME_OUT });
                connectionId = string.Empty;
            }
        }
    }
}
