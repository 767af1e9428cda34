// Stand-in for the host framework's ArchitectureLayer assembly: the kernel, its elements and the
// service base class whose run the host makes.
using System;
using System.Collections.Generic;

namespace ArchitectureLayer.Architecture.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public class DefaultServiceAttribute : Attribute
    {
        public DefaultServiceAttribute(bool isDefault)
        {
            IsDefault = isDefault;
        }

        public bool IsDefault { get; }
    }
}

namespace ArchitectureLayer.Architecture
{
    public interface IKernel
    {
        ElementsProvider ElementsProvider { get; }
    }

    public class Kernel : IKernel
    {
        public ElementsProvider ElementsProvider { get; } = new ElementsProvider();
    }

    public class ElementsProvider
    {
        private readonly Dictionary<string, object> elements = new Dictionary<string, object>();

        public void Register(string path, object element)
        {
            elements[path] = element;
        }

        public T GetElement<T>(string path) where T : class
        {
            return elements.TryGetValue(path, out object element) ? element as T : null;
        }
    }

    public abstract class Service
    {
        protected Service(string serviceId)
        {
            ServiceId = serviceId;
        }

        public string ServiceId { get; }

        public object[] Execute(params object[] arguments)
        {
            BeforeRun(arguments);
            return AfterRun(false, DoExecute(arguments));
        }

        public virtual bool BeforeRun(params object[] arguments)
        {
            return true;
        }

        public virtual object[] AfterRun(bool interupted, params object[] arguments)
        {
            return arguments;
        }

        protected abstract object[] DoExecute(params object[] arguments);
    }
}
