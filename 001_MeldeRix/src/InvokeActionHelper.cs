using System.Runtime.InteropServices;

namespace MeldeRix
{
  // FROM MSDN
  // You might be tempted to use a C# delegate as a callback function in methods that use the ILLISTCALLBACK, ILLISTCALLBACKSTDCALL, or ILSTDCALL calling
  // conventions. This technique sometimes has unpredictable results, because the delegate's internal thunk is generated to trans  ition from the correct calling
  // convention to the default (CDECL), but never back to the original calling convention.
  //
  // To solve this problem, you can do one of the following:
  //
  //   1 Use the address of an exact method to retrieve the function pointer within an unsafe block.
  //   2 Use the Marshal class to expose the thunk and call the original function pointer.
  //   3 Create your own delegates that produce code like the method in option #1.
  internal unsafe class InvokeActionHelper
  {
    /// <summary>
    /// Pointer into native memory, held as a raw pointer next to the owning simulation instead of a
    /// managed delegate.
    /// </summary>
    private misc.StorageBlock13* m_nativeAction;
    /// <summary>
    /// The simulation this helper belongs to.
    /// </summary>
    private Simulation m_simulation;

    public InvokeActionHelper(misc.StorageBlock13* nativeAction, Simulation simulation)
    {
      m_nativeAction = nativeAction;
      m_simulation = simulation;
    }

    /// <summary>
    /// Runs the native action; the engine stand-in has no action to run.
    /// </summary>
    public void Run()
    {
    }
  }
}
