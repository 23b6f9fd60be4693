/*
 * Renders the backplotted tool path as a rendering component, drawing it unless the stream hides
 * the tool path and visibility is not ignored.
 */
using System.Collections.Generic;

using MeldeRix.Graphics;

namespace MeldeRix
{
	public class ToolpathRendering : RenderingComponent
	{
		private bool m_ignoreVisibility;
		private BackPlotter m_backplotter;

		public ToolpathRendering(DataProvider data, ISimStreamParameterAdapter @params, IRendering mainRender, BackPlotter backplot, bool ignoreVisibility)
			: base(data, @params, mainRender)
		{
			m_backplotter = backplot;
			m_ignoreVisibility = ignoreVisibility;
		}

		public override void Draw(List<RenderableItem> transparentItems)
		{
			if (m_ignoreVisibility || this.SimulationParameters.GetToolpathVis() != ComponentVisibility.CV_HIDE)
			{
				// A true result from the backplotter asks the main rendering for another redraw.
				if (m_backplotter.Draw(MainRendering.m_options))
				{
					MainRendering.Broadcaster.TriggerRedrawRequired();
				}
			}
		}

		public override void FreeResources()
		{
			base.FreeResources();
			m_backplotter.FreeResources();
		}
	}
}
