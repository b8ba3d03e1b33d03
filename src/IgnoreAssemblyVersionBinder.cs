using System;
using System.Runtime.Serialization;

namespace Belrilin
{
    class IgnoreAssemblyVersionBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            // Always binds to DataStore's assembly, so the stored assembly name and version are
            // never used.
            string assemName = typeof(DataStore).Assembly.FullName;
            return Type.GetType(typeName + ", " + assemName);
        }
    }
}
