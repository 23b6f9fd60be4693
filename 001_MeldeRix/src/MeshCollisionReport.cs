/*
 * Plain value record of one mesh collision, with ids, the violated safety distance and the
 * collision point.
 */
namespace MeldeRix
{
public struct MeshCollisionReport
{
    public int MeshId;
    public float ViolatedSafetyDistance;
    public int SafetyDistanceIdx;
    public Vectorf CollisionPoint;
    public int ChunkId;
};
}
