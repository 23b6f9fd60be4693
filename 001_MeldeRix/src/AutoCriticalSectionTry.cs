namespace MeldeRix {

public class AutoCriticalSectionTry : global::System.IDisposable {
  private readonly NativeHandleHolder m_native;
  private readonly CriticalSection m_section;
  private readonly bool m_acquiredLock;

  /// <summary>
  /// Tries to enter the section without waiting; AcquiredLock tells whether it did, and Dispose
  /// leaves it again.
  /// </summary>
  public AutoCriticalSectionTry(CriticalSection section) {
    m_native = new NativeHandleHolder();
    m_section = section;
    m_acquiredLock = section.TryEnter();
  }

  public bool AcquiredLock() {
    return m_acquiredLock;
  }

  public void Reset() {
  }

  [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
  protected virtual void Dispose(bool disposing) {
    if(disposing) {
      // The release sits in finally so a thread abort cannot interrupt it midway.
      try {
        if (m_acquiredLock)
          m_section.Leave();
      } finally {
        m_native.Dispose();
      }
    }
  }

  public void Dispose() {
    Dispose(true);
    global::System.GC.SuppressFinalize(this);
  }
}
}
