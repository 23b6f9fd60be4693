/*
 * Draws two section planes per stock, each a square quad with an outline, sized by the diagonal of
 * the stock mesh's bounding box. Every Draw first syncs a per-stock pair of pickable planes with
 * the current section-plane definitions. It also caches a size for each non-empty stock and drops
 * the size when the stock becomes empty. A plane is drawn only when its stock has a cached size
 * and its definition is enabled. During a picking pass the main rendering sets the picking colour
 * and the grey translucent fill is skipped.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using MeldeRix.Util;

namespace MeldeRix
{
    public class SectionPlaneRendering : RenderingComponent
    {
        /// <summary>
        /// Keyed by stock id, with First as the primary plane and Second as the secondary. Entries
        /// are added but never removed here.
        /// </summary>
        private Dictionary<int, Pair<PickableSectionPlane, PickableSectionPlane>> m_sectionPlanePickObjects;
        /// <summary>
        /// Holds the full edge length per stock id. An entry exists only while the stock is
        /// non-empty and a mesh has been obtained.
        /// </summary>
        private Dictionary<int, float> m_planeSizes;
        private Simulation m_simulation;
        private BoundingBoxf m_cachedStockBoundingBox;

        public SectionPlaneRendering(DataProvider data, Simulation simulation, ISimStreamParameterAdapter @params, IRendering mainRender)
            : base(data, @params, mainRender)
        {
            m_sectionPlanePickObjects = new Dictionary<int, Pair<PickableSectionPlane, PickableSectionPlane>>();
            m_planeSizes = new Dictionary<int, float>();
            m_simulation = simulation;
        }

        /// <summary>
        /// Draws the primary and the secondary plane of every stock that has a plane size.
        /// </summary>
        public override void Draw(List<RenderableItem> transparentItems)
        {
            // This must run before the loop so that new stocks get pick objects and every plane
            // carries the current definition.
            UpdatePickingObjects();
            foreach (KeyValuePair<int, Pair<PickableSectionPlane, PickableSectionPlane>> stockPlanes in m_sectionPlanePickObjects)
            {
                float size;
                if (m_planeSizes.TryGetValue(stockPlanes.Key, out size))
                {
                    DrawSectionPlane(stockPlanes.Value.First, size);
                    DrawSectionPlane(stockPlanes.Value.Second, size);
                }
            }
        }

        private void DrawSectionPlane(PickableSectionPlane pickingIdentifier, float size)
        {
            Vectorf normal, firstAxis, secondAxis, planePoint;

            // Halved because each corner lies half an edge from the plane point along both axes.
            // For example, size 10 puts the corners at ±5.
            size = size * 0.5f;
            SectionPlaneDefinition sectionPlaneDefinition = pickingIdentifier.Definition;
            if (sectionPlaneDefinition != null && sectionPlaneDefinition.Enabled)
            {
                normal = sectionPlaneDefinition.NormalDirection.Normalized();
                // Dot product of two unit vectors, which is the cosine of the angle between the
                // normal and Z.
                float cosToZ = normal * Vectorf.UnitZ;
                // When the normal is almost parallel to Z, crossing it with Z gives a near-zero
                // vector that cannot be normalized, so X is used instead. For example, normal
                // (0,0,1) gives cosToZ = 1, and 1 - 1 < 1E-04 takes the X branch.
                if (1.0 - Math.Abs(cosToZ) < 1E-04f)
                {
                    firstAxis = (normal % Vectorf.UnitX).Normalized();
                }
                else
                {
                    firstAxis = (normal % Vectorf.UnitZ).Normalized();
                }
                // Second in-plane axis; it is already unit length because normal and firstAxis are
                // unit length and perpendicular.
                secondAxis = normal % firstAxis;
                //translate plane with shift
                Vectorf shiftVector = normal * sectionPlaneDefinition.Shift;
                //find point on plane
                // Writes the point on the plane, moved along the normal by Shift, into planePoint;
                // all four corners are offset from it.
                MeldeRix.Util.MathUtil.pbase_Plane(new Vectorf(), normal, shiftVector, out planePoint);
                //define face plane
                // The four corners are at (-,-), (+,-), (+,+), (-,+) along (firstAxis, secondAxis),
                // so they run round the quad in order.
                Vectorf corner1 = firstAxis * -size + secondAxis * -size + planePoint;
                Vectorf corner2 = firstAxis * size + secondAxis * -size + planePoint;
                Vectorf corner3 = firstAxis * size + secondAxis * size + planePoint;
                Vectorf corner4 = firstAxis * -size + secondAxis * size + planePoint;

                // This push pairs with the pop after the outline, so the lighting, culling, blend
                // and depth-mask changes below do not leak into later drawing.
                global::Module1.glPushAttrib(1048575u);
                global::Module1.glColorMaterial(1032u, 5634u);
                global::Module1.glDisable(2896u);
                global::Module1.glEnable(2903u);
                global::Module1.glDisable(2884u);
                // With a picking colour set, the quad is drawn in that colour. Otherwise it is
                // drawn grey at alpha 0.2 with depth writes off, so planes behind it still show.
                if (!MainRendering.UpdatePickingColorIfRequired(pickingIdentifier))
                {
                    global::Module1.glBlendFunc(770u, 771u);
                    global::Module1.glEnable(3042u);
                    global::Module1.glDepthMask((byte)0);
                    global::Module1.glColor4f(0.5f, 0.5f, 0.5f, 0.2f);
                }

                global::Module1.glBegin(7u);
                global::Module1.glNormal3f(normal.X, normal.Y, normal.Z);
                global::Module1.glVertex3f(corner1.X, corner1.Y, corner1.Z);
                global::Module1.glVertex3f(corner2.X, corner2.Y, corner2.Z);
                global::Module1.glVertex3f(corner3.X, corner3.Y, corner3.Z);
                global::Module1.glVertex3f(corner4.X, corner4.Y, corner4.Z);
                global::Module1.glEnd();
                global::Module1.glDisable(3042u);
                //draw outline
                global::Module1.glLineWidth(SimulationParameters.GetLineWidthScale());
                global::Module1.glBegin(3u);
                global::Module1.glVertex3f(corner1.X, corner1.Y, corner1.Z);
                global::Module1.glVertex3f(corner2.X, corner2.Y, corner2.Z);
                global::Module1.glVertex3f(corner3.X, corner3.Y, corner3.Z);
                global::Module1.glVertex3f(corner4.X, corner4.Y, corner4.Z);
                // Repeating corner1 closes the outline back to its start.
                global::Module1.glVertex3f(corner1.X, corner1.Y, corner1.Z);
                global::Module1.glEnd();
                global::Module1.glPopAttrib();
            }
        }

        private void UpdatePickingObjects()
        {
            foreach (KeyValuePair<int, Stock> stock in m_simulation.Stocks)
            {
                if (!m_sectionPlanePickObjects.ContainsKey(stock.Key))
                {
                    Pair<PickableSectionPlane, PickableSectionPlane> pair = new Pair<PickableSectionPlane, PickableSectionPlane>(new PickableSectionPlane(), new PickableSectionPlane());
                    pair.First.StockId = stock.Key;
                    pair.First.IsPrimary = true;
                    pair.Second.StockId = stock.Key;
                    pair.Second.IsPrimary = false;
                    m_sectionPlanePickObjects[stock.Key] = pair;
                }
                Pair<SectionPlaneDefinition, SectionPlaneDefinition> sectionPlanes = SimulationParameters.GetSectionPlanes(stock.Key);
                m_sectionPlanePickObjects[stock.Key].First.Definition = sectionPlanes.First;
                m_sectionPlanePickObjects[stock.Key].Second.Definition = sectionPlanes.Second;

                // The size is computed once per stock. A stock that empties loses its size and so
                // stops drawing, and the size is computed again once the stock has geometry.
                if (!m_planeSizes.ContainsKey(stock.Key) && !stock.Value.IsEmpty)
                {
                    Meshf mesh = null;

                    if (SimulationData.IOFFlavour)
                    {
                        // The stock mesh is read only while holding the simulation's critical
                        // section. If the lock is not acquired, no size is cached and the next
                        // Draw tries again.
                        using (AutoCriticalSectionTry autoCriticalSectionTry = new AutoCriticalSectionTry(m_simulation.GetCriticalSection()))
                        {
                            if (autoCriticalSectionTry.AcquiredLock())
                            {
                                mesh = stock.Value.GetMesh(0.0f);
                            }
                        }
                    }
                    else
                    {
                        // The stock id is cast to LatheComponents to look up the kinematics stock.
                        mesh = SimulationData.Kinematics.Stocks[(LatheComponents)stock.Key].Mesh;
                    }

                    if (mesh != null)
                    {
                        // A null mesh caches nothing, so that stock's planes stay hidden until a
                        // later Draw obtains one.
                        m_planeSizes[stock.Key] = mesh.BoundingBox.Diagonal;
                    }
                }
                else if (m_planeSizes.ContainsKey(stock.Key) && stock.Value.IsEmpty)
                {
                    m_planeSizes.Remove(stock.Key);
                }
            }
        }
    }
}
