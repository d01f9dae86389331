using System.Runtime.InteropServices;

namespace Lorvenex.Instruments.Hardware
{
    /// <summary>
    /// The type is exposed to COM, so the Guid must stay fixed for existing COM clients.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [Guid("FBC57181-7FA2-4D27-8300-AF2B8E1367D0")]
    public class BuildType
    {
        public uint Id { get; private set; }

        public string Name { get; private set; }

        internal BuildType(uint id, string name)
        {
            Id = id;
            Name = name;
        }
    }
}
