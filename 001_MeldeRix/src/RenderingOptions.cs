using MeldeRix.Util;

namespace MeldeRix
{
    /// <summary>
    /// Options of one drawing pass.
    /// </summary>
    public class RenderingOptions
    {
        /// <summary>
        /// True in a picking pass, where everything is drawn in its picking colour.
        /// </summary>
        public bool IsPicking { get; set; }

        /// <summary>
        /// When set, only the toolpath line picked by ToolpathLine is drawn.
        /// </summary>
        public bool IdentifyToolpathPosition { get; set; }

        public bool DrawToolpathLinesOnly { get; set; }

        /// <summary>
        /// The picking colour index of the toolpath line to identify.
        /// </summary>
        public Optional<int> ToolpathLine { get; set; }
    }
}
