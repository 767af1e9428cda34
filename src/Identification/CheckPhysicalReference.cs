/*
 * Overrides the connection and read steps of the reference check. Connect opens a connection,
 * choosing the first user connection value as a byte when the working protocol equals MODBUS_SL_ID
 * and the fixed byte 0xF8 otherwise, and stores the returned id in connectionId.
 * ZallanexIdentification and ReadParameter send communication services on that id, and Disconnect
 * closes it and clears the id.
 */
using System.Collections.Generic;
using CommonServices.CommonIdentification;
using DD.SysDev.Architecture;
using DD.ProtMgr.Architecture;
using ArchitectureLayer.Architecture.Attributes;
using ArchitectureLayer.Architecture;

namespace ATV31ModbusSystemServices.Identification
{
    [DefaultServiceAttribute(true)]
    class CheckPhysicalReference : CommonCheckReference
    {
        private const string SERVICE_ID = "CheckPhysicalReference";
        private readonly DeviceBrick device;
        /// <summary>
        /// Cached from the owner in the constructor; Connect, Disconnect and identification use
        /// this copy, while ReadParameter reads device.ProtocolsManager again on each call.
        /// </summary>
        private readonly IProtocolsManagerPort protocolsManager;

        private const string MODBUS_SL_ID = "59629a40-285f-11db-a98b-0800200c9a66";
        protected const int TIME_OUT = 30000;

        public CheckPhysicalReference(IDeviceBrick serviceOwner)
            : base(SERVICE_ID, serviceOwner)
        {
            device = (DeviceBrick)serviceOwner;
            protocolsManager = device.ProtocolsManager;
        }

        protected override string[] ZallanexIdentification()
        {
            // Starts from three empty strings, so a failed or short reply still returns three
            // entries; a reply of more than six entries supplies the second string of the first
            // three items in entry 6.
            string[] result = new string[3];
            for (int i = 0; i < result.Length; i++) {
                result[i] = string.Empty;
            }

            object[] resultObj = this.protocolsManager.ExecuteCommunicationService("ZALLANEX_IDENTIFICATION", new object[] { connectionId, (byte)0x01, TIME_OUT });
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
            // The literal 0x01 is boxed as an int here, while identification passes (byte)0x01.
            return this.device.ProtocolsManager.ExecuteCommunicationService("READ_PARAMETER", new object[] { this.connectionId, address, 0x01, CheckPhysicalReference.TIME_OUT });
        }

        protected override string Connect()
        {
            // With no device, the stored connectionId is returned unchanged; a null or empty
            // connect result sets it to empty.
            if (this.device != null) {
                object[] result;
                if (this.protocolsManager.GetWorkingPhysicalProtocol() == MODBUS_SL_ID) {
                    object[] objectList = this.protocolsManager.GetUserConnectionInfoAsObjects();
                    result = this.protocolsManager.Connect(new object[] { (byte)objectList[0], CheckPhysicalReference.TIME_OUT });
                } else {
                    result = this.protocolsManager.Connect(new object[] { (byte)0xF8, CheckPhysicalReference.TIME_OUT });
                }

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
            // Closing is skipped when the id is empty, and the id is cleared after closing, so a
            // second call does nothing.
            if ((this.device != null) && (string.Empty != connectionId)) {
                this.protocolsManager.Disconnect(new object[] { connectionId, CheckPhysicalReference.TIME_OUT });
                connectionId = string.Empty;
            }
        }
    }
}
