/*
 * Asynchronously returns a read-only list of optional points for a move-index range within one
 * operation.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using MeldeRix.Util;

namespace MeldeRix
{
  public interface IToolpathPointCreator
  {
    Task<IReadOnlyList<Optional<Vectorf>>> GetPointsAsync(int opIdx, int fromMoveIdx, int toMoveIdx);
  }
}
