/*
 * Manages labels addressed by integer id. Callers can test for, clear, remove, move by a screen
 * offset, highlight, add and pick labels. The picks return Optional, so a miss yields no value
 * rather than a sentinel id, and PickPoint returns a pair of ints. Bool arguments and results
 * cross as one byte.
 */
using System;
using System.Runtime.InteropServices;
using MeldeRix.Util;

namespace MeldeRix
{
  public interface ISmartMeasureLabelHandler
  {
    [return: MarshalAs(UnmanagedType.U1)]
    bool ContainsLabel(int labelId);
    void Clear();
    void Remove(int labelId);
    void Move(int labelId, Point2d<int> offset);
    void Highlight(Point2d<int> mousePos, LabelType type, [MarshalAs(UnmanagedType.U1)] bool snapping);
    [return: MarshalAs(UnmanagedType.U1)]
    bool AddPointOrDistance(Point2d<int> pos, LabelType type, [MarshalAs(UnmanagedType.U1)] bool snapping);
    [return: MarshalAs(UnmanagedType.U1)]
    bool SwitchPointToCenter(int labelId, int pointIdx);
    Optional<int> PickLabel(Point2d<int> pos);
    Optional<Tuple<int, int>> PickPoint(Point2d<int> pos);
  }
}
