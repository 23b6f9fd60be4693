/*
 * Base for rendering pieces that draw simulation items, giving subclasses a data provider, stream
 * parameters and the main rendering. Child components are found by reflection over the subclass's
 * own fields, and position changes and resource freeing are passed down that tree. RenderItem
 * sorts each item by its visibility into drawing now, deferring to a transparent list, or
 * skipping.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

using MeldeRix.Graphics;

namespace MeldeRix
{
	public abstract class RenderingComponent : IDisposable
	{
		private DataProvider m_dataProvider;
		private ISimStreamParameterAdapter m_simulationParameters;
		private IRendering m_mainRendering;

		private List<RenderingComponent> m_childComponents;
		private SimulationPosition m_simulationPosition;

		protected DataProvider SimulationData { get { return m_dataProvider; } }
		protected ISimStreamParameterAdapter SimulationParameters { get { return m_simulationParameters; } }

		/// <summary>
		/// Built once on first access, so subclasses must assign their component fields before the
		/// first FreeResources call or SimulationPosition set; fields assigned later are not picked
		/// up.
		/// </summary>
		private List<RenderingComponent> ChildComponents
		{
			get
			{
				if (m_childComponents == null)
				{
					m_childComponents = new List<RenderingComponent>();
					UpdateChildComponents();
				}
				return m_childComponents;
			}
		}

		protected IRendering MainRendering { get { return m_mainRendering; } }

		internal RenderingComponent(DataProvider data, ISimStreamParameterAdapter @params, IRendering mainRender)
		{
			m_dataProvider = data;
			m_simulationParameters = @params;
			m_mainRendering = mainRender;
			m_childComponents = null;
			m_simulationPosition = null;
		}

		public abstract void Draw(List<RenderableItem> transparentItems);
		public virtual void FreeResources()
		{
			foreach (RenderingComponent rc in ChildComponents)
				if (rc != null)
					rc.FreeResources();
		}


		public SimulationPosition SimulationPosition
		{
			get { return m_simulationPosition; }
			set
			{
				m_simulationPosition = value;
				// Pushes the same position down recursively, so every descendant draws at one
				// position.
				foreach (RenderingComponent rc in ChildComponents)
					if (rc != null)
						rc.SimulationPosition = value;
			}
		}

		private void internalDispose()
		{
		}

		private void internalDisposeSync()
		{
		}

		protected void UpdateChildComponents()
		{
			Type computingObjectType = GetType();
			Type baseType = typeof(RenderingComponent);

			// DeclaredOnly limits the scan to fields declared on the runtime type itself, so
			// component fields of intermediate base classes are not collected; fields holding null
			// are still added, which is why callers skip null entries.
			FieldInfo[] fields = computingObjectType.GetFields(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);

			for (int i = 0; i < fields.Length; i++)
			{
				FieldInfo field = fields[i];
				Type fieldType = field.FieldType;

				if (baseType.IsAssignableFrom(fieldType))
				{
					RenderingComponent component = (RenderingComponent)field.GetValue(this);
					m_childComponents.Add(component);
				}
			}
		}

		protected void RenderItem(RenderableItem item, List<RenderableItem> transparentItems)
		{
			item.SimulationPosition = m_simulationPosition;
			switch (item.GetVisibility())
			{
				case ComponentVisibility.CV_SHOW:
					item.Draw();
					break;
				case ComponentVisibility.CV_TRANSPARENT:
					{
						// While picking, transparent items are drawn immediately instead of being
						// deferred into transparentItems for a later pass.
						if (!m_mainRendering.m_options.IsPicking)
						{
							transparentItems.Add(item);
							if (UbvsIniParams.ShowDebugUi)
							{
								item.DrawCenterPoint();
							}
						}
						else
						{
							item.Draw();
						}
					}
					break;
				case ComponentVisibility.CV_HIDE: break;
				default: throw new InvalidOperationException();
			}
		}

		protected void RenderItems(IEnumerable<RenderableItem> items, List<RenderableItem> transparentItems)
		{
			foreach (RenderableItem item in items)
				RenderItem(item, transparentItems);
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose(bool disposing)
		{
		}

		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion
	}
}
