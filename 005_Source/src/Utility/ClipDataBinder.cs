using System;
using System.Reflection;
using System.Runtime.Serialization;

namespace Elsalix.Rooster.ViewModel.Utility
{
    /// <summary>
    /// Reads the workspaces' clipboard data back as the types a copy is made of and no others: the clip data, the
    /// Model's blocks, wires and devices, their messages and the lists that hold them
    /// </summary>
    public class ClipDataBinder : SerializationBinder
    {
        private static readonly string[] _assemblies = { "ViewModel", "Model", "Elsalix.NorteVik", "protobuf-net" };
        private static readonly string[] _mscorlibTypes = { "System.Collections.ArrayList", "System.Collections.Generic.List`1[", "System.Nullable`1[" };

        public override Type BindToType(string assemblyName, string typeName)
        {
            // Only the simple name is compared, so the version, culture and public key token in
            // the full assembly name are ignored.
            string name = new AssemblyName(assemblyName).Name;
            if (Array.IndexOf(_assemblies, name) < 0
                && (name != "mscorlib" || !Array.Exists(_mscorlibTypes, t => typeName.StartsWith(t, StringComparison.Ordinal))))
            {
                // Throwing here aborts the whole read of the clipboard data.
                throw new SerializationException(typeName);
            }
            // Null lets the formatter resolve the type as it normally would; this method only
            // rejects names.
            return null;
        }
    }
}
