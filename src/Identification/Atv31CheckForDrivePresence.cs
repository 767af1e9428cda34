/*
 * Checks for drive presence by asking the drive for its identification over an existing
 * connection. BeforeRun first looks up the connection id that the parameter model stores under
 * CONNECTED_ATTRIBUTE_PATH and caches it in connectionId. GetDriveIdentifier then sends
 * ZALLANEX_IDENTIFICATION with that id and joins three returned values into one identifier, while
 * GetCheckInterval reports 3000 as the check interval.
 */
using System.Collections.Generic;
using ParametersManager.Architecture;
using ParametersManager.Valorizations.Attributes;
using DD.SysDev.System;
using DD.SysDev.Architecture;
using ArchitectureLayer.Architecture;
using ArchitectureLayer.Architecture.Attributes;

namespace ATV31ModbusSystemServices.Identification
{
    [DefaultServiceAttribute(false)]
    class Atv31CheckForDrivePresence : CheckForDrivePresenceService {

        private const int _CHECK_INTERVAL = 3000;


        protected const int TIME_OUT = 3000;
        private const string MODBUS_SL_ID = "59629a40-285f-11db-a98b-0800200c9a66";
        protected string connectionId;
        private const string _ZallanexIdentificationServiceId = "ZALLANEX_IDENTIFICATION";


        private const string BRICK_PATH = "ATV31#SystemDeviceModule#SystemDeviceModule.CD.ExtraData.ParameterModel";
        private const string CONNECTED_ATTRIBUTE_PATH = "MDL#Environment|CFG#States|CFG#AdditionnalStates|CFG#DeviceConnexionId|PRM#connexionId|ATB#value";

        private bool bConnected = false;

        private IKernel m_kernel;
        private IDeviceBrick systemDevice;

        public Atv31CheckForDrivePresence(IDeviceBrick serviceOwner)
            : base(serviceOwner)
        {
            systemDevice = serviceOwner;
            m_kernel = serviceOwner.Kernel;
        }

        /// <summary>
        /// ChangeWaitTime(200) and the id lookup run before the base BeforeRun, so connectionId is
        /// set before any identification call; the lookup result goes to bConnected.
        /// </summary>
        public override bool BeforeRun(params object[] arguments)
        {
            ChangeWaitTime(200);

            bConnected = RetreiveConnectionId();

            return base.BeforeRun(arguments);
        }

        public override object[] AfterRun(bool interupted, params object[] arguments)
        {
            return base.AfterRun(interupted, arguments);
        }

        #region IOverrideableService implementation

        public override int GetCheckInterval()
        {
            return _CHECK_INTERVAL;
        }

        /// <summary>
        /// This method needs connectionId from BeforeRun. The reply must have more than six
        /// entries; entry 6 is a list whose first three items each give their second string. Items
        /// with values A, B and C yield "A/B/C"; a null or short reply yields an empty string.
        /// </summary>
        public override string GetDriveIdentifier()
        {
            string identifier = string.Empty;
            object[] result = ((DeviceBrick)systemDevice).protocolsManager.ExecuteCommunicationService(_ZallanexIdentificationServiceId,
                    new object[] { connectionId, (byte)0x01, TIME_OUT });
            if ((result != null) && (result.Length > 6)) {
                List<string[]> identificationObjects = (List<string[]>)result[6];
                identifier += identificationObjects[0][1];
                identifier += "/";
                identifier += identificationObjects[1][1];
                identifier += "/";
                identifier += identificationObjects[2][1];
            }
            return identifier;
        }

        /// <summary>
        /// Returns true as soon as the attribute exists, even if its value is an empty string; a
        /// missing brick or attribute returns false and keeps the previous connectionId.
        /// </summary>
        protected bool RetreiveConnectionId()
        {
            bool connectionValid = false;
            ParametersManagerBrick parManagerBrick = m_kernel.ElementsProvider.GetElement<ParametersManagerBrick>(BRICK_PATH);
            if (parManagerBrick != null) {
                IAttribute attrib = parManagerBrick.parameterManagerPort.GetAttribute(CONNECTED_ATTRIBUTE_PATH);
                if (attrib != null) {
                    connectionId = attrib.AsString();
                    connectionValid = true;
                }
            }
            return connectionValid;
        }
        #endregion
    }
}
