/*
 * Read-only WPF colors for a tool's non-cutting part, cutting part, arbor and holder.
 */
using System.Windows.Media;

namespace MeldeRix
{
public interface IToolNodeDisplayAttributes : INodeDisplayAttributes
{
  Color NonCuttingPartColor {get;}
  Color CuttingPartColor {get;}
  Color ArborColor {get;}
  Color HolderColor {get;}

}
}
