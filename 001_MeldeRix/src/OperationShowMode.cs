/*
 * Three display scopes: all operations, the current operation or a segment.
 */
namespace MeldeRix
{
  public enum OperationShowMode
  {
    AllOperations,
    CurrentOperation,
    Segment
  }
}
