/*
 * Stores a display color for each LatheComponents value: DisplayInfo wraps one color, and
 * RenderingProperties maps components to it.
 */
using System;
using System.Collections.Generic;

namespace MeldeRix
{
    [Serializable()]
    public struct DisplayInfo
    {
        private System.Drawing.Color CColor;
        public DisplayInfo(System.Drawing.Color color)
        {
            CColor = color;
        }
        public System.Drawing.Color Color
        {
            get
            {
                return CColor;
            }
            set
            {
                CColor = value;
            }
        }
    }

    public class RenderingProperties
    {
        Dictionary<LatheComponents, DisplayInfo> renderingData;
        public RenderingProperties()
        {
            renderingData = new Dictionary<LatheComponents, DisplayInfo>();
        }
        public void AddDisplayInfo(LatheComponents comp, System.Drawing.Color color)
        {
            // Dictionary.Add throws ArgumentException when the component already has an entry, so
            // each component can be added only once.
            renderingData.Add(comp, new DisplayInfo { Color = color });
        }

        public DisplayInfo GetDisplayInfo(LatheComponents comp)
        {
            DisplayInfo displayInfo;
            // An unknown component leaves displayInfo at its default, so the caller gets a
            // DisplayInfo whose Color is Color.Empty rather than an exception.
            renderingData.TryGetValue(comp, out displayInfo);
            return displayInfo;
        }
    }
}
