using System;

namespace Lorvenex.Security
{
    /// <summary>
    /// Marks a member whose execution is guarded by the execution security of the application.
    /// It lives here, in the assembly every part references, so each part can mark its members.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Property, Inherited = false)]
    public sealed class ExecutionAccessAttribute : Attribute
    {
    }
}
