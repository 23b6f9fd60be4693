/*
 * Getters the simulation calls on its owner for line width, section planes, interpolation
 * settings, and the visibility, alpha and colour of the toolpath, stocks, workpiece and fixture.
 */
using System.Drawing;
using MeldeRix.Util;

namespace MeldeRix
{
    /// <summary>
    /// The display and interpolation parameters that the simulation and its renderings ask their
    /// owner for.
    /// </summary>
    public interface ISimStreamParameterAdapter
    {
        float GetLineWidthScale();
        /// <summary>
        /// Returns two section planes per stock id, read through First and Second of the pair.
        /// </summary>
        Pair<SectionPlaneDefinition, SectionPlaneDefinition> GetSectionPlanes(int stockId);
        ComponentVisibility GetToolpathVis();
        bool GetShowWireframeGeometries();
        bool IsInterpolationEnabled();
        float GetInterpolationMaxLength();
        ComponentVisibility GetStockVis();
        ComponentVisibility GetInitialStockVis();
        ComponentVisibility GetWorkpieceVis();
        ComponentVisibility GetFixtureVis();
        float GetInitialStockAlpha();
        float GetWorkpieceAlpha();
        float GetFixtureAlpha();
        bool ShouldUseReceivedColors();
        Color GetInitialStockColor();
        Color GetWorkpieceColor();
        Color GetFixtureColor();
    }
}
