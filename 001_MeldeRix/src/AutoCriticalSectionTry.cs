namespace MeldeRix {

public class AutoCriticalSectionTry : global::System.IDisposable {
  private readonly NativeHandleHolder m_native;

  public void Reset() {
  }

  [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
  protected virtual void Dispose(bool disposing) {
    if(disposing) {
      // The release sits in finally so a thread abort cannot interrupt it midway.
      try {
      } finally {
        ((global::System.IDisposable)m_native).Dispose();
      }
    }
  }

  public void Dispose() {
    Dispose(true);
    global::System.GC.SuppressFinalize(this);
  }
}
}
