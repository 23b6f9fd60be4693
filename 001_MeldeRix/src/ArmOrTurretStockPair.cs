using System;

namespace MeldeRix
{
    /// <summary>
    /// An arm or turret together with the stock it works on; equal when both ids are equal.
    /// </summary>
    [Serializable]
    public struct ArmOrTurretStockPair
    {
        public int ArmOrTurret { get; set; }

        public int Stock { get; set; }
    }
}
