// Stand-in for the host framework's CommonSystemServices and CommonServices assemblies: the bases
// of the connect service and of the identification services, with the run the host makes.
using System.Collections.Generic;
using ArchitectureLayer.Architecture;
using DD.SysDev.Architecture;

namespace CommonSystemServices
{
    public abstract class CommonBeforeConnectedMode : Service
    {
        protected DeviceBrick m_SystemDevice;
        protected string m_ConnectionId;

        protected CommonBeforeConnectedMode(IDeviceBrick owner)
            : base(nameof(CommonBeforeConnectedMode))
        {
            m_SystemDevice = owner as DeviceBrick;
        }

        protected abstract bool Connect();

        /// <summary>Returns { success, connection id }.</summary>
        protected override object[] DoExecute(params object[] arguments)
        {
            bool success = Connect();
            return new object[] { success, m_ConnectionId };
        }
    }
}

namespace CommonServices.CommonIdentification
{
    /// <summary>
    /// Connects; on an id, asks for the identification, reads each ushort address given as an
    /// argument, and disconnects. Returns the identification strings, then the first value of
    /// each register reply.
    /// </summary>
    public abstract class CommonIdentificationService : Service
    {
        protected CommonIdentificationService(string serviceId, IDeviceBrick owner)
            : base(serviceId)
        {
        }

        protected abstract string Connect();

        protected abstract void Disconnect();

        protected abstract object[] ReadParameter(ushort address);

        protected virtual string[] ZallanexIdentification()
        {
            return new string[0];
        }

        protected override object[] DoExecute(params object[] arguments)
        {
            List<object> result = new List<object>();
            if (string.IsNullOrEmpty(Connect())) {
                return result.ToArray();
            }
            try {
                result.AddRange(ZallanexIdentification());
                foreach (ushort address in arguments) {
                    object[] reply = ReadParameter(address);
                    result.Add(reply == null ? null : reply[0]);
                }
            } finally {
                Disconnect();
            }
            return result.ToArray();
        }
    }

    public abstract class CommonCheckReference : CommonIdentificationService
    {
        protected string connectionId;

        protected CommonCheckReference(string serviceId, IDeviceBrick owner)
            : base(serviceId, owner)
        {
        }
    }

    public abstract class CommonCheckTopology : CommonIdentificationService
    {
        protected CommonCheckTopology(string serviceId, IDeviceBrick owner)
            : base(serviceId, owner)
        {
        }
    }

    public abstract class CommonUpdateFromPhysical : CommonIdentificationService
    {
        protected CommonUpdateFromPhysical(string serviceId, IDeviceBrick owner)
            : base(serviceId, owner)
        {
        }
    }
}
