// Stand-in for the host framework's DD.SysDev.Architecture and DD.ProtMgr.Architecture
// assemblies: the device a service belongs to and the port to its protocols manager.
using ArchitectureLayer.Architecture;
using DD.ProtMgr.Architecture;
using ParametersManager.Architecture;

namespace DD.ProtMgr.Architecture
{
    public interface IProtocolsManagerPort
    {
        string GetWorkingPhysicalProtocol();

        object[] GetUserConnectionInfoAsObjects();

        /// <summary>Arguments { slave address (byte), timeout }; the reply is { connection id } or empty.</summary>
        object[] Connect(object[] arguments);

        /// <summary>Arguments { connection id, timeout }.</summary>
        void Disconnect(object[] arguments);

        /// <summary>Arguments start with the connection id; null when there is no answer.</summary>
        object[] ExecuteCommunicationService(string serviceId, object[] arguments);
    }
}

namespace DD.SysDev.Architecture
{
    public interface IDeviceBrick
    {
        IKernel Kernel { get; }
    }

    public class DeviceBrick : IDeviceBrick
    {
        public IProtocolsManagerPort protocolsManager;
        public IParametersManagerPort parametersManager;

        public DeviceBrick(IKernel kernel)
        {
            Kernel = kernel;
        }

        public IKernel Kernel { get; }

        public IProtocolsManagerPort ProtocolsManager
        {
            get { return protocolsManager; }
        }
    }

    public class SystemDeviceBrick : DeviceBrick
    {
        public SystemDeviceBrick(IKernel kernel)
            : base(kernel)
        {
        }
    }
}
