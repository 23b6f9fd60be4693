/*
 * Toolpath renderer with settable rendering options and settable start and stop positions. It
 * fills a caller-supplied collection with the toolpath section and reports a bounding box,
 * optionally of visible parts only.
 */
using MeldeRix.Util;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using VerifierUtil;

namespace MeldeRix
{
  public interface IToolpathRenderer : IRenderer
  {
    RenderingOptions Options { set; get; }
    int PositionToStartFrom { set; get; }
    int PositionToStopAfter { set; get; }
    void GetToolpathSection(ICollection<Geometry3dView> collection);
    BoundingBoxf GetBoundingBox([MarshalAs(UnmanagedType.U1)] bool visibleOnly);
  }
}
