/*
 * Holds a pointer to a native visitor and frees it through the dispose pattern, so repeated
 * Dispose calls do nothing after the first.
 */
#pragma warning disable 1591

namespace MeldeRix
{
	using System;
	using System.Runtime.InteropServices;

	
	public partial class MyManagedToolBranchVisitor : System.IDisposable
	{
	  unsafe private MyToolBranchVisitor* m_visitor;

	
#pragma warning disable 1591, 3008, 3009
	
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]
      bool disposing)
	
	  {
		// The native visitor is released only on explicit disposal.
		if (disposing)
		{
		  ReleaseNativeVisitor();
		}
	  }
	
	  unsafe private void ReleaseNativeVisitor()
	  {
		if (m_visitor != null)
		  global::Module1.delete(m_visitor, 24ul);
		// Clearing the pointer makes a second release skip the delete.
		m_visitor = null;
	  }

	  public void Dispose()
	  {
		Dispose(true);
		GC.SuppressFinalize(this);
	  }

	}

}
