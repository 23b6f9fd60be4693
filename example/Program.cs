using System;
using System.Drawing;

namespace MeldeRix.Example
{
    /// <summary>
    /// Sends a short session to a WelrivikDataStreamAtfLogger over the console, which prints its text log.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            using (ISimulationStream stream = new WelrivikDataStreamAtfLogger(Console.Out))
            {
                stream.StartSession(Unit.Millimeter, new UbvsStartupInfo());
                var stock = new Meshf { BoundingBox = new BoundingBoxf(new Vectorf(0f, 0f, 0f), new Vectorf(100f, 50f, 20f)) };
                stream.AddStock((int)LatheComponents.LEFT_STOCK, stock, Color.SteelBlue);
                stream.SetTolerances(0.01f, 0.005f, "", true);
                stream.AddMove(new VerifyMoveData(), new MoveInfo());
                stream.EndSession("example.apilog");
            }
        }
    }
}
