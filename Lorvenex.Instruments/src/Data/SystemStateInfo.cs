/*
 * Pairs a system state with its substate for COM clients and formats both into one line. Only this
 * assembly can create an instance. The state can later be changed from within the assembly, but
 * the substate cannot.
 */
using System.Runtime.InteropServices;

namespace Lorvenex.Data
{
    [ComVisible(true)]
    [Guid("04AC7306-4492-4056-9F9A-A3501D62B246")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class SystemStateInfo
    {
        [DispId(1)]
        public SystemState State { get; internal set; }
        [DispId(2)]
        public SystemSubstate Substate { get; private set; }

        internal SystemStateInfo(SystemState state, SystemSubstate substate)
        {
            this.State = state;
            this.Substate = substate;
        }

        public override string ToString()
        {
            return
                $"System State: {this.State.ToString()} - {this.Substate.ToString()}";
        }
    }
}
