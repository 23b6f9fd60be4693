/*
 * Error codes numbered 0 to 7 in declaration order, so inserting a member shifts every later
 * value.
 */
namespace MeldeRix
{
public enum SimStreamExceptionErrorCode
{
    STOCK_TOO_THIN,
    INVALID_3D_ARC,
    ERROR_ON_MOVE,
    ERROR_CUT_ON_MOVE,
    TOOL_DIA_TOOL_SMALL,
    GENERIC_OPENGL,
    DESTINATION_NEEDS_TO_BE_EMPTY,
    TOOL_DIA_TOOL_SMALL_CHANGED_COLLISION_TOL
}
}
