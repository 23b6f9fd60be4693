/*
 * Sends or requests a camera view described by a center, a view vector, an up vector and a width.
 */
namespace MeldeRix
{
  public interface ISyncViewHandler
  {
    void UpdateView(Vectorf center,Vectorf view, Vectorf up, float width);
    void RequestView();
    void UpdateCodeExpertIOFInputView(Vectorf center, Vectorf view, Vectorf up, float width);
  }
}
