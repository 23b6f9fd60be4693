/*
 * Extends geometry node display attributes with a settable initial stock opacity and visibility,
 * and a read-only WPF color.
 */
using System.Windows.Media;

namespace MeldeRix
{
public interface IStockNodeDisplayAttributes : IGeometryNodeDisplayAttributes
{
    float InitialStockOpacity { get; set; }
    ComponentVisibility InitialStockVisibility { get; set; }
    Color InitialStockColorValue {get;}

}
}
