// Stand-in for the host framework's ParametersManager assemblies: a parameter model read from a
// file of "path=value" lines, one per attribute, and the views that the services take of it.
using System.Collections.Generic;
using System.IO;
using ParametersManager.Valorizations.Attributes;
using ParametersManager.Valorizations.Configurations;
using ParametersManager.Valorizations.Parameters;

namespace ParametersManager.Valorizations.Attributes
{
    public interface IAttribute
    {
        string AsString();
    }
}

namespace ParametersManager.Valorizations.Parameters
{
    public interface IParameter
    {
        IAttribute GetAttribute(string name);
    }
}

namespace ParametersManager.Valorizations.Configurations
{
    public interface IConfiguration
    {
        IParameter GetParameter(string name);
    }
}

namespace ParametersManager.Architecture
{
    public interface IParametersManagerPort
    {
        /// <summary>The attribute at that full path, or null where the model has none.</summary>
        IAttribute GetAttribute(string path);

        object GetElement(string path);
    }

    public class ParametersManagerBrick
    {
        public IParametersManagerPort parameterManagerPort;
    }

    /// <summary>
    /// The model, and each view of it at a path: a configuration, a parameter or an attribute.
    /// </summary>
    public class ParameterModel : IParametersManagerPort, IConfiguration, IParameter, IAttribute
    {
        private readonly Dictionary<string, string> values;
        private readonly string path;

        public ParameterModel()
            : this(new Dictionary<string, string>(), string.Empty)
        {
        }

        public ParameterModel(string fileName)
            : this()
        {
            foreach (string line in File.ReadLines(fileName)) {
                int separator = line.IndexOf('=');
                if (separator > 0) {
                    values[line.Substring(0, separator)] = line.Substring(separator + 1);
                }
            }
        }

        private ParameterModel(Dictionary<string, string> values, string path)
        {
            this.values = values;
            this.path = path;
        }

        public void SetValue(string path, string value)
        {
            values[path] = value;
        }

        public IAttribute GetAttribute(string path)
        {
            return values.ContainsKey(path) ? new ParameterModel(values, path) : null;
        }

        public object GetElement(string path)
        {
            return new ParameterModel(values, path);
        }

        public IParameter GetParameter(string name)
        {
            return new ParameterModel(values, path + "|PRM#" + name);
        }

        IAttribute IParameter.GetAttribute(string name)
        {
            return GetAttribute(path + "|ATB#" + name);
        }

        public string AsString()
        {
            return values[path];
        }
    }
}
