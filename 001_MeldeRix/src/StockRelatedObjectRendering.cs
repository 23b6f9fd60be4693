/*
 * Renders each kinematic node in the simulation data. Every Draw wraps each node in a newly
 * created renderable item and passes it to RenderItem along with the shared transparent list.
 */
using System.Collections.Generic;

namespace MeldeRix
{
    public class StockRelatedObjectRendering : RenderingComponent
    {
        public StockRelatedObjectRendering(DataProvider data, ISimStreamParameterAdapter @params, IRendering mainRender)
            : base(data, @params, mainRender)
        {
        }

        public override void Draw(List<RenderableItem> transparentItems)
        {
            foreach(KinematicNode item in SimulationData.Kinematics.Items)
            {
                RenderItem(RenderableItemFactory.CreateRenderableKinematicNode(MainRendering, item), transparentItems);
            }
        }
    }
}
