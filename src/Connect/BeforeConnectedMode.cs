/*
 * Opens the device connection and records its id for the mode's base class. When the working
 * physical protocol equals MODBUS_SL_ID, the first user connection value, unboxed as a byte, goes
 * into the connect call; otherwise the fixed byte 0xF8 does, each with a TIME_OUT of 30000.
 */
using CommonSystemServices;
using DD.SysDev.Architecture;

namespace ATV31ModbusSystemServices.Connect
{
    public class BeforeConnectedMode : CommonBeforeConnectedMode
    {
        private const string MODBUS_SL_ID = "59629a40-285f-11db-a98b-0800200c9a66";
        private const int TIME_OUT = 30000;

        public BeforeConnectedMode(IDeviceBrick serviceOwner)
            : base(serviceOwner)
        {
        }

        protected override bool Connect()
        {
            bool success = false;
            if (m_SystemDevice != null) {
                object[] result;
                if (m_SystemDevice.ProtocolsManager.GetWorkingPhysicalProtocol() == MODBUS_SL_ID) {
                    object[] objectList = m_SystemDevice.ProtocolsManager.GetUserConnectionInfoAsObjects();
                    result = m_SystemDevice.ProtocolsManager.Connect(new object[] { (byte)objectList[0], BeforeConnectedMode.TIME_OUT });
                } else {
                    result = m_SystemDevice.ProtocolsManager.Connect(new object[] { (byte)0xF8, BeforeConnectedMode.TIME_OUT });
                }

                // Only a non-empty result counts as success; otherwise m_ConnectionId is reset to
                // empty. With no m_SystemDevice the method returns false and leaves the id as it
                // was.
                if ((result != null) && (result.Length > 0)) {
                    m_ConnectionId = (string)result[0];
                    success = true;
                } else {
                    m_ConnectionId = string.Empty;
                }
            }

            return success;
        }
    }
}
