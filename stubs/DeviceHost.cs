// Stand-in for the device-configuration host: it builds the device module's kernel and device,
// loads the plug-in's services with the device as owner, and runs them by service id.
using System;
using System.Collections.Generic;
using System.Reflection;
using ArchitectureLayer.Architecture;
using CommonSystemServices;
using DD.ProtMgr.Architecture;
using DD.SysDev.Architecture;
using ParametersManager.Architecture;

namespace DeviceConfigurationHost
{
    public class DeviceHost
    {
        private const string EXTRA_DATA_PATH = "{0}#SystemDeviceModule#SystemDeviceModule.CD.ExtraData.ParameterModel";
        private const string CONNECTION_ID_PATH = "MDL#Environment|CFG#States|CFG#AdditionnalStates|CFG#DeviceConnexionId|PRM#connexionId|ATB#value";

        private readonly ParameterModel extraData = new ParameterModel();
        private readonly Dictionary<string, Service> services = new Dictionary<string, Service>();

        public DeviceHost(string moduleName, string modelFileName, IProtocolsManagerPort protocolsManager, Assembly plugIn)
        {
            Kernel kernel = new Kernel();
            kernel.ElementsProvider.Register(string.Format(EXTRA_DATA_PATH, moduleName), new ParametersManagerBrick { parameterManagerPort = extraData });
            SystemDeviceBrick device = new SystemDeviceBrick(kernel) {
                protocolsManager = protocolsManager,
                parametersManager = new ParameterModel(modelFileName)
            };
            foreach (Type type in plugIn.GetTypes()) {
                if (!type.IsAbstract && typeof(Service).IsAssignableFrom(type)) {
                    Service service = (Service)Activator.CreateInstance(type, device);
                    services[service.ServiceId] = service;
                }
            }
        }

        public object[] Run(string serviceId, params object[] arguments)
        {
            object[] result = services[serviceId].Execute(arguments);
            // A successful connect is recorded in the project, where the presence check reads it.
            if ((serviceId == nameof(CommonBeforeConnectedMode)) && (bool)result[0]) {
                extraData.SetValue(CONNECTION_ID_PATH, (string)result[1]);
            }
            return result;
        }
    }
}
