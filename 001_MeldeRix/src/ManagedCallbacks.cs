/*
 * Declares three delegate signatures, each nested in an otherwise empty class. One takes a
 * verifier progress job type, one takes a uint, and one maps a uint to a uint.
 */
namespace MeldeRix
{
    internal class VerifierProgressCallbacks
    {
        public VerifierProgressCallbacks()
        {
        }

        public delegate void Managed(VerifierUtil.mwMachSimVerifierProgressHandlerJobType jobType);
    }

    internal class UintActionCallbacks
    {
        public UintActionCallbacks()
        {
        }

        public delegate void Managed(uint value);
    }

    internal class UintFunctionCallbacks
    {
        public UintFunctionCallbacks()
        {
        }

        public delegate uint Managed(uint value);
    }
}
