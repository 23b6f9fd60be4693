/*
 * Asynchronously builds a read-only list of optional polylines for a move range of one operation,
 * and gives an optional geometry up to a move index.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Runtime.InteropServices;
using MeldeRix.Util;

namespace MeldeRix
{
  public interface IToolpathLineCreator
  {

    Task<IReadOnlyList<Optional<IEnumerable<Vectorf>>>> GetPolylinesAsync(int opIdx, int fromMoveIdx, int toMoveIdx);
    Optional<Geometry3d> GetGeometry(int opIdx, int toMoveIdx);

  }
}
