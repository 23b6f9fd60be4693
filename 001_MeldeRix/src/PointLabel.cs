/*
 * Label subclass implementing IPointLabel, holding a public point-only flag, a measure access
 * object and optional stock surface info.
 */
using System;
using OpenTK;
using System.Runtime.InteropServices;
using MeldeRix.Util;

namespace MeldeRix
{
  internal class PointLabel : Label, IPointLabel
  {
    public Boolean OnlyPointData;

    private ISmartMeasureAccess m_smartMeasureAccess;
    private Optional<StockSurfaceInfo> m_stockSurfaceInfo;
  }
}
