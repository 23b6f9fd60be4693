/*
 * Label handler that draws with an optional picking color and holds a selection mode. It selects
 * at window coordinates, returning an int plus an out index, and registers point or distance
 * labels with metadata.
 */
using System.Drawing;

namespace MeldeRix
{
    public interface IVerifyLabelHandler : ILabelHandler
    {
      void Draw(Color? pickingColor);
      VerifierSelectionMode SelectionMode { set;  get; }

      int Select(int winX, int winY, out int selectedIdx);

      void RegisterNewPointLabel(int selectedId, object metaData);
      void RegisterNewDistanceLabel(int selectedId, object metaData);
    }
}
