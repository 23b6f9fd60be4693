/*
 * Adds asynchronous optional orientation vectors, taking the same operation and move-range
 * arguments as GetPointsAsync.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MeldeRix.Util;

namespace MeldeRix
{
  public interface IToolpathVectorCreator : IToolpathPointCreator
  {
    Task<IReadOnlyList<Optional<Vectorf>>> GetOrientationsAsync(int opIdx, int fromMoveIdx, int toMoveIdx);
  }
}
