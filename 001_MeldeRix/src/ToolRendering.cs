/*
 * Draws the tool of the operation at the current simulation position, creating a new renderable
 * tool item on each Draw. Nothing is drawn when there is no position or when that operation has no
 * tool.
 */
using System.Collections.Generic;
using MeldeRix.Util;

namespace MeldeRix
{
    public class ToolRendering : RenderingComponent
    {
        public ToolRendering(DataProvider data, ISimStreamParameterAdapter @params, IRendering mainRender)
            : base(data, @params, mainRender)
        {
        }

        public override void Draw(List<RenderableItem> transparentItems)
        {
            if (SimulationPosition != null)
            {
                VerifyOperation operation = SimulationData.VerifyOperations[SimulationPosition.OperationIndex];
                Optional<ToolWithMetaData> tool = operation.Tool;
                if (tool.HasValue)
                {
                    RenderItem(RenderableItemFactory.CreateRenderableTool(tool.Value, MainRendering), transparentItems);
                }
            }
        }
    }
}
