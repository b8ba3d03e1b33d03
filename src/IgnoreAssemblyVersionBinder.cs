using System;
using System.Drawing;
using System.Runtime.Serialization;
using GraphicsServer.GSNet.Charting;

namespace Belrilin
{
    class IgnoreAssemblyVersionBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            // Binds to DataStore's assembly first, so the stored assembly version is never used.
            // Only the types a locations file holds are bound; any other type is refused.
            string assemName = typeof(DataStore).Assembly.FullName;
            Type t = Type.GetType(typeName + ", " + assemName) ?? Type.GetType(typeName + ", " + assemblyName);
            if (t != typeof(MonitoringPoint) && t != typeof(MonitoringPoint[]) && t != typeof(Color) && t != typeof(SymbolShape) && t != typeof(bool) && t != typeof(string))
            {
                throw new SerializationException("Type " + typeName + " is not allowed in a locations file.");
            }
            return t;
        }
    }
}
