/*
 * Collision-checking stock subclass that holds a verifier plus target-updated and empty flags.
 */
using MeldeRix.Util;
using VerifierUtil;

namespace MeldeRix
{
  public class VerificationSimulationStock : CollisionCheckingSimulationStock
  {
    private WelrivikVerification m_verifier;
    private bool m_targetUpdated;
    private bool m_isEmpty;
  }
}
